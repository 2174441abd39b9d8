/*
 * Draws a blinking indicator near screen centre while the BeamWalkProvider reports init. Update
 * copies the pendulum angle and flips count every half second. Start subscribes DrawGUI to the GUI
 * manager's DrawGUI event. DrawGUI then draws damagePointer when count is 0 and balanceMeter when
 * it is 1, both in the one rect fixed at Start.
 */
using UnityEngine;

public class BeamWalkMeter : MonoBehaviour {

    public Texture2D damagePointer;
    public Texture2D balanceMeter;

    private Rect textureRect;
    private Vector2 pivotPoint;
    /// <summary>
    /// Read in Start, so a later change of resolution is not picked up.
    /// </summary>
    float screenWidthHalf;
    float screenHeightHalf;
    
    public BeamWalkProvider beamWalkPlayer;    
    
    private float m_angle;    
    
    private int count = 0;
    private float changeTime;
	
	void Start () {

        screenWidthHalf = Screen.width / 2f;
        screenHeightHalf = Screen.height / 2f;

        float UI_SCALE = GameManager.guiManager.UI_SCALE;

        pivotPoint = new Vector2(screenWidthHalf, screenHeightHalf);
        
        // The rect is offset from centre by a sixth of the pointer's width and a third of its
        // height, divided as integers before scaling; e.g. an 800x600 screen, a 125x90 pointer and
        // UI_SCALE 1 give x 420, y 330, size 125x90.
        textureRect = new Rect(screenWidthHalf + (damagePointer.width / 6) / UI_SCALE, screenHeightHalf + (damagePointer.height / 3) / UI_SCALE, damagePointer.width / UI_SCALE, damagePointer.height / UI_SCALE);
        
        // The handler is removed again in OnDestroy.
        GameManager.guiManager.DrawGUI += DrawGUI;
	
	}

    void OnDestroy()
    {
        GameManager.guiManager.DrawGUI -= DrawGUI;
    }

    void Update()
    {
        if (beamWalkPlayer.init)
        {

            m_angle = beamWalkPlayer.anglePendulum;

            if (Time.time > changeTime)
            {
                changeTime = Time.time + 0.5f;

                if (count == 0)
                {
                    count = 1;
                }
                else
                {
                    count = 0;
                }
            }
        }

    }

    void DrawGUI(Event evt)
    {
        if (beamWalkPlayer.init)
        {
            if (count == 0)
            {
                GUI.DrawTexture(textureRect, damagePointer);
            }

            if (count == 1)
            {
                GUI.DrawTexture(textureRect, balanceMeter);
            }
        }
        
        
    }    
}
