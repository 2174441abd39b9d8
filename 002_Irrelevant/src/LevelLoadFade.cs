/*
 * Runs fade coroutines on the GUITexture overlay of its own GameObject, which FadingLevel creates.
 * FadeLevel raises alpha from 0 to 1, loads a scene, lowers alpha back to 0 and destroys the
 * object. FadeWhiteEffect works the same way without loading, running only the phases FadeType
 * selects, and sets the flags the Get methods return. Both coroutines call DontDestroyOnLoad
 * first, so the overlay survives a scene change mid-fade.
 */
using UnityEngine;
using System.Collections;

public class LevelLoadFade : MonoBehaviour 
{

    private bool _isFade;
    private bool _isFadeUp = false;
    private bool _isFadeDown = false;
    float fadeDuration = 1f;
    float initialDelay = 5f;
    float timeLeft = 0.5f;
    public IEnumerator FadeLevel(int level, float fadeLength, bool destroyTexture)
    {
        DontDestroyOnLoad(gameObject);

        Color color = guiTexture.color;
        color.a = 0;
    
        float _time = 0;
        
        while (_time < fadeLength) 
        {
            _time += Time.deltaTime;
            // InverseLerp gives the elapsed fraction clamped to 0..1; with fadeLength 2, alpha is
            // 0.25 after 0.5 s.
            color.a = Mathf.InverseLerp(0, fadeLength,_time);
            guiTexture.color = color;
            yield return 0;
        }
        color.a = 1;
        guiTexture.color = color;

        Application.LoadLevel(level);
        _time = 0;

        while (_time < fadeLength) 
        {
           _time += Time.deltaTime;
           // The swapped arguments run the fraction backwards: with fadeLength 2, alpha is 0.75
           // after 0.5 s.
           color.a = Mathf.InverseLerp(fadeLength,0,_time);
           guiTexture.color = color;
           yield return 0;
        
        }
        color.a = 0;
        guiTexture.color = color;
        yield return 0;
        
        Destroy(gameObject);

        if(destroyTexture)
           Destroy(guiTexture);

    }

    public IEnumerator FadeWhiteEffect(float fadeLength, bool destroyTexture, int FadeType)
    {
        DontDestroyOnLoad(gameObject);
        
        //an unknown type falls back to fading in and out
        if (FadeType > 3 || FadeType < 0)
            FadeType = 2;

        Color color = guiTexture.color;

        // Type 3 sets alpha to 1 and skips both loops, so the overlay ends opaque and neither the
        // up nor the down flag is set.
        if (FadeType == 3) 
        {
            color.a = 1;
            guiTexture.color = color;
        }
        
        /////START FADE IN
        if (FadeType == 0 || FadeType == 2)
        {
            float _time = 0;
            color.a = 0;
            while (_time < fadeLength)
            {
                _time += Time.deltaTime;
                color.a = Mathf.InverseLerp(0, fadeLength, _time);
                guiTexture.color = color;
                yield return 0;

            }
            color.a = 1;
            _isFadeUp = true;
            guiTexture.color = color;
        }

        /////START FADE OUT
        float _timeNext = 0;
        // Re-reads the colour and forces alpha to 1, so the fade out always starts from opaque,
        // even for type 1, which skipped the fade in.
        color = guiTexture.color;
        color.a = 1;
        
        if (FadeType == 1 || FadeType == 2) 
        {

            while (_timeNext < fadeLength)
            {
                _timeNext += Time.deltaTime;
                color.a = Mathf.InverseLerp(fadeLength, 0, _timeNext);
                guiTexture.color = color;
                yield return 0;

            }

            color.a = 0;

            _isFadeDown = true;

        }

        guiTexture.color = color;

        // _isFade is set for every type once the selected phases end, just before the object is
        // destroyed.
        _isFade = true;
        Debug.Log(" Fading Completes :" + _isFade);
       
        Destroy(gameObject);

        if (destroyTexture)
            Destroy(guiTexture);

    }


    void IncreaseAlpha(Color color, float fadeLength)
    {
    }

    void DecreaseAlpha(Color color, float fadeLength)
    {
    }



    /// <summary>
    /// Each call moves alpha one step, resetting timeLeft to fadeDuration once the bound is
    /// reached. When direction is true, it rises toward 0.5 as 0.5 - timeLeft/fadeDuration/2;
    /// otherwise it falls toward 0 as timeLeft/fadeDuration/2. With fadeDuration 1 and timeLeft
    /// 0.5, a 0.1 s frame gives 0.5 - 0.2 = 0.3 going up. Every call then loads the given level.
    /// </summary>
    public void fade(int level,float fadeLengths,bool direction)
    {
        fadeDuration = fadeLengths;
        if (direction == true)
        {
            if (guiTexture.color.a < 0.5)
            {
                timeLeft -= Time.deltaTime;
                float timer = timeLeft / fadeDuration;
                Color tempColor = guiTexture.color;
                tempColor.a = 0.5f - (timer / 2);
                guiTexture.color = tempColor;
            }
            else
            {
                timeLeft = fadeDuration;

            }

        }
        else
        {
            if (guiTexture.color.a > 0.0f)
            {
                timeLeft -= Time.deltaTime;
                float timer = timeLeft / fadeDuration;
                Color tempColor = guiTexture.color;
                tempColor.a = (timer / 2);
                guiTexture.color = tempColor;
            }
            else
            {
                timeLeft = fadeDuration;
            }
        }

        Application.LoadLevel(level);
    }

    public bool GetFadeResult()
    {
        return _isFade;
    }

    public bool GetFadeUpResult()
    {
        return _isFadeUp;
    }

    public bool GetFadeDownResult()
    {
        return _isFadeDown;
    }

}
