/*
 * Freezes the player's rigidbody on every axis while active and releases it on deinitialise; its
 * input, movement and animation hooks do nothing.
 */
using UnityEngine;

public class CarCutsceneProvider : PlayerCutsceneProvider
{
	public override void Initialize(PlayerController a_player, CameraController a_camera) {
		base.Initialize(a_player, a_camera);
		
		// Enable Constraints.
		rigidbody.constraints = RigidbodyConstraints.FreezeAll;
	}
	
	public override void DeInitialize() {
		base.DeInitialize();

		// Disable Constraints.
		rigidbody.constraints = RigidbodyConstraints.None;
	}
	
	public override void OnInputUpdate() {
	}
	
	public override void OnMovementUpdate() {
	}
	
	public override void OnAnimationUpdate() {
	}
}
