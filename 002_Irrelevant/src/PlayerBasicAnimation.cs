/*
 * Loops baseAnim on layer 1 and lets the V and N keys start and stop topAnim, a loop on layer 3
 * limited to mixingTransform's subtree.
 */
using UnityEngine;

public class PlayerBasicAnimation : MonoBehaviour {

	public AnimationClip baseAnim;
	public AnimationClip topAnim;

	public Transform mixingTransform;

	// Use this for initialization
	void Start () {

		base.animation[baseAnim.name].layer = 1;
		base.animation[baseAnim.name].wrapMode = WrapMode.Loop;
		animation.Play(baseAnim.name);

		base.animation[topAnim.name].AddMixingTransform(mixingTransform);
		base.animation[topAnim.name].wrapMode = WrapMode.Loop;
		base.animation[topAnim.name].blendMode = AnimationBlendMode.Blend;
		base.animation[topAnim.name].layer = 3;
		base.animation[topAnim.name].time = 0.0f;
		base.animation[topAnim.name].speed = 1.0f;

	}
	
	// Update is called once per frame
	void Update () {

						if(Input.GetKey(KeyCode.V)){
							animation.Play(topAnim.name);
						}
						// The stop check runs after the play check, so holding both keys leaves
						// topAnim stopped.
						if (Input.GetKey (KeyCode.N)) {
								animation.Stop(topAnim.name);
						}

	}
}
