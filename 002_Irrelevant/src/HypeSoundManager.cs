using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The level's sound manager. It keeps one background channel (m_bgSource), into which tracks are
/// mixed over m_mixTime or replaced at once, and the registered BG and SFX sources, which follow
/// the static BG_VOLUME and SFX_VOLUME set on the options screens.
/// </summary>
public class HypeSoundManager : MonoBehaviour
{
	public static float SFX_VOLUME = 1.0f;
	public static float BG_VOLUME = 1.0f;
	public const float SFX_VOLUME_MAX = 1.0f;
	public const float BG_VOLUME_MAX = 1.0f;

	/// <summary>
	/// Seconds a mixed-in track takes to replace the playing one, and the length of the fades.
	/// </summary>
	public float m_mixTime = 2.0f;
	/// <summary>
	/// The background track now playing.
	/// </summary>
	public AudioSource m_bgSource;

	private AudioSource m_outgoingSource;
	private List<AudioSource> m_bgSources = new List<AudioSource>();
	private List<AudioSource> m_sfxSources = new List<AudioSource>();
	private bool m_sfxMuted;

	/// <summary>
	/// Plays a clip at the transform's position on a new object that destroys itself at the clip's end.
	/// </summary>
	public static void PlayAndDestroy(AudioClip a_clip, Transform a_transform, SoundType a_type, bool a_unloadAtEnd)
	{
		new GameObject("PlayAndDestroy").AddComponent<PlaySoundAndDestroy>().Initialize(a_clip, a_transform, a_type, a_unloadAtEnd);
	}

	/// <summary>
	/// Plays the clip loaded from a_clipPath through a_source, which is destroyed at the clip's end.
	/// </summary>
	public static void PlayAndDestroy(AudioSource a_source, string a_clipPath, SoundType a_type, bool a_unloadAtEnd)
	{
		new GameObject("PlayAndDestroy").AddComponent<PlaySoundAndDestroy>().Initialize(a_source, a_clipPath, a_type, a_unloadAtEnd);
	}

	/// <summary>
	/// A level starts with its sound on, whatever the previous level left muted.
	/// </summary>
	public void StartLevel()
	{
		Unmute();
	}

	/// <summary>
	/// Silences every source but those that ignore the listener volume (the pause menu's).
	/// </summary>
	public void Mute()
	{
		foreach (AudioSource source in FindObjectsOfType(typeof(AudioSource)))
			source.mute = !source.ignoreListenerVolume;
	}

	public void Unmute()
	{
		foreach (AudioSource source in FindObjectsOfType(typeof(AudioSource)))
			source.mute = false;
	}

	/// <summary>
	/// Sets every registered source to the current BG_VOLUME or SFX_VOLUME.
	/// </summary>
	public void UpdateVolume()
	{
		m_bgSources.RemoveAll(s => s == null);
		m_sfxSources.RemoveAll(s => s == null);
		foreach (AudioSource source in m_bgSources)
			source.volume = BG_VOLUME;
		foreach (AudioSource source in m_sfxSources)
			source.volume = m_sfxMuted ? 0.0f : SFX_VOLUME;
	}

	public void AddControlledBGSource(AudioSource a_source)
	{
		if (!m_bgSources.Contains(a_source))
			m_bgSources.Add(a_source);
		a_source.volume = BG_VOLUME;
	}

	public void AddControlledSFXSource(AudioSource a_source)
	{
		if (!m_sfxSources.Contains(a_source))
			m_sfxSources.Add(a_source);
		a_source.volume = m_sfxMuted ? 0.0f : SFX_VOLUME;
	}

	/// <summary>
	/// Starts a_source as the background track and crossfades from the playing one over m_mixTime.
	/// A mix still running ends at once.
	/// </summary>
	public void BG_MixInTrack(AudioSource a_source)
	{
		StopCoroutine("MixInTrack");
		if (m_outgoingSource != null && m_outgoingSource != a_source)
			m_outgoingSource.Stop();
		StartCoroutine("MixInTrack", a_source);
	}

