// Stand-in for the Unity engine (UnityEngine): the host API that feeds input, the screen and GUI
// sliders to the game.
//
// Input given here takes effect from the next frame (Host.Frame). Each call is one step on its key,
// button, axis, finger or mouse button 0; the steps of one of them play one per frame in call order
// (KeyDown then KeyUp: down one frame, up the next), steps of different ones share frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>Holds the key down from the next frame (GetKeyDown true in that frame only) until KeyUp.</summary>
        public static void KeyDown(KeyCode key) { Input.Schedule("key " + key, () => Input.SetKeyHeld(key, true)); }

        /// <summary>Releases the key in its next frame (GetKeyUp true in that frame only).</summary>
        public static void KeyUp(KeyCode key) { Input.Schedule("key " + key, () => Input.SetKeyHeld(key, false)); }

        /// <summary>A press of one frame: down in the next frame, up in the one after.</summary>
        public static void Key(KeyCode key)
        {
            Input.Schedule("key " + key, () => Input.SetKeyHeld(key, true), () => Input.SetKeyHeld(key, false));
        }

        /// <summary>A press of one frame of the key with Unity's name ("a", "space", "return", "escape", "left shift", "up"...).</summary>
        public static void Key(string name) { Key(Input.KeyFromName(name)); }

        /// <summary>Holds (true) or releases (false) the virtual button (Input.GetButton) from its next frame.</summary>
        public static void SetButton(string name, bool held) { Input.Schedule("button " + name, () => Input.SetButtonHeld(name, held)); }

        /// <summary>Sets the axis (Input.GetAxis) from its next frame until set again.</summary>
        public static void SetAxis(string name, float value) { Input.Schedule("axis " + name, () => Input.SetAxisValue(name, value)); }

        /// <summary>One frame of a finger: its phase and position (screen pixels, y up from the bottom) in
        /// its next frame. Afterwards, a finger that only began ends by itself in the following frame
        /// (a tap), one that moved or was Stationary stays down (Stationary) until given Ended or Canceled.</summary>
        public static void Touch(int fingerId, Vector2 position, TouchPhase phase)
        {
            Input.Schedule("finger " + fingerId, () => Input.FeedTouch(fingerId, position, phase));
        }

        /// <summary>A tap at (x, y) in screen pixels, y up from the bottom: in the next frame a touch Began
        /// there (a free finger id) and mouse button 0 goes down there; in the frame after, the touch
        /// Ended and the button goes up. Touch code, mouse code and GUI.Button all see it.</summary>
        public static void Tap(float x, float y)
        {
            Vector2 p = new Vector2(x, y);
            int finger = 0;
            while (Input.FingerInUse(finger)) finger++;
            Input.Schedule(new[] { "finger " + finger, "key " + KeyCode.Mouse0 },
                () => { Input.FeedTouch(finger, p, TouchPhase.Began); Input.SetMousePosition(p); Input.SetKeyHeld(KeyCode.Mouse0, true); },
                () => { Input.FeedTouch(finger, p, TouchPhase.Ended); Input.SetKeyHeld(KeyCode.Mouse0, false); });
        }

        /// <summary>Moves the mouse (screen pixels, y up) and sets mouse button 0, from its next frame.</summary>
        public static void SetMouse(Vector2 position, bool button0)
        {
            Input.Schedule("key " + KeyCode.Mouse0, () => { Input.SetMousePosition(position); Input.SetKeyHeld(KeyCode.Mouse0, button0); });
        }

        /// <summary>Sets Input.acceleration (in g) at once.</summary>
        public static void SetAcceleration(Vector3 acceleration) { Input.acceleration = acceleration; }

        /// <summary>Sets Screen.width and Screen.height at once (1024x768 by default and after Reset).</summary>
        public static void SetScreenSize(int width, int height) { Screen.width = width; Screen.height = height; }

        /// <summary>Sets Input.deviceOrientation at once (Unknown by default).</summary>
        public static void SetDeviceOrientation(DeviceOrientation orientation) { Input.deviceOrientation = orientation; }

        /// <summary>"Drags" a slider: in the next OnGUI pass, the index-th GUILayout.HorizontalSlider call
        /// (0-based, in call order across the whole pass) returns value, clamped to its range; once only.</summary>
        public static void SetSliderValue(int index, float value) { GUI.s_sliderNext[index] = value; }

        /// <summary>Puts an asset in the game's Resources folder: Resources.Load(path) returns it.</summary>
        public static void AddResource(string path, Object asset) { Resources.Register(path, asset); }

        /// <summary>What the last OnGUI pass drew, in order: "Button: text", "Label: text", "Texture: name".</summary>
        public static IList<string> GuiDrawn { get { return GUI.s_drawn.AsReadOnly(); } }
    }
}
