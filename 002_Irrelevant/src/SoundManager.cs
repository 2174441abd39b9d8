/*
 * Plays the car's engine and skid audio from its rigidbody speed. Each frame Update maps speed
 * through m_gearSpeedCurve to a gear. It then maps the speed's place inside that gear's Range to
 * currentRPM, and adjustPitch turns currentRPM into the pitch of m_midAudio. A change of gear
 * starts the GearShift coroutine, which takes over currentRPM and holds off gear updates through
 * the shared shiftingGear flag for gearShiftTime seconds. AwakeOld/UpdateOld blend pitch across
 * the D, E, F and G clips, and AwakeNew/UpdateNew with adjustCarAudio crossfade four RPM layers by
 * curve.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Speed band of one gear, read by Update: min and max bound the speed inside that gear, and
/// rpmMultiplier scales both ends of rpmLimit for it.
/// </summary>
[Serializable]
public class Range
{
	public float min, max;
	public float rpmMultiplier;

	//Constructor
	public Range(float a_min, float a_max)
	{
		// rpmMultiplier is not set here and stays 0, so a gear built only through this constructor
		// gives a currentRPM of 0 in Update until the multiplier is set in the Inspector.
		min = a_min;
		max = a_max;
	}
}

public class SoundManager : MonoBehaviour {
	public CarControl car;
	public CarInput carInput;

	public AudioClip D,E,F,G;
	public AudioClip crashLowSpeedSound;
	public AudioClip crashHighSpeedSound;
	public AudioClip skidSound;
	public AudioClip BackgroundMusic;
	public AudioSource DAudio, EAudio, FAudio, GAudio;
	public AudioSource skidAudio;
	public AudioSource carAudio;
	public AudioSource backgroundMusic;
	
	/// <summary>
	/// Per-clip volume ceilings: AwakeOld scales each by 0.4, and SetVolume fades each source
	/// toward its own.
	/// </summary>
	public float DVolume = 1.0f;
	public float EVolume = 1.0f;
	public float FVolume = 1.0f;
	public float GVolume = 1.0f;
	public float crashLowVolume = 1.0f;
	public float crashHighVolume = 1.0f;
	public float BackgroundMusicVolume = 0.9f;
	/// <summary>
	/// Seconds each GearShift coroutine runs, during which no new gear is chosen.
	/// </summary>
	public float gearShiftTime = 0.4f;
	/// <summary>
	/// Seconds a crash counts toward crashesStarted; Awake replaces it with the longer of the two
	/// crash clip lengths.
	/// </summary>
	float crashTime = 0.5f;
	
	/// <summary>
	/// True for the whole run of a GearShift coroutine. Update, UpdateOld and UpdateNew return
	/// early while it holds, and each coroutine sets it before its first yield, so only one shift
	/// runs at a time.
	/// </summary>
	bool shiftingGear = false;
	int gearShiftsStarted = 0;
	int crashesStarted = 0;
	/// <summary>
	/// OneShotLimitReached compares crashesStarted plus gearShiftsStarted against this.
	/// </summary>
	int oneShotLimit = 8;

	bool soundsSet = false;
	
	float inputFactor = 0.0f;
	
	int topGear = 5;
	/// <summary>
	/// Last gear chosen from speed; each frame's new reading is compared with it to detect a shift,
	/// and it indexes gearRanges, so it must stay below gearRanges.Length.
	/// </summary>
	int gear = 0;
	float prevPitchFactor = 0;
	
	float carSpeed = 0;
	
	float idlePitch = 0.5f;
	float startPitch = 0.65f;
	float lowPitch = 0.87f;
	float medPitch = 1.0f;
	float highPitchFirst = 1.5f;
	float highPitchSecond = 1.8f;
	float highPitchThird = 2.10f;
	float highPitchFourth = 2.4f;
	float shiftPitch = 0.8f;

	#region Curve Based Audio
	/// <summary>
	/// Curves keyed by RPM from 0 to 8000. Each layer's volume rises to 1 over its own band and
	/// falls as the next layer's rises, so adjustCarAudio crossfades idle, low, mid and high; at
	/// 1835, for example, idle volume is 0 and low volume is 1.
	/// </summary>
	public AnimationCurve m_idlePitch = new AnimationCurve(new Keyframe(0,1),
	                                                       new Keyframe(1394,1.2f),
	                                                       new Keyframe(1835,1.4f),
	                                                       new Keyframe(8000,1.4f));
	
	public AnimationCurve m_idleVolume = new AnimationCurve(new Keyframe(0,1),
	                                                        new Keyframe(1394,1),
	                                                        new Keyframe(1835,0.0f),
	                                                        new Keyframe(8000,0.0f));
	
	public AnimationCurve m_lowPitch = new AnimationCurve(new Keyframe(0,0),
	                                                      new Keyframe(1394,0),
	                                                      new Keyframe(1835,0.6f),
	                                                      new Keyframe(3842,1.3f),
	                                                      new Keyframe(4865,1.5f),
	                                                      new Keyframe(8000,1.5f));
	
	public AnimationCurve m_lowVolume = new AnimationCurve(new Keyframe(0,0),
	                                                       new Keyframe(1394,0),
	                                                       new Keyframe(1835,1.0f),
	                                                       new Keyframe(3842,1.0f),
	                                                       new Keyframe(4865,0),
	                                                       new Keyframe(8000,0));
	
	public AnimationCurve m_midPitch = new AnimationCurve(new Keyframe(0,0),
	                                                      new Keyframe(3842,0),
	                                                      new Keyframe(4865,1.2f),
	                                                      new Keyframe(6291,1.75f),
	                                                      new Keyframe(7475,2f),
	                                                      new Keyframe(8000,2f));
	
	public AnimationCurve m_midVolume = new AnimationCurve(new Keyframe(0,0),
	                                                       new Keyframe(3842,0),
	                                                       new Keyframe(4865,1),
	                                                       new Keyframe(6291,1.0f),
	                                                       new Keyframe(7475,0),
	                                                       new Keyframe(8000,0));
	
	public AnimationCurve m_highPitch = new AnimationCurve(new Keyframe(0,0),
	                                                       new Keyframe(6291,0),
	                                                       new Keyframe(7475,1.2f),
	                                                       new Keyframe(8000,1.5f));
	
	public AnimationCurve m_highVolume = new AnimationCurve(new Keyframe(0,0),
	                                                        new Keyframe(6291,0),
	                                                        new Keyframe(7475,1.0f),
	                                                        new Keyframe(8000,1.0f));
	
	/// <summary>
	/// Maps currentRPM to the pitch of m_midAudio in adjustPitch: 1000 gives 0.3 and 8000 gives
	/// 2.4.
	/// </summary>
	public AnimationCurve m_speedPitch = new AnimationCurve(new Keyframe(0,0),
	                                                        new Keyframe(1000,0.3f),
	                                                        new Keyframe(8000,2.4f));

	/// <summary>
	/// Maps speed to gear in Update: speed 0 gives 0, the midpoint 40 gives 2 and 80 gives 4. The
	/// result is truncated toward zero, so gear 4 is reached only from speed 80 on.
	/// </summary>
	public AnimationCurve m_gearSpeedCurve = new AnimationCurve(new Keyframe(0,0),
	                                                            new Keyframe(80,4));

	#endregion
	/// <summary>
	/// Pitch scale set per gear by UpdateNew (from 1 down to 0.8) and applied to all four layers in
	/// adjustCarAudio.
	/// </summary>
	public float gearFactor = 1.0f;
	public float volumeFactor = 1.0f;

	private void AwakeOld()
	{
		// The clip volumes drop to 40% before SetVolume uses them as ceilings.
		DVolume *= 0.4f;
		EVolume *= 0.4f;
		FVolume *= 0.4f;
		GVolume *= 0.4f;
		// Each engine clip gets its own looping source that starts silent; SetVolume then fades it
		// in from UpdateOld.
		DAudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		DAudio.loop = true;
		DAudio.playOnAwake = true;
		DAudio.clip = D;
		DAudio.volume = 0.0f;
		EAudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		EAudio.loop = true;
		EAudio.playOnAwake = true;
		EAudio.clip = E;
		EAudio.volume = 0.0f;
		FAudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		FAudio.loop = true;
		FAudio.playOnAwake = true;
		FAudio.clip = F;
		FAudio.volume = 0.0f;
		GAudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		GAudio.loop = true;
		GAudio.playOnAwake = true;
		GAudio.clip = G;
		GAudio.volume = 0.0f;

		skidAudio = (AudioSource)gameObject.AddComponent (typeof(AudioSource));
		skidAudio.loop = false;
		skidAudio.playOnAwake = false;
		skidAudio.clip = skidSound;
		skidAudio.volume = 0.0f;

		carAudio = (AudioSource)gameObject.AddComponent (typeof(AudioSource));
		carAudio.loop = false;
		carAudio.playOnAwake = false;
		carAudio.Stop();

		// crashTime covers the longer crash clip, so the crash count in Crash drops only after
		// that sound has had time to end; both crash clips must be assigned.
		crashTime = Mathf.Max (crashLowSpeedSound.length, crashHighSpeedSound.length);

		soundsSet = false;
	}
	
	void UpdateOld() {

		carSpeed = gameObject.rigidbody.velocity.magnitude;
		float factor = Mathf.Clamp01 (carSpeed / car.maxSpeed);

		if (shiftingGear == true)
			return;
		
		if (carSpeed > 1.0f) {
			// Sinerp eases the 0–1 speed ratio onto 0..topGear: at half of maxSpeed, sin(π/4) ≈
			// 0.707 gives 3.54, which is gear 3 with 0.54 left over.
			float pitchFactor = Sinerp (0, topGear, factor);
			int gearDifference;
			Debug.Log("Pitch factor : "+pitchFactor);
			{
				// The whole part is the gear and the remainder is the position within it.
				gearDifference = (int)pitchFactor;
				pitchFactor -= gearDifference;

				float secPart = pitchFactor;

				pitchFactor *= 0.3f;


				// The remainder is scaled to 0.3, and throttle adds up to another 0.2 of it. With
				// 0.54 and getMotor() of 0.5 or more, this gives 0.162 + 0.108 = 0.27.
				pitchFactor += (secPart * 0.2f * Mathf.Clamp01 (car.getMotor () * 2));
			}
			Debug.Log("New Pitch factor : "+pitchFactor);
			// A new gear starts a shift with the old gear and pitch factors. gear is updated at
			// once so the same shift is not started again.
			if (gearDifference != gear) {
				Debug.Log("Gear : "+gear);
				if (gearDifference > gear)
					StartCoroutine (GearShift (prevPitchFactor, pitchFactor, gear, true));
				else
					StartCoroutine (GearShift (prevPitchFactor, pitchFactor, gear, false));
				
				gear = gearDifference;
			} 
			else {
				float newPitch = 0;
				
				// Each gear sweeps its own pitch range, and gear 3 and above share the last one.
				if (gear == 0) {
					newPitch = Mathf.Lerp (idlePitch, highPitchFirst, pitchFactor);
				}
				else if (gear == 1) {
					newPitch = Mathf.Lerp (startPitch, highPitchSecond, pitchFactor);
				}
				else if (gear == 2) {
					newPitch = Mathf.Lerp (lowPitch, highPitchThird, pitchFactor);
				}
				else {
					newPitch = Mathf.Lerp (medPitch, highPitchFourth, pitchFactor);
				}
				
				SetPitch (newPitch);
				SetVolume (newPitch);
			}
			
			prevPitchFactor = pitchFactor;
		}
	}

	/// <summary>
	/// Eases in: a value of 0.5 lands about 29% of the way from start to end.
	/// </summary>
	float Coserp(float start, float end, float value) {
		return Mathf.Lerp( start, end, 1.0f - Mathf.Cos( value * Mathf.PI * 0.5f ) );
	}
	
	/// <summary>
	/// Eases out: a value of 0.5 lands about 71% of the way, and the change is steepest near 0.
	/// </summary>
	float Sinerp(float start, float end, float value) {
		return Mathf.Lerp( start, end, Mathf.Sin( value * Mathf.PI * 0.5f ) );
	}
	
	void SetPitch (float pitch) {
		DAudio.pitch = pitch;
		EAudio.pitch = pitch;
		FAudio.pitch = pitch;
		GAudio.pitch = pitch;
	}

	void SetVolume (float pitch) {
		// Position of the pitch between startPitch and highPitchSecond, held to 0–1 because
		// Mathf.Lerp clamps. A pitch of 1.225 gives 0.5, and pitches below 0.65 give 0.
		float sectionPitch = Mathf.Lerp (0, 1, (pitch - startPitch) / (highPitchSecond - startPitch));
		// D fades fully with pitch, while F, E and G only move between 80–89% and 100% of their
		// ceiling. Each then keeps a fixed share of that value plus a throttle-driven share, so F
		// reaches at most 80% of FPitch.
		DAudio.volume = Mathf.Lerp (0, DVolume, sectionPitch);

		float FPitch = Mathf.Lerp(FVolume*0.8f, FVolume, sectionPitch);
		FAudio.volume = (FPitch * 0.5f) + (FPitch * 0.3f * Mathf.Clamp01(car.getMotor()));

		float EPitch = Mathf.Lerp(EVolume*0.89f, EVolume, sectionPitch);
		EAudio.volume = (EPitch * 0.6f) + (EPitch * 0.2f * Mathf.Clamp01(car.getMotor()));
		float GPitch = Mathf.Lerp(GVolume*0.89f, GVolume, sectionPitch);
		GAudio.volume = (GPitch * 0.7f) + (GPitch * 0.2f * Mathf.Clamp01(car.getMotor()));
	}

	/// <summary>
	/// Runs for gearShiftTime seconds. Shifting up lowers pitchFactor from the old value to 0, so
	/// the pitch sinks toward lowPitch; shifting down raises the pitch from lowPitch to shiftPitch.
	/// The gear parameter is the gear before the shift.
	/// </summary>
	IEnumerator GearShift (float oldPitchFactor, float newPitchFactor, int gear, bool shiftUp) {
		shiftingGear = true;
		
		float timer = 0;
		float pitchFactor = 0;
		float newPitch = 0;
				
		if (shiftUp == true) {
			while ( timer < gearShiftTime ) {
				pitchFactor = Mathf.Lerp (oldPitchFactor, 0.0f, timer / gearShiftTime);
				if (gear == 0) {
					newPitch = Mathf.Lerp (lowPitch, highPitchFirst, pitchFactor);
				} 
				else {
					newPitch = Mathf.Lerp (lowPitch, highPitchSecond, pitchFactor);
				}
				SetPitch (newPitch);
				SetVolume (newPitch);
				timer += Time.deltaTime;
				yield return 0;
			}
		} 
		else {
			while ( timer < gearShiftTime ) {
				pitchFactor = Mathf.Lerp (0.0f, 1.0f, timer / gearShiftTime);
				newPitch = Mathf.Lerp (lowPitch, shiftPitch, pitchFactor);
				SetPitch (newPitch);
				SetVolume (newPitch);
				timer += Time.deltaTime;
				yield return 0;
			}
		}
		
		shiftingGear = false;
	}
	
	/// <summary>
	/// The volume gets 0.3 added before clamping, so 0.5 becomes 0.8 and anything from 0.7 up
	/// becomes 1. Stopping only mutes the source; playback is not stopped.
	/// </summary>
	public void Skid (bool play, float volumeFactor) {
		if (skidAudio) {
			if (play == true) {
				skidAudio.volume = Mathf.Clamp01 (volumeFactor + 0.3f);
				if ( !skidAudio.isPlaying)
					skidAudio.Play ();
			}
			else {
				skidAudio.volume = 0.0f;
			}
		}
	}

	float m_controlFadeTime;

	/// <summary>
	/// Fades the engine sound up to SFX_VOLUME (play) or down to silence over fadeTime seconds;
	/// SoundToggler calls it when something enters or leaves its trigger.
	/// </summary>
	public void ControlSound (bool play, float fadeTime) {
		m_controlFadeTime = fadeTime;
		StopCoroutine ("FadeEngine");
		StartCoroutine ("FadeEngine", play ? HypeSoundManager.SFX_VOLUME : 0.0f);
	}

	IEnumerator FadeEngine (float target) {
		float start = m_midAudio.volume;
		for (float t = 0.0f; t < m_controlFadeTime; t += Time.deltaTime) {
			m_midAudio.volume = Mathf.Lerp (start, target, t / m_controlFadeTime);
			yield return null;
		}
		m_midAudio.volume = target;
	}

	/// <summary>
	/// Plays the high-speed crash sound when volumeFactor is over 0.8 and the low one otherwise.
	/// crashesStarted stays raised for crashTime seconds so overlapping crashes are counted.
	/// Nothing plays unless it is started with StartCoroutine.
	/// </summary>
	public IEnumerator Crash (float volumeFactor) {
		if ( crashesStarted > 3) {
			yield break;
		}

		if ( volumeFactor > 0.8 ) {
			carAudio.PlayOneShot(crashHighSpeedSound, crashHighVolume);
		}
		else {
			carAudio.PlayOneShot(crashLowSpeedSound, crashLowVolume);
		}
		
		crashesStarted++;
		yield return new WaitForSeconds(crashTime);
		crashesStarted--;
	}

	/// <summary>
	/// True once the combined count exceeds oneShotLimit, that is from 9 upward.
	/// </summary>
	bool OneShotLimitReached () {
		return (crashesStarted + gearShiftsStarted) > oneShotLimit;
	}
	#region new methods

	/// <summary>
	/// Starts all four RPM layers looping, silent and at pitch 0, so adjustCarAudio can raise them
	/// from the curves. rpmRange caches the width of rpmLimit for UpdateNew.
	/// </summary>
	private void AwakeNew()
	{
		skidAudio.loop = false;
		skidAudio.playOnAwake = false;
		skidAudio.clip = skidSound;
		skidAudio.volume = 0.0f;

		crashTime = Mathf.Max (crashLowSpeedSound.length, crashHighSpeedSound.length);

		// currentRPM starts at the idle end of rpmLimit.
		currentRPM = rpmLimit.x;
		rpmRange = rpmLimit.y - rpmLimit.x;

		m_idleAudio.pitch = 0;
		m_idleAudio.loop = true;
		m_idleAudio.volume = 0;
		m_idleAudio.Play();
		
		m_lowAudio.pitch = 0;
		m_lowAudio.loop = true;
		m_lowAudio.volume = 0;
		m_lowAudio.Play();
		
		m_midAudio.pitch = 0;
		m_midAudio.loop = true;
		m_midAudio.volume = 0;
		m_midAudio.Play();
		
		m_highAudio.pitch = 0;
		m_highAudio.loop = true;
		m_highAudio.volume = 0;
		m_highAudio.Play();

		soundsSet = false;
	}

	private void Awake()
	{
		// Both crash clips must be assigned, since their lengths are read here before the rest of
		// the setup.
		crashTime = Mathf.Max (crashLowSpeedSound.length, crashHighSpeedSound.length);
		
		currentRPM = rpmLimit.x;
		rpmRange = rpmLimit.y - rpmLimit.x;
		
		// The mid source starts at pitch 0 and makes no sound until the first Update's adjustPitch
		// sets its pitch from currentRPM.
		m_midAudio.pitch = 0;
		m_midAudio.loop = true;
		m_midAudio.volume = HypeSoundManager.SFX_VOLUME;
		m_midAudio.Play();

		m_skidSource.loop = true;

		
		soundsSet = false;
	}



	void UpdateNew()
	{
		adjustCarAudio();
		
		carSpeed = gameObject.rigidbody.velocity.magnitude;
		float factor = Mathf.Clamp01 (carSpeed / car.maxSpeed);
		
		if (shiftingGear == true)
			return;
		
		if (carSpeed > 1.0f)
		{
			// Same eased mapping as UpdateOld; the whole part of the result chooses gearFactor and
			// the gear.
			float pitchFactor = Sinerp (0, topGear, factor);
			int gearDifference;

			// Higher gears get a lower pitch scale: gear 0 keeps 1 and gear 4 drops to 0.8. A
			// value of 5, reached only at maxSpeed, matches no case and leaves gearFactor
			// unchanged.
			switch ((int)pitchFactor)
			{
			case 0:
				gearFactor = 1;
				break;
			case 1:
				gearFactor = 0.95f;
				break;
			case 2:
				gearFactor = 0.9f;
				break;
			case 3:
				gearFactor = 0.85f;
				break;
			case 4:
				gearFactor = 0.8f;
				break;
			}

			gearDifference = (int)pitchFactor;
			pitchFactor -= gearDifference;
			
			if (gearDifference != gear)
			{
				if (gearDifference > gear)
					StartCoroutine (GearShift (gear, true));
				else
					StartCoroutine (GearShift (gear, false));
				
				gear = gearDifference;
			} 
			else 
			{
				// Within a gear, the fraction spreads RPM across rpmLimit. With rpmLimit (1000,
				// 6000), a fraction of 0.54 gives 1000 + 0.54 × 5000 = 3700.
				currentRPM = Mathf.Clamp(rpmLimit.x + pitchFactor * rpmRange, rpmLimit.x, rpmLimit.y);
			}		
		}
	}

	#endregion

	#region monobehaviour methods

	/// <summary>
	/// Pitch and skid are updated every frame, even during a shift, so the RPM changes made by
	/// GearShift are heard.
	/// </summary>
	void Update() 
	{
		adjustPitch();
		adjustSkidValue();

		carSpeed = gameObject.rigidbody.velocity.magnitude;

		if (shiftingGear == true)
			return;
		
		if (carSpeed >= 0.0f)
		{
			int gearDifference;
			gearDifference = (int)m_gearSpeedCurve.Evaluate(carSpeed);
			
			//fix for negative speed problem
			if (carInput.speedForward < 0) 
			{
				// Reverse therefore uses gearRanges[1], and a change between forward gear 0 and
				// reverse counts as a shift.
				gearDifference = 1;
			}

			// A change starts one GearShift with the old gear. gear is set at once so the same
			// comparison does not start another shift next frame.
			if (gearDifference != gear)
			{
				if (gearDifference > gear)
					StartCoroutine (GearShift(gear, true));
				else
					StartCoroutine (GearShift(gear, false));
				
				gear = gearDifference;
			} 
			else 
			{
				// Speed's place in the gear's Range becomes RPM. For a 20–40 band with
				// rpmMultiplier 1 and rpmLimit (1000, 6000), speed 30 gives 0.5 and so 3500.
				// InverseLerp clamps, so speeds outside the band stay at either end.
				float slideValue = Mathf.InverseLerp(gearRanges[gear].min, gearRanges[gear].max, carSpeed); 
				currentRPM = Mathf.Lerp(rpmLimit.x * gearRanges[gear].rpmMultiplier, rpmLimit.y * gearRanges[gear].rpmMultiplier, slideValue);
			}
		}
	}
	
	/// <summary>
	/// Evaluates each layer's pitch and volume at currentRPM, scaling pitch by gearFactor and
	/// volume by volumeFactor; all four m_*Audio sources must be assigned.
	/// </summary>
	void adjustCarAudio()
	{
		m_idleAudio.pitch = m_idlePitch.Evaluate(currentRPM) * gearFactor;
		m_idleAudio.volume = m_idleVolume.Evaluate(currentRPM) * volumeFactor;
		
		m_lowAudio.pitch = m_lowPitch.Evaluate(currentRPM) * gearFactor;
		m_lowAudio.volume = m_lowVolume.Evaluate(currentRPM) * volumeFactor;
		
		m_midAudio.pitch = m_midPitch.Evaluate(currentRPM) * gearFactor;
		m_midAudio.volume = m_midVolume.Evaluate(currentRPM) * volumeFactor;
		
		m_highAudio.pitch = m_highPitch.Evaluate(currentRPM) * gearFactor;
		m_highAudio.volume = m_highVolume.Evaluate(currentRPM) * volumeFactor;
	}

	/// <summary>
	/// Takes over currentRPM for gearShiftTime seconds while shiftingGear holds Update back.
	/// Shifting up eases RPM toward the idle end of gear + 1's band, and shifting down toward the
	/// idle end of the old gear's band. Each frame lerps from the current value, so RPM closes in
	/// faster than a straight line. gearRanges needs an entry at gear + 1.
	/// </summary>
	IEnumerator GearShift(int gear, bool shiftUp)
	{
		shiftingGear = true;
		
		float timer = 0;
		
		if (shiftUp == true) 
		{

			while (timer < gearShiftTime ) 
			{
				currentRPM = Mathf.Lerp(currentRPM, rpmLimit.x * gearRanges[gear + 1].rpmMultiplier, timer / gearShiftTime);
				timer += Time.deltaTime;
				yield return 0;
			}
		} 
		else 
		{
			while (timer < gearShiftTime ) 
			{
				currentRPM = Mathf.Lerp(currentRPM, rpmLimit.x * gearRanges[gear].rpmMultiplier, timer / gearShiftTime);
				timer += Time.deltaTime;
				yield return 0;
			}
		}
		
		shiftingGear = false;
	}

	/// <summary>
	/// Written by Update from speed and by GearShift during a shift; read by adjustPitch and
	/// adjustCarAudio.
	/// </summary>
	public float currentRPM;
	private float rpmRange;
	/// <summary>
	/// x is the idle end and y the top end of the RPM band; rpmMultiplier scales both for each
	/// gear.
	/// </summary>
	public Vector2 rpmLimit;

	/// <summary>
	/// Indexed by gear, so it needs an entry for every gear m_gearSpeedCurve can give (0 to 4).
	/// </summary>
	public Range[] gearRanges;

	public CarVisuals m_visuals;
	/// <summary>
	/// Only the mid layer follows RPM here; its volume stays as Awake set it.
	/// </summary>
	void adjustPitch()
	{
		m_midAudio.pitch = m_speedPitch.Evaluate(currentRPM);
	}
	
	public AudioSource m_idleAudio;
	public AudioSource m_lowAudio;
	public AudioSource m_midAudio;
	public AudioSource m_highAudio;

	public AudioSource m_skidSource;
	public float baseSkidPitch = 1.0f;
	/// <summary>
	/// While m_visuals reports skidding, the source loops and its pitch rises by half the skid
	/// intensity, so 0.6 gives 1.3 at the default base. When skidding ends, only looping is
	/// switched off, so the current pass finishes instead of cutting out.
	/// </summary>
	void adjustSkidValue()
	{
		if (m_visuals.isSkidding == true)
		{
			m_skidSource.loop = true;
			if (!m_skidSource.isPlaying)
			{
				m_skidSource.Play();
			}
			m_skidSource.pitch = baseSkidPitch + m_visuals.skidIntensity / 2;
		}
		else
		{
			m_skidSource.loop = false;
		}
	}

	#endregion
}
