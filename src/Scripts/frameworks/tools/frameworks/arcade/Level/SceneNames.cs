using UnityEngine;

namespace LorriFen.MeldaTor
{
    /// <summary>
    /// These values must match the scene names exactly, because they are passed to scene loading.
    /// </summary>
    public class SceneNames
    {
        //Escenario de Pre-lectura y post-lectura
        public const string LAUNCH_SCREEN = "Launch_Screen";

        //Escenarios para todos que jueguen el videojuego
        public const string LEVEL_0 = "Level_0";

        //Escenarios unicamente para patrocinadores
        public const string LEVEL_0_PARALLAX = "Level_0_parallax_test";

        public const string SURVIVAL_LEVEL = "Survival_test";

        public const string BOSS_BATTLE = "BossBattle_test";

        public const string VIDEO = "Video";
    }
}
