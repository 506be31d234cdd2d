/*
 * Plays a boss's sounds through the one AudioSource on its GameObject, using clip, delay and
 * volume values set in the inspector for each sound type. Each playSound call first turns looping
 * off. It then sets the clip, volume and looping for the requested type and starts playback after
 * that type's delay in seconds. Idle and movement loop; jump, transform, attack and death stop the
 * current sound first. A type with no clip assigned starts nothing new, and attack sounds are
 * chosen by the soundParameter index.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
	/**
	 * Controlador de sonidos de los enemigos del juego.
	 * Necesita que el GameObject que lo contenga tenga el componente AudioSource.
	 */
	public class BossEnemySoundController : MonoBehaviour 
	{
		//---PUBLIC------
		[Header("Appear")]
		public AudioClip appearSound;
		public float appearDelay;
		[Range(0.0f, 1.0f)]
		public float appearVolume;

		[Header("Idle")]
		public AudioClip idleSound;
		public float idleDelay;
		[Range(0.0f, 1.0f)]
		public float idleVolume;
		
		[Header("Movement")]
		public AudioClip moveSound;
		public float moveDelay;
		[Range(0.0f, 1.0f)]
		public float moveVolume;

		[Header("Jump")]
		public AudioClip jumpSound;
		public float jumpDelay;
		[Range(0.0f, 1.0f)]
		public float jumpVolume;

		[Header("Transform")]
		public AudioClip transformSound;
		public float transformDelay;
		[Range(0.0f, 1.0f)]
		public float transformVolume;

		[Header("Death")]
		public AudioClip deathSound;
		public float deathDelay;
		[Range(0.0f, 1.0f)]
		public float deathVolume;

		[Header("Attacks")]
		public AttackSoundInfo[] attackSounds;


		//---PRIVATE------
		private AudioSource _audioSource;


		//----------------------------------------------------------------------
		private void Awake()
		{
			// A GameObject without an AudioSource leaves this null, and every later call on it
			// fails.
			_audioSource = GetComponent<AudioSource>();
		}


		//----------------------------------------------------------------------
		public void initialize()
		{
		}


		//----------------------------------------------------------------------
		public void finalize()
		{		
			// Stops playback and drops the clip, so a later playSound has to set a new one.
			_audioSource.Stop();
			_audioSource.clip = null;
		}




		//----------------------------------------------------------------------
		public void playSound(EnemySound soundType, int soundParameter = 0)
		{
			// Reset on every call, so only IDLE and DISPLACEMENT set it back to true.
			_audioSource.loop = false;

			switch(soundType)
			{
				case EnemySound.APPEAR:
				{
					// With no clip nothing is played; return here and break in the other cases
					// have the same effect.
					if(appearSound == null)
					{
						return; 
					}

					_audioSource.clip = appearSound;
					_audioSource.volume = appearVolume;
					// PlayDelayed takes seconds, so an appearDelay of 0.5 starts the clip half a
					// second later.
					_audioSource.PlayDelayed(appearDelay);
				}
				break;

				case EnemySound.IDLE:
				{
					if(idleSound == null)
					{
						break; 
					}
					
					_audioSource.clip = idleSound;
					_audioSource.volume = idleVolume;
					_audioSource.loop = true;
					_audioSource.PlayDelayed(idleDelay);
				}
				break;

				case EnemySound.DISPLACEMENT:
				{
					if(moveSound == null)
					{
						break; 
					}

					_audioSource.clip = moveSound;
					_audioSource.volume = moveVolume;
					_audioSource.loop = true;
					_audioSource.PlayDelayed(moveDelay);
				}
				break;
				
				case EnemySound.JUMP:
				{			
					// Stop comes before the null check, so a missing jump clip still silences
					// whatever was playing; idle and movement do not stop first.
					_audioSource.Stop();
					if(jumpSound == null)
					{
						break; 
					}

					_audioSource.clip = jumpSound;
					_audioSource.volume = jumpVolume;
					_audioSource.PlayDelayed(jumpDelay);
				}
				break;

				case EnemySound.TRANSFORM:
				{			
					_audioSource.Stop();
					if(transformSound == null)
					{
						break; 
					}

					_audioSource.clip = transformSound;
					_audioSource.volume = transformVolume;
					_audioSource.PlayDelayed(transformDelay);
				}
				break;

				case EnemySound.ATTACK:
				{
					_audioSource.Stop();
					// soundParameter indexes attackSounds: with two entries, a parameter of 2
					// plays nothing after the Stop above.
					if(soundParameter >= attackSounds.Length || attackSounds[soundParameter].attackSound == null)
					{
						break; 
					}

					_audioSource.clip = attackSounds[soundParameter].attackSound;
					_audioSource.volume = attackSounds[soundParameter].attackVolume;
					_audioSource.PlayDelayed(attackSounds[soundParameter].attackDelay);
				}
				break;

				case EnemySound.DEATH_1:
				{
					_audioSource.Stop();
					if(deathSound == null)
					{
						break; 
					}

					_audioSource.clip = deathSound;
					_audioSource.volume = deathVolume;
					_audioSource.PlayDelayed(deathDelay);
				}
				break;

				default:
				// Other sound types are only logged.
				Debug.Log("<color=red>Error, el componente de sonido actual no es el encargado de reproducir el sonido: </color>" + soundType.ToString());
				break;
			}
		}


		//----------------------------------------------------------------------
		public void stopSounds()
		{
			_audioSource.Stop();
		}
	}


	/**
	 * Información del sonido de un ataque.
	 */
	[System.Serializable]
	public class AttackSoundInfo
	{
		/// <summary>
		/// One entry per attack, chosen by the soundParameter index passed to playSound.
		/// </summary>
		public AudioClip attackSound;
		public float attackDelay;
		[Range(0.0f, 1.0f)]
		public float attackVolume;
	}
}
