/*
 * Draws a full-screen blood texture whose opacity follows m_healthController's health. Update
 * works out the alpha through fade, and OnGUI paints the texture over the screen rectangle
 * captured in Awake. At or above _startBeatAtPlayerHealth the alpha is 1 minus health/100, so
 * health 60 gives 0.4. Below it the alpha is held at _startBeatAlpha plus a pulse offset. waitVal,
 * _currentBeat, flag and timeLeft are static, so every instance shares them.
 */
using UnityEngine;

public class BloodSplatter : MonoBehaviour {
    static float timeLeft;
    static float waitVal;
    float _beat;
    static float _currentBeat;

    public HealthController m_healthController;
    public Texture2D m_bloodSplatterImage;
    public float fadeDuration = 5f;
    public float initialDelay = 0.15f;
    public float _beatVal = 0.02f;
    public float _startBeatAlpha = 0.3f;
    public float _startBeatAtPlayerHealth = 25f;
    Rect pixel;
    float bloodAlpha;
    static bool flag = false;

    void Awake()
    {
        pixel = new Rect(0, 0, Screen.width, Screen.height);
        _currentBeat = 0f;
    }

    void Update()
    {
        if (m_healthController.health > _startBeatAtPlayerHealth)
        {
            timeLeft = Time.time;
        }
        fade(true);
    }

    void OnGUI()
    {

        Color tempColor = GUI.color;

        tempColor.a = bloodAlpha;
        GUI.color = tempColor;
        GUI.DrawTexture(pixel, m_bloodSplatterImage);

    }

    void fade(bool direction)
    {
        
        float up;
        float healthVal = m_healthController.health / 100;

        if(m_healthController.health < _startBeatAtPlayerHealth)
        {
                bloodAlpha = _startBeatAlpha;
                // waitVal counts up to initialDelay, and the BeatingAlpha offset is added only on
                // the frame it gets there, which also restarts the count. Because bloodAlpha is
                // reset to _startBeatAlpha every frame, the offset never accumulates.
                if (waitVal < initialDelay)
                {
                    waitVal += Time.deltaTime;
                }
                else
                {
                    float beatingVal = BeatingAlpha();
                    waitVal = 0f;
                    bloodAlpha = bloodAlpha + beatingVal;
                    timeLeft = timeLeft + Time.deltaTime;
                }

        }
        else
        {
            bloodAlpha = 1.0f - healthVal;
        }
    }

    /// <summary>
    /// Walks _currentBeat up to _beatVal returning +deltaTime, then, with flag set, back down to
    /// zero returning -deltaTime. It then returns 0 once and clears flag so the next rise can
    /// begin.
    /// </summary>
    float BeatingAlpha()
    {
        if (_currentBeat < _beatVal && !flag)
        {
            _currentBeat += Time.deltaTime;
            return Time.deltaTime;
        }
        else
        {
            flag = true;
            if (_currentBeat > 0 && flag)
            {
                _currentBeat -= Time.deltaTime;
                return Time.deltaTime * -1;
            }
            else
            {
                flag = false;
                int up = 10;
                return 0;
            }
        }
    }
}
