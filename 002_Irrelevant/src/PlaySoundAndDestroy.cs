/*
 * Plays one clip and registers its AudioSource with the level sound manager as background or
 * effect. After the clip's length, it destroys that source and its own GameObject, optionally
 * unloading unused assets first. Each Initialize overload starts playback immediately.
 */
using UnityEngine;

public class PlaySoundAndDestroy:MonoBehaviour
{
		AudioClip m_soundToPlay;
		AudioSource m_audioSource;
		PlaySoundMode m_mode;
		SoundType m_type;
		bool m_isInit =false;
		bool m_unloadResourcesAtEnd;
		
		/// <summary>
		/// Defaults the mode to DestroyOnEnd.
		/// </summary>
		public void Initialize(AudioSource a_audioSource, string a_clipPath,SoundType a_type, bool a_unloadResourcesAtEnd){
				Initialize(a_audioSource, a_clipPath, PlaySoundMode.DestroyOnEnd,a_type, a_unloadResourcesAtEnd);
		}

		public void Initialize(AudioSource a_audioSource, string a_clipPath, PlaySoundMode a_mode ,SoundType a_type, bool a_unloadResourcesAtEnd){
				m_mode = a_mode;
				m_type = a_type;
				m_audioSource = a_audioSource;
				// If the path does not load an AudioClip, m_soundToPlay is null, and reading the
				// clip length in playSound fails.
				m_soundToPlay = Resources.Load(a_clipPath) as AudioClip;
				m_unloadResourcesAtEnd = a_unloadResourcesAtEnd;
				playSound();
		}

		/// <summary>
		/// Moves this object to a_transform and builds its own source with logarithmic falloff
		/// between 10 and 50 units.
		/// </summary>
		public void Initialize(AudioClip a_clip , Transform a_transform,SoundType a_type, bool a_unloadResourcesAtEnd){
				transform.position = a_transform.position;
				m_type = a_type;
				m_audioSource = gameObject.AddComponent<AudioSource>();
				m_audioSource.rolloffMode =  AudioRolloffMode.Logarithmic;
				m_audioSource.minDistance = 10;
				m_audioSource.maxDistance = 50;
				m_soundToPlay = a_clip;
				m_unloadResourcesAtEnd = a_unloadResourcesAtEnd;
				playSound();
		}

		void playSound(){

				m_audioSource.clip = m_soundToPlay;
				m_audioSource.Play();

				if(m_type == SoundType.BG){
						m_audioSource.volume = HypeSoundManager.BG_VOLUME;
						GameManager.levelManager.soundManager.BG_MixInTrack(m_audioSource); 
				}else{
						m_audioSource.volume = HypeSoundManager.SFX_VOLUME;
						GameManager.levelManager.soundManager.AddControlledSFXSource(m_audioSource);
				}
				// handleEnd is scheduled for the clip's length in seconds.
				Invoke("handleEnd",m_audioSource.clip.length );
				m_isInit = true;
		}

		void handleEnd(){
				// The source is destroyed even when the caller passed it in through the path-based
				// overload.
				Destroy(m_audioSource);
				m_soundToPlay = null;
				if(m_unloadResourcesAtEnd){
						Resources.UnloadUnusedAssets();
				}
				Destroy(this.gameObject); 
		}
}
