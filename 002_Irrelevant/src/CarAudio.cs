/*
 * Crossfades four engine loops by evaluating a pitch curve and a volume curve for each layer at
 * the current RPM every frame. Other code sets currentRPM and gearFactor, and Update clamps the
 * RPM and drives all four AudioSources from it, so each layer peaks in its own RPM band and fades
 * against its neighbours.
 */
using UnityEngine;

public class CarAudio : MonoBehaviour
{
	public AudioSource m_idleAudio;
	public AudioSource m_lowAudio;
	public AudioSource m_midAudio;
	public AudioSource m_highAudio;
	
	/// <summary>
	/// Keyframe(time, value) gives flat tangents, so the curves ease between keys instead of
	/// ramping linearly; at 1614.5 RPM, halfway between 1394 and 1835, idle volume is 0.5 and low
	/// volume is 0.5.
	/// </summary>
	public AnimationCurve m_idlePitch = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1394, 1.2f), new Keyframe(1835, 1.4f), new Keyframe(8000, 1.4f));
	public AnimationCurve m_idleVolume = new AnimationCurve(new Keyframe(0, 1f), new Keyframe(1394, 1f), new Keyframe(1835, 0f), new Keyframe(8000, 0f));
	public AnimationCurve m_lowPitch = new AnimationCurve(new Keyframe(0, 0f), new Keyframe(1394, 0f), new Keyframe(1835, 0.6f), new Keyframe(3842, 1.3f), new Keyframe(4865, 1.5f), new Keyframe(8000, 1.5f));
	public AnimationCurve m_lowVolume = new AnimationCurve(new Keyframe(0, 0f), new Keyframe(1394, 0f), new Keyframe(1835, 1f), new Keyframe(3842, 1f), new Keyframe(4865, 0f), new Keyframe(8000, 0f));
	public AnimationCurve m_midPitch = new AnimationCurve(new Keyframe(0, 0f), new Keyframe(3842, 0f), new Keyframe(4865, 1.2f), new Keyframe(6291, 1.75f), new Keyframe(7475, 2f), new Keyframe(8000, 2f));
	public AnimationCurve m_midVolume = new AnimationCurve(new Keyframe(0, 0f), new Keyframe(3842, 0f), new Keyframe(4865, 1f), new Keyframe(6291, 1f), new Keyframe(7475, 0f),new Keyframe(8000, 0f));
	public AnimationCurve m_highPitch = new AnimationCurve(new Keyframe(0, 0f), new Keyframe(6291, 0f), new Keyframe(7475, 1.2f), new Keyframe(8000, 1.5f));
	public AnimationCurve m_highVolume = new AnimationCurve(new Keyframe(0, 0f), new Keyframe(6291, 0f), new Keyframe(7475, 1f), new Keyframe(8000, 1f));
	/// <summary>
	/// Scales every layer's pitch but no volume: at 1835 RPM, idle pitch 1.4 with gearFactor 1.1
	/// gives 1.54.
	/// </summary>
	public float gearFactor = 1f;
	public float currentRPM;
	public Vector2 rpmLimit;
	
	
	void Update()
	{
		
		// Writes the clamped value back to the field, with x as minimum and y as maximum, so the
		// curves only see RPM inside rpmLimit.
		currentRPM = Mathf.Clamp(currentRPM, rpmLimit.x, rpmLimit.y);
		
		m_idleAudio.pitch = m_idlePitch.Evaluate(currentRPM) * gearFactor;
		m_idleAudio.volume = m_idleVolume.Evaluate(currentRPM);
		m_lowAudio.pitch = m_lowPitch.Evaluate(currentRPM) * gearFactor;
		m_lowAudio.volume = m_lowVolume.Evaluate(currentRPM);
		m_midAudio.pitch = m_midPitch.Evaluate(currentRPM) * gearFactor;
		m_midAudio.volume = m_midVolume.Evaluate(currentRPM);
		m_highAudio.pitch = m_highPitch.Evaluate(currentRPM) * gearFactor;
		m_highAudio.volume = m_highVolume.Evaluate(currentRPM);
		
	}
	
}
