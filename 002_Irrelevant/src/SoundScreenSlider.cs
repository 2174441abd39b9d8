/*
 * Volume settings panel. OnGUI draws two sliders that write the static HypeSoundManager.SFX_VOLUME
 * and BG_VOLUME. Update gives audible feedback: the test effect source plays at the new level in
 * frames where the value changes or while the mouse is held, and the sound manager's background
 * source follows BG_VOLUME live. OnDisable has the sound manager apply the final values.
 */
using UnityEngine;

public class SoundScreenSlider : MonoBehaviour
{
    public GUISkin thisOrangeGUISkin;
    private Rect rctWindow1;
    private float prevSfxValue;
    private float prevBgValue;
    public Texture2D SfxTexture;
    public Texture2D FxTexture;
    public AudioSource sfxTest;
    public AudioSource bgTest;
    private HypeSoundManager soundManager;

    //UI Scaling
    float uiScale;
    Vector2 uiScaleVec;
    Vector2 uiScalePivot;
	// Use this for initialization
	void OnEnable () 
    {
        soundManager = GameManager.levelManager.soundManager;
        // Both test sources ignore the listener volume, so the preview depends only on the slider
        // values.
        sfxTest.ignoreListenerVolume = true;
        bgTest.ignoreListenerVolume = true;
        // Playback starts silent, so Update only has to raise the volume.
        sfxTest.Play();
        sfxTest.volume=0;
        // Capturing the current value keeps the first Update from treating it as a change.
        prevSfxValue = HypeSoundManager.SFX_VOLUME;
        bgTest.Play();
        bgTest.volume=0;
	}

    void Start()
    {
        uiScale = GameManager.guiManager.UI_SCALE;
        // Inverse scale around the screen centre; for example, UI_SCALE 2 gives 0.5.
        uiScaleVec = new Vector2(1/uiScale,1/uiScale);
        uiScalePivot = new Vector2(Screen.width/2, Screen.height/2);
    }

    void OnDisable()
    {
        if (soundManager != null)
        soundManager.UpdateVolume();
    }
	// Update is called once per frame
	void Update () 
    {
        // A changed value plays the effect at that volume. An unchanged value mutes it once the
        // mouse is released; while the button is held, the last volume stays.
        if (prevSfxValue != HypeSoundManager.SFX_VOLUME)
        {
            sfxTest.volume = HypeSoundManager.SFX_VOLUME;
            prevSfxValue = HypeSoundManager.SFX_VOLUME;
        }
        else if (!Input.GetMouseButton(0))
        {
            sfxTest.volume = 0.0f;
        }
        if (soundManager.m_bgSource != null)
        soundManager.m_bgSource.volume = HypeSoundManager.BG_VOLUME;
        if (prevBgValue != HypeSoundManager.BG_VOLUME)
        {
            prevBgValue = HypeSoundManager.BG_VOLUME;
        }
        
	}

    void OnGUI()
    { 
        GUIUtility.ScaleAroundPivot(uiScaleVec, uiScalePivot);
        // Example: on a 1280-wide screen the area spans x 240 to 960 and y 180 to 420, before the
        // pivot scaling.
        GUILayout.BeginArea(new Rect(Screen.width / 2 - 400, 180, 720, 240), GUI.skin.window);
        // The skin is set after BeginArea, so the area uses the previous window style and the
        // controls after it use the orange skin.
        GUI.skin = thisOrangeGUISkin;
        GUILayout.BeginVertical();
        GUILayout.BeginHorizontal();
        GUI.Label(new Rect(50, 35, SfxTexture.width, SfxTexture.height), SfxTexture);
        // The slider ranges from 0 to SFX_VOLUME_MAX and is 256 wide.
        HypeSoundManager.SFX_VOLUME  = GUILayout.HorizontalSlider((HypeSoundManager.SFX_VOLUME), 0.0f, HypeSoundManager.SFX_VOLUME_MAX, GUILayout.Width(256.0f));
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        GUI.Label(new Rect(50, 115, FxTexture.width, FxTexture.height), FxTexture);
        HypeSoundManager.BG_VOLUME = GUILayout.HorizontalSlider((HypeSoundManager.BG_VOLUME), 0.0f, HypeSoundManager.BG_VOLUME_MAX, GUILayout.Width(256.0f));
        Debug.Log(" BG Value " + HypeSoundManager.BG_VOLUME);
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
        GUILayout.EndArea();

    }
}
