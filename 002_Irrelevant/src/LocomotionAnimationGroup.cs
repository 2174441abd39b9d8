using TELSALIA;
using UnityEngine;
/// <summary>
/// Groups nine looping clips whose weights are recomputed each frame from the character's velocity;
/// every clip must be assigned, because handleLocoAnims indexes each one by name.
/// </summary>
[System.Serializable]
public class LocomotionAnimationGroup {
	public AnimationClip run;
	public AnimationClip idle;
	public AnimationClip crouch;
	public AnimationClip crouchIdle;
	public AnimationClip jump;
	public AnimationClip slide;
	public AnimationClip walkF;
	public AnimationClip runF;
	public AnimationClip walkB;
	public AnimationClip runB;
	public AnimationClip strafeL;
	public AnimationClip strafeRunL;
	public AnimationClip strafeR;
	public AnimationClip strafeRunR;
	
	
	/// <summary>
	/// Master multiplier on every clip weight, so the whole group can be faded against other
	/// layers; 0.5 halves each weight.
	/// </summary>
	public float weight = 1.0f;
	
	/// <summary>
	/// Speed above which run clips replace walk clips, e.g. with 3 a speed of 4 fades toward run.
	/// </summary>
	public float walkRunBound; //walk->run transition speed
	
	
	private float frontWeight; // how much of the forward animation is applied
	private float backWeight; 
	private float rightWeight; 
	private float leftWeight;
	
	private float idleWeight; 
	
	
	/// <summary>
	/// walkWeight and runWeight scale every directional weight, so one direction can show as any
	/// mix of walk and run.
	/// </summary>
	private float walkWeight; // how much of walk vs. run animations are applied
	private float runWeight;
		
	
	private float forwardMovement; // how much to move forward
	private float sideMovement; // how much to move sideways
	
	private Animation animation;
	private Transform transform;
	
	public LocomotionAnimationGroup() {
	}
	// called once per update to update the animation weights.
	public void handleLocoAnims(Vector3 playerVelocity){
		// Weights must be updated before they are applied, otherwise the clips would lag one frame
		// behind the velocity.
		adjustLocoWeightsNonBlended(playerVelocity);
		
		// apply weights	
		animation[walkF.name].weight = frontWeight * walkWeight * weight;
		animation[walkB.name].weight = backWeight * walkWeight * weight;
		animation[runF.name].weight = frontWeight * runWeight * weight;
		animation[runB.name].weight = backWeight * runWeight * weight;
		animation[strafeL.name].weight = leftWeight * walkWeight * weight;
		animation[strafeR.name].weight = rightWeight * walkWeight * weight;
		animation[strafeRunL.name].weight = leftWeight * runWeight * weight;
		animation[strafeRunR.name].weight = rightWeight * runWeight * weight;
		// Idle is scaled only by the master weight, since it has no direction and no walk/run
		// split.
		animation[idle.name].weight = idleWeight * weight;
	}
	
