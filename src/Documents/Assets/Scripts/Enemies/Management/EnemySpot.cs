/*
 * Marks an enemy spawn point: on Awake it takes its id from the name text after the first
 * underscore (e.g. "Spot_3" gives 3) and registers itself with EnemiesManager.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
    public class EnemySpot : MonoBehaviour
    {
        //Identificador del spot
        private int _id;

        private void Awake()
        {
            _id = int.Parse(name.Split('_')[1]);

            EnemiesManager.getInstance().registerEnemySpot(this);
        }

        public int id
        {
            get { return _id; }
        }

        public Vector3 position
        {
            get { return transform.position; }
        }
    }
}
