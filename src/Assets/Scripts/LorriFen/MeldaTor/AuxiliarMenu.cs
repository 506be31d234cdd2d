/*
 * Draws a horizontally centred button at 70% of screen height; clicking it loads the
 * "BossBattle_test" scene.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
    public class AuxiliarMenu : MonoBehaviour
    {

        void OnGUI()
        {
            if ( GUI.Button(new Rect(Screen.width/2 - Screen.width/16,Screen.height*.7f, Screen.width/8,Screen.height/10), "BOSS BATTLE") )
            {
                Application.LoadLevel("BossBattle_test");
            }
        }

    }

}
