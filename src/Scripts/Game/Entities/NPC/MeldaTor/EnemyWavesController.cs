/*
 * Drives one enemy spawn zone through a small state machine and spawns its configured waves. Awake
 * reads the zone id from the object name and registers with EnemiesManager. A later call to
 * initialize either finalizes at once, when the player is already past the zone, or moves to
 * WAITING_ACTIVATION. There, per-frame coroutines watch the player's position until the zone
 * activates; after that, each enemy death event can spawn the next wave from a sequential or
 * shuffled playlist. The zone finalizes when the playlist is used up or the player crosses the
 * deactivation line, and it then unsubscribes from the death event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LorriFen.MeldaTor
{
    /// <summary>
    /// One wave: the enemies spawned together, each tied to a spot id.
    /// </summary>
    [Serializable]
    public class EnemiesInWave
    {
        public List<EnemyAppearData> enemiesInWave;

        public EnemiesInWave()
        {
            enemiesInWave = new List<EnemyAppearData>();
        }
    }

    [Serializable]
    public class EnemyAppearData
    {
        /// <summary>
        /// Index into EnemiesManager.enemySpots; it is passed to setNewEnemy and also read by
        /// getMostRightSpotPosition.
        /// </summary>
        public int spotId;
        public EnemyType enemyType;
    }

    [Serializable]
    public class EnemyWavesController : MonoBehaviour
    {
        public enum WaveControllerType
        {
            FIXED,
            IN_CAMERA,
            TRAP,
            BOSS_BATTLE,
            SURVIVAL
        }

        public enum PlaylistType
        {
            SECUENTIAL,
            RANDOMIC,
            SECUENTIAL_ENDLESS,
            RANDOMIC_ENDLESS
        }

        public enum PlaylistStartCondition
        {
            IMMEDIATE,
            ENEMY_KILLED,
            ALL_ENEMIES_KILLED,
            EVENT_SUMMON
        }

        public enum PlaylistIterationCondition
        {
            ENEMY_KILLED,
            ALL_ENEMIES_KILLED,
            EVENT_SUMMON
        }

        public enum EnemySpotControllerState
        {
            INACTIVE,
            WAITING_ACTIVATION,
            ACTIVE,
            FINALIZED
        }

        /// <summary>
        /// Survival starts with a shuffled order over wave indices 0 to 5, which
        /// checkRandomIndexProgression later widens.
        /// </summary>
        private const int SURVIVAL_MAX_START_INDEX = 5;

        public WaveControllerType controllerType;
        public List<EnemiesInWave> enemyWaves = new List<EnemiesInWave>();

        /// <summary>
        /// Read only by TRAP zones: activation happens once the player is within trapRadius of this
        /// point.
        /// </summary>
        public Vector2 trapCenter;
        public float trapRadius;

        /// <summary>
        /// Player x that activates the linear zone types; for FIXED zones it is also the
        /// early-finalization line.
        /// </summary>
        public float activationPosition;

        /// <summary>
        /// Player x at which an active IN_CAMERA zone finalizes; it is also its early-finalization
        /// line.
        /// </summary>
        public float deactivationPosition;

        public BossEnemyType bossType;
        public int bossSpotId;

        public PlaylistType playlistType;
        public PlaylistStartCondition playlistStartCondition;
        public PlaylistIterationCondition playlistIterationCondition;

        private bool _playlistStarted;
        private bool _playlistFinalized;
        /// <summary>
        /// Number of waves taken from the playlist so far; the endless types reset it to 0.
        /// </summary>
        private int _playlistIndex;
        /// <summary>
        /// Shuffled wave indices used by the random playlist types; they are read cyclically
        /// through _playlistIndex.
        /// </summary>
        private int[] _playlistRandomIndex;

        public EnemySpotControllerState spotControllerState;

        private EnemiesManager _enemiesManager;
        private CameraMovement _cameraMovement;
        private int _id;
        private Transform _targetObject;
        /// <summary>
        /// Total waves spawned; survival difficulty stages are based on it.
        /// </summary>
        private int _enemyWavesCounter;
        /// <summary>
        /// Current survival stage; it advances from 0 up to 4.
        /// </summary>
        private int _progressionIndex;

        void Awake()
        {
            // The name must hold an integer right after its first underscore, e.g. "Spot_3" gives
            // 3; otherwise the index access or Int32.Parse throws.
            _id = Int32.Parse(name.Split('_')[1]);
            registerEnemySpotController();
            _cameraMovement = Camera.main.GetComponent<CameraMovement>();
        }

        public int id { get { return _id; } }

        private void registerEnemySpotController()
        {
            _enemiesManager = EnemiesManager.getInstance();
            _enemiesManager.registerEnemySpotController(this, _id);
        }

        private void changeState(EnemySpotControllerState newState)
        {
            // Transitions that are not allowed, including one to the current state, are ignored,
            // so the side effects below run once per allowed entry.
            if (!validateStateTransition(newState))
                return;
            
            spotControllerState = newState;
            switch (spotControllerState)
            {
                case EnemySpotControllerState.INACTIVE:
                    break;

                case EnemySpotControllerState.WAITING_ACTIVATION:
                    // The target must be set before checkActivation, because the activation
                    // coroutines read its position.
                    _targetObject = _enemiesManager.player.transform;
                    checkActivation();
                    break;

                case EnemySpotControllerState.ACTIVE:
                    switch (controllerType)
                    {
                        case WaveControllerType.BOSS_BATTLE:
                            _enemiesManager.setBossEnemy(bossType, bossSpotId);
                            break;

                        case WaveControllerType.IN_CAMERA:
                            checkDeactivationByPosition();
                            break;
                    }

                    // The zone listens for deaths only while ACTIVE; the FINALIZED case removes
                    // the handler again.
                    _enemiesManager.enemyDeathEvent += checkEnemyKillHandlers;
                    // With ALL_ENEMIES_KILLED and a scene that is already empty, no death event
                    // would arrive to start the playlist, so it starts here.
                    if (playlistStartCondition == PlaylistStartCondition.IMMEDIATE ||
                        (playlistStartCondition == PlaylistStartCondition.ALL_ENEMIES_KILLED && _enemiesManager.enemiesInSceneCounter == 0))
                    {
                        reproducePlaylist();
                    }
                    break;

                case EnemySpotControllerState.FINALIZED:
                    // Stops the IN_CAMERA deactivation watcher when finalization comes from the
                    // playlist instead; it is stopped by the same string name it was started with.
                    StopCoroutine("checkLinearDeactivation");
                    _targetObject = null;
                    _enemiesManager.enemyDeathEvent -= checkEnemyKillHandlers;
                    if (controllerType == WaveControllerType.FIXED)
                    {
                        _cameraMovement.enableMovement();
                    }
                    break;

                default:
                    Log.Dorrovex("<color=red>Error en el switch, opcion no contemplada: </color>" + spotControllerState.ToString());
                    break;
            }
        }

        private bool validateStateTransition(EnemySpotControllerState newState)
        {
            // Allowed paths: INACTIVE to WAITING_ACTIVATION or FINALIZED, WAITING_ACTIVATION to
            // ACTIVE, and ACTIVE to FINALIZED. FINALIZED accepts nothing.
            if (spotControllerState == newState)
                return false;

            switch (spotControllerState)
            {
                case EnemySpotControllerState.INACTIVE:
                    if (newState == EnemySpotControllerState.WAITING_ACTIVATION ||
                        newState == EnemySpotControllerState.FINALIZED)
                        return true;
                    break;

                case EnemySpotControllerState.WAITING_ACTIVATION:
                    if (newState == EnemySpotControllerState.ACTIVE)
                        return true;
                    break;

                case EnemySpotControllerState.ACTIVE:
                    if (newState == EnemySpotControllerState.FINALIZED)
                        return true;
                    break;

                case EnemySpotControllerState.FINALIZED:
                    break;

                default:
                    Log.Dorrovex("<color=red>Error en el switch, opcion no contemplada: </color>" + spotControllerState.ToString());
                    break;
            }

            return false;
        }

        public void initialize()
        {
            // Unity cannot start coroutines on an inactive object, so an inactive zone stays
            // INACTIVE.
            if (!this.gameObject.activeInHierarchy)
                return;

            if (checkForEarlyFinalization())
            {
                changeState(EnemySpotControllerState.FINALIZED);
                return;
            }

            if (playlistType == PlaylistType.RANDOMIC || playlistType == PlaylistType.RANDOMIC_ENDLESS)
            {
                if (controllerType == WaveControllerType.SURVIVAL)
                {
                    setPlaylistRandomIndex(SURVIVAL_MAX_START_INDEX);
                }
                else
                {
                    // Outside survival there is one entry per wave, so 4 waves give a shuffle of 0
                    // to 3.
                    setPlaylistRandomIndex(enemyWaves.Count - 1);
                }
            }

            changeState(EnemySpotControllerState.WAITING_ACTIVATION);
        }

        private void setPlaylistRandomIndex(int maxRandomIndex)
        {
            // Fills the array with 0 through maxRandomIndex, then shuffles it; a maximum of 5
            // gives six entries.
            _playlistRandomIndex = new int[maxRandomIndex + 1];
            for (int i = 0; i <= maxRandomIndex; i++)
                _playlistRandomIndex[i] = i;
            shuffleRandomIndexArray();
        }

        private bool checkForEarlyFinalization()
        {
            // Only the player's x position is compared below.
            float playerPos = _enemiesManager.player.transform.position.x;

            switch (controllerType)
            {
                case WaveControllerType.FIXED:
                    if (playerPos > activationPosition)
                        return true;
                    break;

                case WaveControllerType.TRAP:
                    // TRAP zones finalize early once the player is beyond the rightmost spot used
                    // by any wave plus half the camera width. BOSS_BATTLE and SURVIVAL zones never
                    // finalize early.
                    if (playerPos > (getMostRightSpotPosition() + _cameraMovement.halfCameraWidth))
                        return true;
                    break;

                case WaveControllerType.IN_CAMERA:
                    if (playerPos > deactivationPosition)
                        return true;
                    break;
            }

            return false;
        }

        private float getMostRightSpotPosition()
        {
            // Starting at 0 means the result is never negative, and it is 0 when no wave has
            // entries.
            float maxPos = 0;

            for (int i = 0; i < enemyWaves.Count; i++)
            {
                for (int j = 0; j < enemyWaves[i].enemiesInWave.Count; j++)
                {
                    int spotId = enemyWaves[i].enemiesInWave[j].spotId;
                    if (_enemiesManager.enemySpots[spotId].transform.position.x > maxPos)
                    {
                        maxPos = _enemiesManager.enemySpots[spotId].transform.position.x;
                    }
                }
            }

            return maxPos;
        }

        private void checkActivation()
        {
            switch (controllerType)
            {
                case WaveControllerType.FIXED:
                case WaveControllerType.IN_CAMERA:
                case WaveControllerType.BOSS_BATTLE:
                case WaveControllerType.SURVIVAL:
                    StartCoroutine("checkLinearActivation");
                    break;

                case WaveControllerType.TRAP:
                    StartCoroutine("checkCircularActivation");
                    break;
            }
        }

        private IEnumerator checkLinearActivation()
        {
            WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

            // Polls once per frame until the player's x reaches activationPosition.
            while (_targetObject.position.x < activationPosition)
            {
                yield return waitForEndOfFrame;
            }

            changeState(EnemySpotControllerState.ACTIVE);
        }

        private IEnumerator checkCircularActivation()
        {
            // Compares the squared distance with the squared radius, which avoids a square root;
            // for example, a radius of 3 activates at a squared distance of 9 or less. trapCenter
            // is widened with z = 0, so the player's z also counts.
            float distance = Vector3.SqrMagnitude(_targetObject.position - (Vector3)trapCenter);
            float trapRadiusSquare = trapRadius * trapRadius;

            WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
            while (distance > trapRadiusSquare)
            {
                distance = Vector3.SqrMagnitude(_targetObject.position - (Vector3)trapCenter);
                yield return waitForEndOfFrame;
            }

            changeState(EnemySpotControllerState.ACTIVE);
        }

        /// <summary>
        /// Handler for enemyDeathEvent. Before the first wave it applies the start condition, and
        /// afterwards the iteration condition.
        /// </summary>
        private void checkEnemyKillHandlers(EnemyData enemyData = null)
        {
            if (spotControllerState != EnemySpotControllerState.ACTIVE)
                return;

            if (_playlistStarted)
            {
                if (playlistIterationCondition == PlaylistIterationCondition.ENEMY_KILLED)
                {
                    reproducePlaylist();
                }
                else if (playlistIterationCondition == PlaylistIterationCondition.ALL_ENEMIES_KILLED && _enemiesManager.enemiesInSceneCounter == 0)
                {
                    reproducePlaylist();
                }
            }
            else
            {
                if (playlistStartCondition == PlaylistStartCondition.ENEMY_KILLED)
                {
                    reproducePlaylist();
                }
                else if (playlistStartCondition == PlaylistStartCondition.ALL_ENEMIES_KILLED && _enemiesManager.enemiesInSceneCounter == 0)
                {
                    reproducePlaylist();
                }
            }

            // _playlistFinalized is set only by a reproducePlaylist call that found the playlist
            // used up. FIXED zones then also wait for an empty scene, while other types finalize
            // at once.
            if (_playlistFinalized)
            {
                if (controllerType == WaveControllerType.FIXED)
                {
                    if (_enemiesManager.enemiesInSceneCounter == 0)
                    {
                        changeState(EnemySpotControllerState.FINALIZED);
                    }
                }
                else
                {
                    changeState(EnemySpotControllerState.FINALIZED);
                }
            }
        }

        /// <summary>
        /// The end check runs before spawning, so the call after the last wave flags the end
        /// instead of spawning. With 3 SECUENTIAL waves, calls 1 to 3 spawn waves 0, 1 and 2, and
        /// call 4 sets _playlistFinalized.
        /// </summary>
        private void reproducePlaylist()
        {
            // Starts as an empty wave, so nothing spawns if no playlist case assigns one.
            EnemiesInWave enemiesInNextWave = new EnemiesInWave();

            if (!_playlistStarted)
            {
                _playlistStarted = true;
            }

            if (verifyPlaylistEndConditions())
            {
                _playlistFinalized = true;
                return;
            }

            switch (playlistType)
            {
                case PlaylistType.SECUENTIAL:
                case PlaylistType.SECUENTIAL_ENDLESS:
                    // Post-increment takes the wave at the old index before advancing;
                    // SECUENTIAL_ENDLESS wraps back to 0 after the last wave.
                    enemiesInNextWave = enemyWaves[_playlistIndex++];

                    if (playlistType == PlaylistType.SECUENTIAL_ENDLESS
                        && _playlistIndex == enemyWaves.Count)
                    {
                        _playlistIndex = 0;
                    }
                    break;

                case PlaylistType.RANDOMIC:
                case PlaylistType.RANDOMIC_ENDLESS:
                    // The modulo lets the counter run past the array length; with 6 entries, a
                    // _playlistIndex of 7 reads entry 1.
                    int randomIndex = _playlistRandomIndex[_playlistIndex++ % _playlistRandomIndex.Length];
                    enemiesInNextWave = enemyWaves[randomIndex];
                    break;
            }

            for (int i = 0; i < enemiesInNextWave.enemiesInWave.Count; i++)
            {
                EnemyType enemyType = enemiesInNextWave.enemiesInWave[i].enemyType;
                int spotId = enemiesInNextWave.enemiesInWave[i].spotId;
                
                // Survival allows at most 2 active TENGU. An extra one is replaced by a random
                // type with int value 0–1 or 3–4, at a random spot 0–4, because Random.Range
                // excludes its upper bound for ints.
                if (controllerType == WaveControllerType.SURVIVAL &&
                    enemyType == EnemyType.TENGU &&
                    _enemiesManager.getActiveEnemyCount(EnemyType.TENGU) >= 2)
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                        _enemiesManager.setNewEnemy((EnemyType)UnityEngine.Random.Range(0, 2), UnityEngine.Random.Range(0, 5), "True", 1);
                    else
                        _enemiesManager.setNewEnemy((EnemyType)UnityEngine.Random.Range(3, 5), UnityEngine.Random.Range(0, 5), "True", 1);
                }
                else if (controllerType == WaveControllerType.TRAP || _playlistIndex == 1)
                {
                    _enemiesManager.setNewEnemy(enemyType, spotId, "True", 0);
                }
                else
                {
                    _enemiesManager.setNewEnemy(enemyType, spotId, "True", 1);
                }
            }
            
            _enemyWavesCounter++;

            if (controllerType == WaveControllerType.SURVIVAL)
            {
                checkRandomIndexProgression();
            }
        }

        /// <summary>
        /// Returns true only for the non-endless types, once every wave has been taken. The endless
        /// types wrap the counter here, and RANDOMIC_ENDLESS also reshuffles before every wave.
        /// </summary>
        private bool verifyPlaylistEndConditions()
        {
            switch (playlistType)
            {
                case PlaylistType.SECUENTIAL:
                case PlaylistType.RANDOMIC:
                    if (_playlistIndex == enemyWaves.Count)
                    {
                        return true;
                    }
                    break;

                case PlaylistType.SECUENTIAL_ENDLESS:
                    if (_playlistIndex == enemyWaves.Count)
                    {
                        _playlistIndex = 0;
                    }
                    break;

                case PlaylistType.RANDOMIC_ENDLESS:
                    if (_playlistIndex == enemyWaves.Count)
                    {
                        _playlistIndex = 0;
                    }
                    shuffleRandomIndexArray();
                    break;
            }

            return false;
        }

        private void checkRandomIndexProgression()
        {
            // Advances at most one stage per call. After more than 50, 100, 150 and 200 waves, the
            // range widens to 0–7, 0–9, 0–11 and 0–13; e.g. the 51st wave moves to stage 1 with
            // eight indices. These values index enemyWaves, so the last stage needs at least 14
            // waves.
            switch (_progressionIndex)
            {
                case 0:
                    if (_enemyWavesCounter > 50)
                    {
                        setPlaylistRandomIndex(7);
                        shuffleRandomIndexArray();
                        _progressionIndex++;
                    }
                    break;
                case 1:
                    if (_enemyWavesCounter > 100)
                    {
                        setPlaylistRandomIndex(9);
                        shuffleRandomIndexArray();
                        _progressionIndex++;
                    }
                    break;
                case 2:
                    if (_enemyWavesCounter > 150)
                    {
                        setPlaylistRandomIndex(11);
                        shuffleRandomIndexArray();
                        _progressionIndex++;
                    }
                    break;
                case 3:
                    if (_enemyWavesCounter > 200)
                    {
                        setPlaylistRandomIndex(13);
                        shuffleRandomIndexArray();
                        _progressionIndex++;
                    }
                    break;
            }
        }

        private void shuffleRandomIndexArray()
        {
            // Swaps each position with a random position anywhere in the array.
            for (int i = 0; i < _playlistRandomIndex.Length; i++)
            {
                int randomIndex = UnityEngine.Random.Range(0, _playlistRandomIndex.Length);
                int temp = _playlistRandomIndex[i];
                _playlistRandomIndex[i] = _playlistRandomIndex[randomIndex];
                _playlistRandomIndex[randomIndex] = temp;
            }
        }

        private void checkDeactivationByPosition()
        {
            StartCoroutine("checkLinearDeactivation");
        }

        private IEnumerator checkLinearDeactivation()
        {
            WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

            // Polls each frame; the zone finalizes once the player's x reaches
            // deactivationPosition.
            while (_targetObject.position.x < deactivationPosition)
            {
                yield return waitForEndOfFrame;
            }

            changeState(EnemySpotControllerState.FINALIZED);
        }

        void OnDrawGizmos()
        {
            // Editor aid: draws the trap circle only while the trap is waiting to activate.
            if (controllerType == WaveControllerType.TRAP && spotControllerState == EnemySpotControllerState.WAITING_ACTIVATION)
            {
                Gizmos.color = Color.red;
                Gizmos.DrawWireSphere(trapCenter, trapRadius);
            }
        }

        void updateEnemyRandomMaxIndex()
        {
        }

    }
}
