/*
 * Drives a scripted character through an aim idle, a breathing idle and a run toward target. On
 * arrival it either hides itself or keeps turning to face the player. Update plays the clip for
 * whichever state flag is set and moves the character. The waitNextAction coroutine advances the
 * flags after aimIdleWait and then idleWait seconds. RotateTo turns smoothly toward a point,
 * measured from myTargetPointPosition.
 */
using UnityEngine;
using System.Collections;

public class Ai_RunControl : MonoBehaviour 
{
	public AnimationClip idleAnim;
	public AnimationClip idleBreath;
	public AnimationClip Run;
	
	public float rotationSpeed;
	
	public float Speed;
	public Transform target;
	
	
	public Transform myTargetPointPosition;
	public Transform playerPosition;
	
	private bool IdleAim;
	private bool Idle_Breath;
	
	private bool Run_Normal;
	
	
	private Vector2 src;
	private Vector2 dest;
	
	public bool deactivateSelf;
	private bool lookAtPlayer;
	
	public float aimIdleWait = 4;
	public float idleWait = 2;
	
	// Use this for initialization
	void Start () 
	{
		// All three clips share layer 1 and loop, so each CrossFade below replaces the previous
		// clip rather than blending with another layer.
		animation[idleAnim.name].layer = 1;
		animation[idleAnim.name].wrapMode = WrapMode.Loop;
		
		animation[idleBreath.name].layer = 1;
		animation[idleBreath.name].wrapMode = WrapMode.Loop;
		
		animation[Run.name].layer = 1;
		animation[Run.name].wrapMode = WrapMode.Loop;	
		
		IdleAim=true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(IdleAim)
		{
			animation.CrossFade(idleAnim.name, 0.1f);
			// A new coroutine starts on every frame this flag is set, and whichever finishes first
			// advances the state.
			StartCoroutine(waitNextAction());
		}
		if(Idle_Breath)
		{
			animation.CrossFade(idleBreath.name, 0.1f);
			RotateTo(target.position);
			StartCoroutine(waitNextAction());
		}
		if(Run_Normal)
		{
			animation.CrossFade(Run.name, 0.1f);
			RotateTo(target.position);
			transform.Translate(Vector3.forward * Speed * Time.deltaTime);
			
			// Only x and z are compared, so height never blocks arrival; closer than 2 units
			// counts as reached.
			src.x = transform.position.x;
			src.y = transform.position.z;
			 
			dest.x = target.position.x;
			dest.y = target.position.z;
 
			if (Vector2.Distance (src, dest) < 2.0f) // choose a threshold to your liking.
			{
				ActOnReachTarget();
			}
		}
		
		if(lookAtPlayer)
		{
			if(playerPosition == null)
			{
				lookAtPlayer=false;
				return;
			}
			// After arrival, target follows the player so the character keeps facing them; a null
			// player ends this tracking.
			target = playerPosition;
			RotateTo(target.position);
		}
	}
	
	void ActOnReachTarget()
	{
		if(deactivateSelf)
		{
			gameObject.SetActiveRecursively (false);
		}
		else
		{
			animation.CrossFade(idleBreath.name, 0.1f);
			Run_Normal=false;
			lookAtPlayer = true;
		}
	}
	
	IEnumerator waitNextAction(){
        yield return new WaitForSeconds(aimIdleWait);
		if(IdleAim)
		{
			IdleAim=false;
			Idle_Breath =true;
		}
		if(Idle_Breath)
		{
			yield return new WaitForSeconds(idleWait);
			Idle_Breath = false;
			Run_Normal = true;
		}
    }
	
	public void RotateTo(Vector3 targetPoint)
	{
		Quaternion lookatRot;
		Vector3 lookatDest;
		Vector3 targetPointPos = targetPoint;
		Vector3 myPos = myTargetPointPosition.position;

		// Flattening both heights limits the turn to yaw.
		targetPointPos.y = 0.0f; //start y at zero
		myPos.y = 0.0f; //start y at zero

		lookatDest = targetPointPos - myPos;
		if(lookatDest != Vector3.zero)
		{
			lookatRot = Quaternion.LookRotation(lookatDest);
			// rotationSpeed is a Slerp fraction per call, not an angle: 0.1 closes a tenth of the
			// remaining turn each frame.
			transform.rotation = Quaternion.Slerp(transform.rotation, lookatRot, rotationSpeed);
		}
	}
}
