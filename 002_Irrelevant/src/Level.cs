using System;
using UnityEngine;

[Serializable]
public class Level
{
    // This is the type of level - the settings will apply appropriately
    public LevelType levelType;

    // Name of the scene as in Build Settings window.
    public string levelName;
    // Level id - the buildIndex of the scene as in Build Settings window.
    public int levelId;

    // The asset bundle loaded for this level.
    [HideInInspector]
    public AssetBundle assetBundle;
    // Name of the scene as in Asset Bundle.
    public string sceneAssetBundleName;
    // Name of the Common Resources as in the asset Bundle window
    public string CPAssetBundleName;
    // Name of the BG resources as in the asset Bundle window
    public string BGAssetBundleName;

    // Specifies weather asset bundle is used for this level
    public bool requiresLoading;

    // Specifies weather the level is to be added additively to the current level. Current level is not destroyed.
    public bool isAdditive;

    // The level manager attached to this level.
    [HideInInspector]
    public LevelManager levelManager;

    // Specifies weather the current level is loaded or unloaded.
    [HideInInspector]
    public bool isActive;
}
