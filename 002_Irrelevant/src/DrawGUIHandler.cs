using UnityEngine;

/// <summary>
/// A drawing routine GUIManager calls from its OnGUI with the current event.
/// </summary>
public delegate void DrawGUIHandler(Event evt);
