using UnityEngine;

/// <summary>
/// Turns a touch drag on a horizontal handle into the sound-effect volume. Enable places the handle
/// from HypeSoundManager.SFX_VOLUME, a Began touch whose ray hits a collider tagged soundsfx
/// selects it, and Moved touches slide it. SFX_VOLUME and the preview source change on every move.
/// The sound manager is refreshed and the preview played only when the touch ends or is canceled.
/// </summary>
public class DragObjectSfx : MonoBehaviour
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
    public AudioSource m_sfxTextSound;
    private HypeSoundManager soundManager = null;
    
    public void Enable(bool a_state)
    {
        m_isActive = a_state;
        if(m_isActive)
        {
            Vector3 pos = m_Object.localPosition;
            // Lerp with t = SFX_VOLUME puts 0 at localMoveBound.x and 1 at localMoveBound.y; for
            // example, bounds (-3, 3) and volume 0.5 give local x 0.
            pos.x = Mathf.Lerp(localMoveBound.x, localMoveBound.y, HypeSoundManager.SFX_VOLUME);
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

        Vector2 fingerPos = Vector2.zero;
        Touch touch = Input.GetTouch(0);
        fingerPos = touch.position;
        {
            if (!isSelected)
            {

                if (touch.phase == TouchPhase.Began)
                {
                    Ray ray = uiCamera.ScreenPointToRay(new Vector3(fingerPos.x, fingerPos.y, 0));
                    if (Physics.Raycast(ray, out hit, 100, hitLayer))
                    {
                        if (hit.collider.tag == "soundsfx")
                        {

                            isSelected = true;
                            screenPos = uiCamera.WorldToScreenPoint(m_Object.position);
                            // Keeps the finger-to-handle gap, so the drag moves the handle by the
                            // finger's change rather than snapping it under the finger.
                            m_Offset = m_Object.position - uiCamera.ScreenToWorldPoint(new Vector3(fingerPos.x, m_Object.position.y, screenPos.z));

                        }


                    }

                }
            }
            else
            {

                if (touch.phase == TouchPhase.Moved)
                {
                    currentScreenPos = new Vector3(fingerPos.x, m_Object.position.y, screenPos.z);

                    currentPos = uiCamera.ScreenToWorldPoint(currentScreenPos) + m_Offset;
                    currentPos.x = Mathf.Clamp(currentPos.x, moveBound.y, moveBound.x);

                    m_Object.position = currentPos;



                    currentValue = m_Object.position.x;
                    // Maps the clamped x back to 0..1, with moveBound.x as 0 and moveBound.y as 1;
                    // with bounds (3, -3), x = 0 gives 0.5.
                    SliderValue = (currentValue - moveBound.x) / (moveBound.y - moveBound.x);

                    HypeSoundManager.SFX_VOLUME = SliderValue;
                    
                    if (m_sfxTextSound != null)
                    {
                        m_sfxTextSound.volume = SliderValue;
                    }
                }
                else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    // On release, the manager picks up the final SFX_VOLUME and the preview plays
                    // once at that level.
                    if (soundManager != null)
                    {
                        soundManager.UpdateVolume();
                    }
                    
                    if (m_sfxTextSound != null)
                    {
                        m_sfxTextSound.volume = HypeSoundManager.SFX_VOLUME;
                        m_sfxTextSound.Play();
                    }
                    
                    isSelected = false;
                }
            }
        }
    }
}
