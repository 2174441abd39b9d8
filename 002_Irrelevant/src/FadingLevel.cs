/*
 * Starts screen fades by building a throwaway GameObject with a GUITexture and a LevelLoadFade,
 * then running that component's coroutine on it. The two FadeLoadLevel overloads cover the screen,
 * load a scene and uncover it again. One takes a ready texture; the other bakes a colour into a
 * new 1x1 texture. FaderInGame fades without loading. fadeLevel keeps only the newest
 * LevelLoadFade, so the Get methods report the latest fade and need a fade method to have been
 * called first.
 */
using UnityEngine;

public class FadingLevel : MonoBehaviour{

    public bool _isFader;
    LevelLoadFade fadeLevel = null;

    public void FadeLoadLevel(int level, Texture2D fadeTexture, float fadeLength)
    {

        GameObject levelFader = new GameObject();
        levelFader.AddComponent(typeof(GUITexture));
        levelFader.AddComponent(typeof(LevelLoadFade));
        fadeLevel = (LevelLoadFade)levelFader.GetComponent("LevelLoadFade");
        levelFader.transform.localScale = new Vector3(100, 100, 1);
        levelFader.transform.position = new Vector3(100, 10, 50);
        levelFader.guiTexture.texture = fadeTexture;
        // The coroutine runs on the new object, which LevelLoadFade keeps across the scene load.
        // Passing false skips the separate Destroy of the GUITexture component at the end.
        levelFader.StartCoroutine(fadeLevel.FadeLevel(level, fadeLength, false));
       

    }

    public void FadeLoadLevel(int level, Color color, float fadeLength) 
    {
        Texture2D fadeTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);          //Create a new texture 1x1
        fadeTexture.SetPixel(1, 1, color);                                                 //Make the texture the same colour as color
        fadeTexture.Apply();
        GameObject levelFader = new GameObject();
        levelFader.AddComponent(typeof(GUITexture));
        levelFader.AddComponent(typeof(LevelLoadFade));
        fadeLevel = (LevelLoadFade)levelFader.GetComponent("LevelLoadFade");
        levelFader.transform.localScale = new Vector3(100, 100, 0);
        levelFader.transform.position = new Vector3(100, 10, 50);
        levelFader.guiTexture.texture = fadeTexture;
        // Passes true because the texture was built here, so LevelLoadFade also destroys the
        // GUITexture component when it finishes.
        levelFader.StartCoroutine(fadeLevel.FadeLevel(level, fadeLength, true));
      
    }

    //0.For fadein only
    //1.for fadeout only
    //2.for fadein fadeout
    //3.for full white
    public void FaderInGame(Color color, float fadeLength, int fadeMode)
    {
        Texture2D fadeTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);          //Create a new texture 1x1
        fadeTexture.SetPixel(1, 1, color);                                                 //Make the texture the same colour as color
        fadeTexture.Apply();
        GameObject whiteEffect = new GameObject();
        whiteEffect.AddComponent(typeof(GUITexture));
        whiteEffect.AddComponent(typeof(LevelLoadFade));
        fadeLevel = (LevelLoadFade)whiteEffect.GetComponent("LevelLoadFade");
        whiteEffect.transform.localScale = new Vector3(100, 100, 0);
        whiteEffect.transform.position = new Vector3(100, 10, 50);
        whiteEffect.guiTexture.texture = fadeTexture;
        whiteEffect.StartCoroutine(fadeLevel.FadeWhiteEffect(fadeLength, true, fadeMode));
        // Each call multiplies the main camera's far clip plane by 5, so a plane at 1000 becomes
        // 5000, and 25000 after a second call.
        Camera.main.farClipPlane = Camera.main.farClipPlane * 5;
    }

    public bool GetFadeResult()
    {
        return fadeLevel.GetFadeResult();
    }

    public bool GetFadeUpResult()
    {
        return fadeLevel.GetFadeUpResult();
    }

    public bool GetFadeDownResult()
    {
        return fadeLevel.GetFadeDownResult();
    }

}