	IEnumerator MixInTrack(AudioSource a_source)
	{
		m_outgoingSource = m_bgSource != a_source ? m_bgSource : null;
		m_bgSource = a_source;
		AddControlledBGSource(a_source);
		a_source.volume = 0.0f;
		if (!a_source.isPlaying)
			a_source.Play();
		for (float t = 0.0f; t < m_mixTime; t += Time.deltaTime)
		{
			a_source.volume = BG_VOLUME * t / m_mixTime;
			if (m_outgoingSource != null)
				m_outgoingSource.volume = BG_VOLUME * (1.0f - t / m_mixTime);
			yield return null;
		}
		a_source.volume = BG_VOLUME;
		if (m_outgoingSource != null)
			m_outgoingSource.Stop();
		m_outgoingSource = null;
	}

	/// <summary>
	/// Stops the background track and plays a_source in its place at once.
	/// </summary>
	public void BG_ReplaceTrack(AudioSource a_source)
	{
		BG_Stop();
		m_bgSource = a_source;
		AddControlledBGSource(a_source);
		a_source.Play();
	}

	public void BG_Stop()
	{
		StopCoroutine("MixInTrack");
		if (m_outgoingSource != null)
			m_outgoingSource.Stop();
		m_outgoingSource = null;
		if (m_bgSource != null)
			m_bgSource.Stop();
	}

	/// <summary>
	/// Fades the background track out (it then stops) or in over m_mixTime.
	/// </summary>
	public void BG_Fade(FadeType a_type)
	{
		if (m_bgSource == null)
			return;
		if (a_type == FadeType.FadeIn && !m_bgSource.isPlaying)
			m_bgSource.Play();
		StartCoroutine(FadeSources(new AudioSource[] { m_bgSource }, a_type, a_type == FadeType.FadeIn ? BG_VOLUME : 0.0f, m_mixTime, true));
	}

	/// <summary>
	/// Fades the background track and the sound effects together.
	/// </summary>
	public void FadeSound(FadeType a_type)
	{
		BG_Fade(a_type);
		SFX_Fade(a_type, false);
	}

	/// <summary>
	/// Fades all registered sound effects over m_mixTime; with a_stopAtEnd a faded-out source is also stopped.
	/// </summary>
	public void SFX_Fade(FadeType a_type, bool a_stopAtEnd)
	{
		m_sfxSources.RemoveAll(s => s == null);
		StartCoroutine(FadeSources(m_sfxSources.ToArray(), a_type, a_type == FadeType.FadeIn ? SFX_VOLUME : 0.0f, m_mixTime, a_stopAtEnd));
	}

	/// <summary>
	/// Fades the given sound effect sources over a_time seconds (m_mixTime when negative).
	/// </summary>
	public void SFX_FadeUtility(AudioSource[] a_sources, FadeType a_type, float a_time)
	{
		StartCoroutine(FadeSources(a_sources, a_type, a_type == FadeType.FadeIn ? SFX_VOLUME : 0.0f, a_time < 0.0f ? m_mixTime : a_time, false));
	}

	public void SFX_MuteAll()
	{
		m_sfxMuted = true;
		UpdateVolume();
	}

	public void SFX_UnmuteAll()
	{
		m_sfxMuted = false;
		UpdateVolume();
	}

	/// <summary>
	/// A fade in starts from silence; a fade out starts from each source's volume and may stop it at the end.
	/// </summary>
	IEnumerator FadeSources(AudioSource[] a_sources, FadeType a_type, float a_target, float a_time, bool a_stopAtEnd)
	{
		float[] from = new float[a_sources.Length];
		for (int i = 0; i < a_sources.Length; i++)
			from[i] = a_type == FadeType.FadeIn ? 0.0f : a_sources[i].volume;
		for (float t = 0.0f; t <= a_time; t += Time.deltaTime)
		{
			for (int i = 0; i < a_sources.Length; i++)
				if (a_sources[i] != null)
					a_sources[i].volume = Mathf.Lerp(from[i], a_target, t / a_time);
			yield return null;
		}
		foreach (AudioSource source in a_sources)
		{
			if (source == null)
				continue;
			source.volume = a_target;
			if (a_stopAtEnd && a_type == FadeType.FadeOut)
				source.Stop();
		}
	}
}