	//
	// This handles the animator weights, so that they blend smoothly, while up to two blends are applied at once 
	//
	void adjustLocoWeightsNonBlended(Vector3 playerVelocity ) {
		// check for a strongly negative y velocity, we're falling
		if(playerVelocity.y < -4.5f){
			// A fall speed below -4.5 fades in idle and returns early, so the walk and run weights
			// keep their last values.
			idleWeight = AnimUtilities.CrossFadeUp(idleWeight, 0.1f);
			frontWeight = AnimUtilities.CrossFadeDown(frontWeight, 0.2f);
			backWeight = AnimUtilities.CrossFadeDown(backWeight, 0.2f);
			rightWeight = AnimUtilities.CrossFadeDown(rightWeight, 0.2f);
			leftWeight = AnimUtilities.CrossFadeDown(leftWeight, 0.2f);
			return;
		}
		
		// We do verious checks to determine which animation weights should be incremented and decremented
		// to transition to and from different combinations of walk, run and falling.
		float len = playerVelocity.magnitude;
		// 0 degrees is straight ahead and 180 straight back; the 60/120 thresholds below split
		// this range into forward, side and back.
		float landDeg = Vector3.Angle(transform.forward, playerVelocity);
		
		//
		// CENTER DIRECTION
		//
		// angle between players forward direction and velocity
	
		float sideDeg = Vector3.Angle(transform.right, playerVelocity);
		
		// Below 0.1 the velocity counts as standing still, which avoids flicker from tiny drift.
		if(len > 0.1f){
			// Right, now we need to evaluate things for walk/run
			if(len > walkRunBound){
				runWeight = AnimUtilities.CrossFadeUp(runWeight, 0.1f);
				walkWeight = AnimUtilities.CrossFadeDown(walkWeight, 0.2f);
			}else{
				runWeight = AnimUtilities.CrossFadeDown(runWeight, 0.1f);
				walkWeight = AnimUtilities.CrossFadeUp(walkWeight, 0.2f);
			}
			
			// Fades up at 0.2 and down at 0.1, so the new direction rises faster than the old one
			// falls.
			if(landDeg <= 60){
				// mostly forward
				frontWeight = AnimUtilities.CrossFadeUp(frontWeight, 0.2f);
				backWeight =  AnimUtilities.CrossFadeDown(backWeight, 0.1f);
				rightWeight =  AnimUtilities.CrossFadeDown(rightWeight, 0.1f);
				leftWeight =  AnimUtilities.CrossFadeDown(leftWeight, 0.1f);
			}else if(landDeg >= 120){
				// mostly backward
				frontWeight =  AnimUtilities.CrossFadeDown(frontWeight, 0.1f);
				backWeight = AnimUtilities.CrossFadeUp(backWeight, 0.2f);
				rightWeight =  AnimUtilities.CrossFadeDown(rightWeight, 0.1f);
				leftWeight =  AnimUtilities.CrossFadeDown(leftWeight, 0.1f);
			}else if(sideDeg <= 30){
				// mostly right
				frontWeight = AnimUtilities.CrossFadeDown(frontWeight, 0.1f);
				backWeight =  AnimUtilities.CrossFadeDown(backWeight, 0.1f);
				rightWeight =  AnimUtilities.CrossFadeUp(rightWeight, 0.2f);
				leftWeight =  AnimUtilities.CrossFadeDown(leftWeight, 0.1f);
			}else{
				// mostly left
				frontWeight =  AnimUtilities.CrossFadeDown(frontWeight, 0.1f);
				backWeight =  AnimUtilities.CrossFadeDown(backWeight, 0.1f);
				rightWeight =  AnimUtilities.CrossFadeDown(rightWeight, 0.1f);
				leftWeight = AnimUtilities.CrossFadeUp(leftWeight, 0.2f);
			}
		}else{
			frontWeight = AnimUtilities.CrossFadeDown(frontWeight, 0.2f);
			backWeight = AnimUtilities.CrossFadeDown(backWeight, 0.2f);
			rightWeight = AnimUtilities.CrossFadeDown(rightWeight, 0.2f);
			leftWeight = AnimUtilities.CrossFadeDown(leftWeight, 0.2f);
		}
		
		// decide whether the idle.. should be on or off
		idleWeight = Mathf.Clamp01(1.0f - (frontWeight + rightWeight + backWeight + leftWeight));
	}
	
