/*
 * Configures a weapon's aim-idle, shoot and reload clips on an Animation once. Each clip gets a
 * layer from ANIMATION_PRIORITY and blend mode, plus a wrap mode: aim-idle loops, while shoot and
 * reload play once. Each then gets its mixing transforms. Shoot and reload borrow the aim-idle
 * transforms when they have none of their own.
 */
using UnityEngine;

[System.Serializable]
public class WeaponAnimationSet {

	public MixingAnimationClip m_aimIdle;
	public MixingAnimationClip m_reload;
	public MixingAnimationClip m_shoot;
	
	[HideInInspector]
	public bool m_animationSetup;
	
	public bool setupAnimations(Animation animation){
	
		// Later calls return false, so layers and mixing transforms are added only once per set.
		if(m_animationSetup){
			return false;
		}

		// Assigns the same array reference, not a copy, so both clips then share one transform
		// list.
		if(m_reload.m_mixingTransforms.Length == 0){
			m_reload.m_mixingTransforms = m_aimIdle.m_mixingTransforms;
		}
		
		if(m_shoot.m_mixingTransforms.Length == 0){
			m_shoot.m_mixingTransforms = m_aimIdle.m_mixingTransforms;
		}

		animation[m_aimIdle.m_animClip.name].layer = (int)ANIMATION_PRIORITY.AIM_IDLE;
		animation[m_aimIdle.m_animClip.name].blendMode = AnimationBlendMode.Blend;
		animation[m_aimIdle.m_animClip.name].wrapMode = WrapMode.Loop;
		m_aimIdle.setupMixingAnimations(animation);
		
		animation[m_shoot.m_animClip.name].layer = (int)ANIMATION_PRIORITY.SHOOT;
		animation[m_shoot.m_animClip.name].blendMode = AnimationBlendMode.Blend;
		animation[m_shoot.m_animClip.name].wrapMode = WrapMode.Once;
		m_shoot.setupMixingAnimations(animation);
		
		animation[m_reload.m_animClip.name].layer = (int)ANIMATION_PRIORITY.RELOAD;
		animation[m_reload.m_animClip.name].blendMode = AnimationBlendMode.Blend;
		animation[m_reload.m_animClip.name].wrapMode = WrapMode.Once;
		m_reload.setupMixingAnimations(animation);
		
		m_animationSetup = true;
		return true;
	}

}
