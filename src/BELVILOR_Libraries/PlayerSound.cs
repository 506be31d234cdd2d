/*
 * Sound pairs a clip with a type. PlayerSound plays the first listSounds entry of the requested
 * type, without looping, on the required AudioSource, and logs an error when no entry or clip
 * exists.
 */
using UnityEngine;

namespace LorriFen.MeldaTor 
{
	[System.Serializable] 
	public class Sound
	{
		public enum TypeSound
		{
			WALK = 0,
			DEATH = 1,
			JUMP = 2
		}
		public AudioClip audioClip;
		public TypeSound audioType;
	}

	/// <summary>
	/// Player sound.
	/// </summary>
	[RequireComponent(typeof(AudioSource))]
	public class PlayerSound : MonoBehaviour {

		public Sound[] listSounds;

		private AudioSource _audioSource;
		private Sound _currentSound;

		// Use this for initialization
		void Start ()
		{
			_audioSource = GetComponent<AudioSource>();
		}

		public void playSound(Sound.TypeSound type)
		{
			Sound currentSound = find(type);
			if(currentSound == null || currentSound.audioClip == null)
			{
				Debug.LogError("No se encontro el sonido de tipo: "+type);
				return;
			}
			// A new type restarts at once, but asking for the same sound again only replays it
			// after it has finished. This keeps per-frame walk requests from restarting the clip
			// every frame.
			if(_currentSound != currentSound)
			{
				_currentSound = currentSound; 
				_audioSource.clip = _currentSound.audioClip;
				_audioSource.loop = false;
				_audioSource.Play();
			} 
			else if(!_audioSource.isPlaying) 
			{
				_audioSource.Play();	
			}
			
		}

		public Sound find(Sound.TypeSound type)
		{
			return System.Array.Find(listSounds, clip => clip.audioType == type);
		}
	}
}
