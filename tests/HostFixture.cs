using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts with an empty scene and a fresh folder for saved data.</summary>
public abstract class HostTest : IDisposable
{
    protected readonly string DataPath;

    protected HostTest()
    {
        DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
        Host.EchoLog = false;
        Host.Reset();
    }

    /// <summary>A new object named a_name under a_parent (at the root when a_parent is null).</summary>
    protected static GameObject Child(GameObject a_parent, string a_name)
    {
        GameObject go = new GameObject(a_name);
        if (a_parent != null) go.transform.parent = a_parent.transform;
        return go;
    }

    /// <summary>A blank clip added to the animation under a_name (missing art is a blank placeholder).</summary>
    protected static AnimationClip Clip(Animation a_anim, string a_name)
    {
        AnimationClip clip = new AnimationClip();
        clip.name = a_name;
        a_anim.AddClip(clip, a_name);
        return clip;
    }

    /// <summary>The first scene's GameManager object with its FadeManager, SaveManager and GUIManager
    /// children and an ad adapter, ads off. Call it inside Host.Scene and set what the test needs.</summary>
    protected static GameManager NewGameManager(float a_levelStartDelay)
    {
        GameObject go = new GameObject("GameManager");
        GameManager gm = go.AddComponent<GameManager>();
        gm.m_isEnableAd = false;
        gm.m_levelStartDelay = a_levelStartDelay;
        gm.m_adAdapter = Child(go, "AdAdapter");
        foreach (Type manager in new[] { typeof(FadeManager), typeof(SaveManager), typeof(GUIManager) })
            Child(go, manager.Name).AddComponent(manager);
        go.GetComponentInChildren<GUIManager>().m_checkpointText = new Texture2D(128, 64) { name = "checkpoint" };
        return gm;
    }

    public void Dispose()
    {
        Host.Reset();
        try { Directory.Delete(DataPath, true); } catch (IOException) { }
    }
}
