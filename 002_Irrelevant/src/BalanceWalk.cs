/*
 * Player provider that plays the turret shooting animation while the fire input reads true. While
 * any end-walk object is active, it also inches the player forward and rocks it around its Z axis.
 */
using UnityEngine;

public class BalanceWalk : PlayerProvider
{

		public float smooth = 2.0f;
		float yVelocity;
		public float speed = 0.1f;
		int index;
		PlayerState _state;
		public GameObject[] mChildrenWalkStart;
		public GameObject[] mChildrenWalkEnd;
		public bool isFiring;

		public override void Initialize (PlayerController a_player, CameraController a_camera)
		{
				base.Initialize (a_player, a_camera);
				_state = TPSController._state;
		}

		public override void DeInitialize ()
		{
				base.DeInitialize ();
		}

		public override void OnInputUpdate ()
		{
				_state.fire = InputTps.fireOrNotFireNew;

		if (_state.fire) {
			animation.Play("Don_Turret_shooting");
				}

		}

		public override void OnMovementUpdate ()
		{
			
		for (int i = 0; i < mChildrenWalkEnd.Length; i++) {
							if (mChildrenWalkEnd [i] != null && mChildrenWalkEnd [i].active) {
							// The step is applied once per active end object, so two active
							// entries move the player 0.02 units per update.
							transform.position += Vector3.forward * 0.01f;
							Debug.Log("Inside Balance walk Trigger Pos : "+ transform.position);
							// The roll angle swings with cos of the time, up to 0.1 degrees per
							// step.
							transform.Rotate(0,0,Mathf.Cos(Time.time)*0.1f);
				
							}
						}	

		}

		public override void OnAnimationUpdate ()
		{
	
		}

		void Update ()
		{
		}
}
