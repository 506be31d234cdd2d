/*
 * Plays an enemy's non-death sounds through the AudioSource on the same GameObject. Each clip is
 * set in the Inspector with a start delay and a volume. playSound replaces whatever clip is
 * playing; idle and displacement sounds loop, the others play once, and attack sounds are picked
 * from an array by index. finalize stops playback and clears the clip.
 */
using UnityEngine;

namespace LorriFen.MeldaTor {
    public class EnemySoundController : MonoBehaviour {
        
        [Header("Appear")]
        /*Appear*/
        public AudioClip appearSound;
        public float appearDelay;
        [Range(0.0f,1.0f)]
        public float appearVolume;

        /*Idle*/
        [Header("Idle")]
        public AudioClip idleSound;
        public float idleDelay;
        [Range(0.0f,1.0f)]
        public float idleVolume;

        /*Movement*/
        [Header("Movement")]
        public AudioClip moveSound;
        public float moveDelay;
        [Range(0.0f,1.0f)]
        public float moveVolume;

        /*Jump*/
        [Header("Jump")]
        public AudioClip jumpSound;
        public float jumpDelay;
        [Range(0.0f,1.0f)]
        public float jumpVolume;

        /*Transform*/
        [Header("Transform")]
        public AudioClip transformSound;
        public float transformDelay;
        [Range(0.0f,1.0f)]
        public float transformVolume;

        /*Attacks*/
        [Header("Attacks")]
        public AttackSoundInfo[] attackSounds;
        
        private AudioSource _audioSource;

        private void Awake()
        {
            _audioSource = GetComponent<AudioSource>();
        }

        public void initialize()
        {
            
        }

        public void finalize()
        { 
            _audioSource.Stop();
            _audioSource.clip = null;
        }

        /*==================================================
        *            PLAY SOUNDS
        ==================================================*/
        public void playSound( EnemySound soundType, int soundParameter = 0)
        {
            // Reset before every request; only IDLE and DISPLACEMENT set it back to true, so
            // one-shot sounds never inherit looping.
            _audioSource.loop = false;

            switch(soundType)
            {
                case EnemySound.APPEAR:
                    // Appear, idle and displacement return before touching the source when no clip
                    // is set, so the current sound keeps playing.
                    if(appearSound == null)
                        return;
                    _audioSource.clip   = appearSound;
                    _audioSource.volume = appearVolume;
                    _audioSource.PlayDelayed(appearDelay);
                break;

                case EnemySound.IDLE:
                    if(idleSound == null)
                        return;
                    _audioSource.clip   = idleSound;
                    _audioSource.volume = idleVolume;
                    // A looping idle sound plays until another request or stopSounds.
                    _audioSource.loop   = true;
                    _audioSource.PlayDelayed(idleDelay);
                break;

                case EnemySound.DISPLACEMENT:
                    if(moveSound == null)
                        return;
                    _audioSource.clip   = moveSound;
                    _audioSource.volume = moveVolume;
                    _audioSource.loop   = true;
                    _audioSource.PlayDelayed(moveDelay);
                break;

                case EnemySound.JUMP:
                    // Jump, transform and attack stop the current sound first, so a missing clip
                    // leaves the enemy silent instead of keeping the previous sound.
                    _audioSource.Stop();
                    if(jumpSound == null)
                        return;
                    _audioSource.clip   = jumpSound;
                    _audioSource.volume = jumpVolume;
                    _audioSource.PlayDelayed(jumpDelay);
                break;

                case EnemySound.TRANSFORM:
                    _audioSource.Stop();
                    if(transformSound == null)
                        return;
                    _audioSource.clip   = transformSound;
                    _audioSource.volume = transformVolume;
                    _audioSource.PlayDelayed(transformDelay);
                break;

                case EnemySound.ATTACK:
                    _audioSource.Stop();
                    // The length test runs first and short-circuits, so an index past the end,
                    // such as 2 with two entries, returns silently before the array is read.
                    // soundParameter defaults to 0, the first entry.
                    if(soundParameter >= attackSounds.Length || attackSounds[soundParameter].attackSound == null)
                        return;
                    _audioSource.clip   = attackSounds[soundParameter].attackSound;
                    _audioSource.volume = attackSounds[soundParameter].attackVolume;
                    // Delay and volume come from the same entry as the clip.
                    _audioSource.PlayDelayed(attackSounds[soundParameter].attackDelay);
                    break;


                default:
                    // Values not handled here, such as DEATH_1 and DEATH_2, which
                    // EnemyDeathSoundController plays, are only logged.
                    Debug.Log("<color=red>Error, el componente de sonido actual no es el encargado de reproducir el sonido: </color>" + soundType.ToString());
                break;
            }
        }

        public void stopSounds()
        {
            _audioSource.Stop();
        }
    }
}
