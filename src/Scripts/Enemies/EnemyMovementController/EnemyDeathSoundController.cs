/*
 * Plays one of two configured death clips, each with its own delay and volume, through the
 * AudioSource on the same GameObject. playSound picks the clip by EnemySound value, finalize stops
 * playback and clears the clip, and initialize does nothing.
 */
using UnityEngine;

namespace LorriFen.MeldaTor {
    public class EnemyDeathSoundController : MonoBehaviour {

        [Header("Death 1")]
        public AudioClip death1Sound;
        public float death1Delay;
        /// <summary>
        /// Volume passed straight to the AudioSource, limited to 0 to 1 in the Inspector.
        /// </summary>
        [Range(0.0f, 1.0f)]
        public float death1Volume;

        [Header("Death 2")]
        public AudioClip death2Sound;
        public float death2Delay;
        [Range(0.0f, 1.0f)]
        public float death2Volume;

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
            // Stopping and clearing the clip leaves the source holding no death sound after
            // finalize.
            _audioSource.clip = null;
        }

        /*==============================================
        *           PLAY SOUND
        ==============================================*/
        public void playSound( EnemySound soundType)
        {
            // Reset first, so a death clip plays once even if the source was left looping.
            _audioSource.loop = false;

            switch(soundType)
            {
                case EnemySound.DEATH_1:
                    // A missing clip is logged and the method returns, leaving whatever the source
                    // is playing untouched.
                    if(death1Sound == null)
                    {
                        Debug.Log("<color=red>Error, no se agrego un AudioClip para DEATH_1</color>");
                        return;
                    }
                    _audioSource.clip   = death1Sound;
                    _audioSource.volume = death1Volume;
                    // PlayDelayed takes the delay in seconds before playback starts.
                    _audioSource.PlayDelayed(death1Delay);
                break;

                 case EnemySound.DEATH_2:
                    if(death2Sound == null)
                    {
                        Debug.Log("<color=red>Error, no se agrego un AudioClip para DEATH_2</color>");
                        return;
                    }
                    _audioSource.clip   = death2Sound;
                    _audioSource.volume = death2Volume;
                    _audioSource.PlayDelayed(death2Delay);
                break;

                default:
                    // Any other EnemySound value is not handled here and is only logged.
                    Debug.Log("<color=red>Error, el componente de sonido actual no es el encargado de reproducir el sonido: </color>" + soundType.ToString());
                break;
            }
        }

        public void stopSound()
        {
            _audioSource.Stop();
        }
    }
}
