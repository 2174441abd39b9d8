/*
 * Holds the tag strings that MenuController passes to TouchController.GetTouch; a button is
 * recognised only when its collider's tag equals one of these values exactly. The fields are
 * static and can be reassigned.
 */
using UnityEngine;

public class MenuTagHolder {

	public static string m_moreGame  = "moregame";
	
	public static string m_Option = "option";	
	
	public static string m_SurvivalMode = "survivalmode";	
	
	public static string m_StoryMode = "storymode";	

	public static string m_Control = "control";
	
	public static string m_Credit = "credit";
	
	public static string m_Sound = "sound";

	public static string m_OptionBack = "optionback";
	
	public static string m_ControlBack = "controlback";
	
	public static string m_StoryBack = "storyback";
	
	public static string m_SoundBack = "soundback";
	
	public static string m_SoundBg = "soundbg";
	
	public static string m_SoundSfx = "soundsfx";
	
}
