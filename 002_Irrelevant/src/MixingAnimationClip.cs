/*
 * Pairs one clip with a set of transforms and registers each of them as a mixing transform on that
 * clip's state in the given Animation. This limits the clip to those transforms and their
 * children.
 */
using UnityEngine;

[System.Serializable]
public class MixingAnimationClip {

	public AnimationClip m_animClip;
	public Transform[] m_mixingTransforms;

	public void setupMixingAnimations(Animation animation){
	
		if(m_mixingTransforms.Length < 1){
			Debug.Log("No transforms to mix for Animtion : " + m_animClip.name);
			return ;
		}
		
		if(m_animClip == null){
			Debug.Log("Animation clip not set for MixingAnimationClip");
			return ;
		}
	
		foreach(Transform transform in m_mixingTransforms){
			animation[m_animClip.name].AddMixingTransform(transform);
		}
	}
}
