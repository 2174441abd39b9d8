/*
 * Turns a touch drag on a horizontal handle into the background music volume. Enable places the
 * handle from HypeSoundManager.BG_VOLUME and fetches the sound manager. Update then follows the
 * first touch: a Began touch whose ray hits a collider tagged soundbg selects the handle, Moved
 * touches slide it and write the volume, and Ended or Canceled releases it. Enable positions the
 * handle in local space with localMoveBound, while dragging uses world x with moveBound, so both
 * pairs must describe the same track.
 */
using UnityEngine;

public class DragObjectBg : MonoBehaviour
{
    private bool m_isActive;
    private Rect ObjectBounds;
    private Vector2 ObjectCenter;
    private Vector3 screenPos;
    private Vector3 currentPos, currentScreenPos;
    public Transform m_Object;

    float minValue, maxValue, currentValue, SliderValue;
    RaycastHit hit;
    public LayerMask hitLayer;

    Vector3 m_Offset;

    public Vector2 moveBound;
    public Vector2 localMoveBound;

    bool isSelected = false;
    public Camera uiCamera;
    public AudioSource m_bgSound;
    private HypeSoundManager soundManager = null;
   
    public void Enable(bool a_state)
    {
        m_isActive = a_state;
        if(m_isActive)
        {
            Vector3 pos = m_Object.localPosition;
            pos.x = Mathf.Lerp(localMoveBound.x, localMoveBound.y, HypeSoundManager.BG_VOLUME);
            m_Object.localPosition = pos;
            soundManager = GameManager.levelManager.soundManager;
        }
    }
    
    void Update()
    {
        if(!m_isActive || Input.touchCount == 0)
        {
            return;
        }
        Touch touch = Input.GetTouch(0);
        {
            if (!isSelected)
            {

                if (touch.phase == TouchPhase.Began)
                {
                    Ray ray = uiCamera.ScreenPointToRay(touch.position);
                    if (Physics.Raycast(ray, out hit, 100, hitLayer))
                    {
                        if (hit.collider.tag == "soundbg")
                        {

                            isSelected = true;

                            screenPos = uiCamera.WorldToScreenPoint(m_Object.position);
                            // Stores the gap between the handle and the finger's world point, so
                            // the handle keeps that gap instead of jumping under the finger.
                            m_Offset = m_Object.position - uiCamera.ScreenToWorldPoint(new Vector3(touch.position.x, m_Object.position.y, screenPos.z));

                        }


                    }

                }
            }
            else
            {
                
                if (touch.phase == TouchPhase.Moved)
                {
                    currentScreenPos = new Vector3(touch.position.x, m_Object.position.y, screenPos.z);
                    currentPos = uiCamera.ScreenToWorldPoint(currentScreenPos) + m_Offset;
                    // Clamp takes moveBound.y as the minimum and moveBound.x as the maximum. With
                    // moveBound (2, -2), x = 2 gives volume 0, x = 0 gives 0.5 and x = -2 gives 1.
                    currentPos.x = Mathf.Clamp(currentPos.x, moveBound.y, moveBound.x);
                    m_Object.position = currentPos;
                    
                    currentValue = m_Object.position.x;
                    SliderValue = (currentValue - moveBound.x) / (moveBound.y - moveBound.x);

                    HypeSoundManager.BG_VOLUME = SliderValue;
                    
                    // An assigned AudioSource takes the volume directly; only without one is the
                    // sound manager asked to refresh.
                    if (m_bgSound != null)
                    {
                        m_bgSound.volume = SliderValue;
                    }
                    else if(soundManager != null)
                    {
                        soundManager.UpdateVolume();
                    }

                    
                    
                }
                else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    isSelected = false;
                }
            }
        }
    }
}