	/// <summary>
	/// Variant that scales each direction by its angle, so diagonals blend two directions at once.
	/// </summary>
	void adjustLocoWeightsBlended(Vector3 playerVelocity ) {
		
		
		float len = playerVelocity.magnitude;
		// After normalising, the checks below compare the direction, not the speed; len keeps the
		// original magnitude.
		playerVelocity.Normalize();
		
		
		
		
		Debug.Log("Y Vel : "+playerVelocity.y);
		if(Mathf.Abs(playerVelocity.y) > 0.3f && Mathf.Abs(playerVelocity.x) < 0.1f && Mathf.Abs(playerVelocity.z) < 0.1f){
			idleWeight = AnimUtilities.CrossFadeUp(idleWeight, 0.1f);
			frontWeight = AnimUtilities.CrossFadeDown(frontWeight, 0.2f);
			backWeight = AnimUtilities.CrossFadeDown(backWeight, 0.2f);
			rightWeight = AnimUtilities.CrossFadeDown(rightWeight, 0.2f);
			leftWeight = AnimUtilities.CrossFadeDown(leftWeight, 0.2f);
		}else{
			float projLen;// length of projection of player velocity onto the forward and side planes.
			float projLenSide;
			
			float deg = Vector3.Angle(transform.forward, playerVelocity);
			float sideDeg = Vector3.Angle(transform.right, playerVelocity);
			projLen = len * Mathf.Cos(deg);
			projLenSide = len * Mathf.Cos (sideDeg);
		
			// no velocity, nobody moving? idle. 
			if(len > 0.1f){
				// Right, now we need to evaluate things for walk/run
				if(len > walkRunBound){
					runWeight = AnimUtilities.CrossFadeUp(runWeight, 0.1f);
					walkWeight = AnimUtilities.CrossFadeDown(walkWeight, 0.2f);
				}else{
					runWeight = AnimUtilities.CrossFadeDown(runWeight, 0.1f);
					walkWeight = AnimUtilities.CrossFadeUp(walkWeight, 0.2f);
				}
				
				
				// now, if our projection is forward, we use f/b, if it's mostly side we use l/r
				if(deg <= 90){
					// mostly forward
					frontWeight = AnimUtilities.CrossFadeUpClamp(frontWeight, 0.2f, 1-(deg/90));
					backWeight =  AnimUtilities.CrossFadeDown(backWeight, 0.1f);
					
					if(sideDeg <= 90){
						rightWeight = AnimUtilities.CrossFadeUpClamp(rightWeight, 0.2f, 1-(sideDeg/90));
						leftWeight =  AnimUtilities.CrossFadeDown(leftWeight, 0.1f);
					}else{
						rightWeight =  AnimUtilities.CrossFadeDown(rightWeight, 0.1f);
						// Mirrors sideDeg so that pointing straight left (180) gives a cap of 1.
						leftWeight =  AnimUtilities.CrossFadeUpClamp(leftWeight, 0.2f, 1-((180-sideDeg)/90));
					}
				}else{
					// mostly backward
					frontWeight =  AnimUtilities.CrossFadeDown(frontWeight, 0.1f);
					backWeight = AnimUtilities.CrossFadeUpClamp(backWeight, 0.2f, 1-((180-deg)/90));
					
					if(sideDeg <= 90){
						rightWeight = AnimUtilities.CrossFadeUpClamp(rightWeight, 0.2f, 1-(sideDeg/90));
						leftWeight =  AnimUtilities.CrossFadeDown(leftWeight, 0.1f);
					}else{
						rightWeight =  AnimUtilities.CrossFadeDown(rightWeight, 0.1f);
						leftWeight =  AnimUtilities.CrossFadeUpClamp(leftWeight, 0.2f, 1-((180-sideDeg)/90));
					}
				}
			}else{
				frontWeight = AnimUtilities.CrossFadeDown(frontWeight, 0.2f);
				backWeight = AnimUtilities.CrossFadeDown(backWeight, 0.2f);
				rightWeight = AnimUtilities.CrossFadeDown(rightWeight, 0.2f);
				leftWeight = AnimUtilities.CrossFadeDown(leftWeight, 0.2f);
			}
	
			
		
		// decide whether the idle.. should be on or off
		idleWeight = Mathf.Clamp01(1.0f - (frontWeight + rightWeight + backWeight + leftWeight));
		}
	}
	
	/// <summary>
	/// Must be called before handleLocoAnims, which needs the cached animation and transform.
	/// </summary>
	public void setupLocoAnims(GameObject player) {
		animation = player.animation;
		transform = player.transform;
		
		// first we setup all of the animation clips so that they will work with min/max
		setupAnim(idle);
		setupAnim(walkF);
		setupAnim(runF);
		setupAnim(walkB);
		setupAnim(runB);
		setupAnim(strafeL);
		setupAnim(strafeRunL);		
		setupAnim(strafeR);
		setupAnim(strafeRunR);
	}
	
	void setupAnim(AnimationClip clip) {
		if(clip != null)  {
			AnimationState state = animation[clip.name];
			state.wrapMode = WrapMode.Loop;
			// Layer 1 places these clips above layer 0 animations such as the Walk clip set in
			// PlayerAnimationController.
			state.layer = 1;
			state.enabled = true;
			state.time = 0.0f;
			
		}
	}
}
