// Stand-in for the Unity engine (UnityEngine): keys, buttons, axes, mouse, touches and the
// accelerometer, fed by the host (see HostInput.cs) one frame at a time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum DeviceOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        FaceUp = 5,
        FaceDown = 6,
    }

    public static class Input
    {
        // This frame's and the previous frame's held keys and host buttons: Down/Up compare the two.
        static HashSet<KeyCode> s_keys = new HashSet<KeyCode>(), s_prevKeys = new HashSet<KeyCode>();
        static HashSet<string> s_buttons = new HashSet<string>(), s_prevButtons = new HashSet<string>();
        static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();
        static readonly List<Touch> s_touches = new List<Touch>();
        static readonly HashSet<int> s_fingersFed = new HashSet<int>();
        static Vector3 s_mouse, s_prevMouse;

        // Host input waiting for its frame: s_slots[0] is applied by the next BeginFrame, s_slots[1]
        // by the one after... s_channelEnd[channel] is the first slot still free for that key/finger/button.
        static readonly List<List<Action>> s_slots = new List<List<Action>>();
        static readonly Dictionary<string, int> s_channelEnd = new Dictionary<string, int>();

        static readonly Dictionary<string, KeyCode> s_keyNames = KeyNames();

        // Unity's default Input Manager buttons (a host-set button of the same name counts too).
        static readonly Dictionary<string, KeyCode[]> s_buttonKeys = new Dictionary<string, KeyCode[]>
        {
            { "Fire1", new[] { KeyCode.LeftControl, KeyCode.Mouse0 } },
            { "Fire2", new[] { KeyCode.LeftAlt, KeyCode.Mouse1 } },
            { "Fire3", new[] { KeyCode.LeftApple, KeyCode.Mouse2 } },
            { "Jump", new[] { KeyCode.Space } },
        };

        public static Vector3 acceleration { get; internal set; }
        public static DeviceOrientation deviceOrientation { get; internal set; }
        public static Vector3 mousePosition { get { return s_mouse; } }
        public static int touchCount { get { return s_touches.Count; } }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= s_touches.Count) throw new ArgumentException("Index out of bounds.");
            return s_touches[index];
        }

        public static bool GetKey(KeyCode key) { return s_keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_keys.Contains(key) && !s_prevKeys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !s_keys.Contains(key) && s_prevKeys.Contains(key); }
        public static bool GetKey(string name) { return GetKey(KeyFromName(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(KeyFromName(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(KeyFromName(name)); }

        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

        public static bool GetButton(string buttonName) { return ButtonHeld(buttonName, false); }
        public static bool GetButtonDown(string buttonName) { return ButtonHeld(buttonName, false) && !ButtonHeld(buttonName, true); }
        public static bool GetButtonUp(string buttonName) { return !ButtonHeld(buttonName, false) && ButtonHeld(buttonName, true); }

        /// <summary>The host's value for the axis, or Unity's default binding for it (arrows/WASD for
        /// Horizontal and Vertical, mouse motion x 0.1 for Mouse X/Y), whichever is larger in size, as
        /// Unity combines two axes of one name. Raw values: no smoothing.</summary>
        public static float GetAxis(string axisName)
        {
            float bound = 0f;
            switch (axisName)
            {
                case "Horizontal": bound = KeyAxis(KeyCode.RightArrow, KeyCode.D) - KeyAxis(KeyCode.LeftArrow, KeyCode.A); break;
                case "Vertical": bound = KeyAxis(KeyCode.UpArrow, KeyCode.W) - KeyAxis(KeyCode.DownArrow, KeyCode.S); break;
                case "Mouse X": bound = (s_mouse.x - s_prevMouse.x) * 0.1f; break;
                case "Mouse Y": bound = (s_mouse.y - s_prevMouse.y) * 0.1f; break;
            }
            float host;
            if (s_axes.TryGetValue(axisName, out host) && Math.Abs(host) >= Math.Abs(bound)) return host;
            return bound;
        }

        static float KeyAxis(KeyCode a, KeyCode b) { return GetKey(a) || GetKey(b) ? 1f : 0f; }

        static bool ButtonHeld(string name, bool previous)
        {
            HashSet<KeyCode> keys = previous ? s_prevKeys : s_keys;
            if ((previous ? s_prevButtons : s_buttons).Contains(name)) return true;
            KeyCode[] bound;
            if (s_buttonKeys.TryGetValue(name, out bound))
                foreach (KeyCode k in bound) if (keys.Contains(k)) return true;
            return false;
        }

        /// <summary>Unity's key names ("a", "1", "space", "left shift", "up", "mouse 0", "joystick button 3"...).</summary>
        internal static KeyCode KeyFromName(string name)
        {
            KeyCode key;
            if (name != null && s_keyNames.TryGetValue(name, out key)) return key;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        static Dictionary<string, KeyCode> KeyNames()
        {
            Dictionary<string, KeyCode> d = new Dictionary<string, KeyCode>();
            for (int i = 0; i < 26; i++) d[((char)('a' + i)).ToString()] = KeyCode.A + i;
            for (int i = 0; i < 10; i++) { d[i.ToString()] = KeyCode.Alpha0 + i; d["[" + i + "]"] = KeyCode.Keypad0 + i; }
            for (int i = 0; i < 15; i++) d["f" + (i + 1)] = KeyCode.F1 + i;
            for (int i = 0; i < 7; i++) d["mouse " + i] = KeyCode.Mouse0 + i;
            for (int i = 0; i < 20; i++) d["joystick button " + i] = KeyCode.JoystickButton0 + i;
            d["backspace"] = KeyCode.Backspace; d["tab"] = KeyCode.Tab; d["return"] = KeyCode.Return;
            d["escape"] = KeyCode.Escape; d["space"] = KeyCode.Space; d["delete"] = KeyCode.Delete;
            d["enter"] = KeyCode.KeypadEnter; d["up"] = KeyCode.UpArrow; d["down"] = KeyCode.DownArrow;
            d["right"] = KeyCode.RightArrow; d["left"] = KeyCode.LeftArrow; d["insert"] = KeyCode.Insert;
            d["home"] = KeyCode.Home; d["end"] = KeyCode.End; d["page up"] = KeyCode.PageUp; d["page down"] = KeyCode.PageDown;
            d["right shift"] = KeyCode.RightShift; d["left shift"] = KeyCode.LeftShift;
            d["right ctrl"] = KeyCode.RightControl; d["left ctrl"] = KeyCode.LeftControl;
            d["right alt"] = KeyCode.RightAlt; d["left alt"] = KeyCode.LeftAlt;
            d["right cmd"] = KeyCode.RightApple; d["left cmd"] = KeyCode.LeftApple;
            d["-"] = KeyCode.Minus; d["="] = KeyCode.Equals; d[","] = KeyCode.Comma; d["."] = KeyCode.Period; d["/"] = KeyCode.Slash;
            return d;
        }

        // ------------------------------------------------------------ host side

        /// <summary>Queues per-frame steps on the given channels: step i runs i frames after the first
        /// frame in which all the channels are free, so one key's (or finger's) steps play in call order.</summary>
        internal static void Schedule(string[] channels, params Action[] steps)
        {
            int start = 0, end;
            foreach (string c in channels)
                if (s_channelEnd.TryGetValue(c, out end)) start = Math.Max(start, end);
            for (int i = 0; i < steps.Length; i++)
            {
                while (s_slots.Count <= start + i) s_slots.Add(new List<Action>());
                s_slots[start + i].Add(steps[i]);
            }
            foreach (string c in channels) s_channelEnd[c] = start + steps.Length;
        }

        internal static void Schedule(string channel, params Action[] steps) { Schedule(new[] { channel }, steps); }

        internal static void SetKeyHeld(KeyCode key, bool held) { if (held) s_keys.Add(key); else s_keys.Remove(key); }
        internal static void SetButtonHeld(string name, bool held) { if (held) s_buttons.Add(name); else s_buttons.Remove(name); }
        internal static void SetAxisValue(string name, float value) { s_axes[name] = value; }
        internal static void SetMousePosition(Vector3 position) { s_mouse = position; }

        /// <summary>Sets a finger's phase and position for this frame (a new finger if it is not down).</summary>
        internal static void FeedTouch(int fingerId, Vector2 position, TouchPhase phase)
        {
            s_fingersFed.Add(fingerId);
            int i = s_touches.FindIndex(t => t.m_fingerId == fingerId);
            Touch touch = new Touch { m_fingerId = fingerId, m_position = position, m_phase = phase };
            if (i < 0) { s_touches.Add(touch); return; }
            if (phase != TouchPhase.Began) touch.m_deltaPosition = position - s_touches[i].m_position;
            s_touches[i] = touch;
        }

        /// <summary>Whether the finger has steps waiting or is down (and not ending this frame).</summary>
        internal static bool FingerInUse(int fingerId)
        {
            return s_channelEnd.ContainsKey("finger " + fingerId) || s_touches.Exists(t => t.m_fingerId == fingerId
                && t.m_phase != TouchPhase.Ended && t.m_phase != TouchPhase.Canceled);
        }

        /// <summary>The points (screen pixels, y up) where mouse button 0 went down or a touch began this frame.</summary>
        internal static List<Vector2> PressesThisFrame()
        {
            List<Vector2> points = new List<Vector2>();
            if (GetMouseButtonDown(0)) points.Add(s_mouse);
            foreach (Touch t in s_touches)
                if (t.m_phase == TouchPhase.Began && !points.Contains(t.m_position)) points.Add(t.m_position);
            return points;
        }

        /// <summary>Frame start: the previous state becomes the base of Down/Up, then this frame's queued
        /// host input is applied. A finger with no step this frame ends if it only began (a tap), stays
        /// down as Stationary if it had moved or been held, and is gone once it has ended.</summary>
        internal static void BeginFrame()
        {
            s_prevKeys = new HashSet<KeyCode>(s_keys);
            s_prevButtons = new HashSet<string>(s_buttons);
            s_prevMouse = s_mouse;
            s_touches.RemoveAll(t => t.m_phase == TouchPhase.Ended || t.m_phase == TouchPhase.Canceled);
            s_fingersFed.Clear();

            if (s_slots.Count > 0)
            {
                List<Action> now = s_slots[0];
                s_slots.RemoveAt(0);
                foreach (string c in new List<string>(s_channelEnd.Keys))
                    if (--s_channelEnd[c] <= 0) s_channelEnd.Remove(c);
                foreach (Action a in now) a();
            }

            for (int i = 0; i < s_touches.Count; i++)
            {
                Touch t = s_touches[i];
                if (s_fingersFed.Contains(t.m_fingerId)) continue;
                t.m_phase = t.m_phase == TouchPhase.Began ? TouchPhase.Ended : TouchPhase.Stationary;
                t.m_deltaPosition = Vector2.zero;
                s_touches[i] = t;
            }
        }

        /// <summary>Frame end: nothing to drop (the frame's state stays readable until the next BeginFrame).</summary>
        internal static void EndFrame() { }

        /// <summary>Clears all input and queued host input, and resets Screen and GUI (all the IO area's statics).</summary>
        internal static void Reset()
        {
            s_keys.Clear(); s_prevKeys.Clear();
            s_buttons.Clear(); s_prevButtons.Clear();
            s_axes.Clear();
            s_touches.Clear();
            s_fingersFed.Clear();
            s_slots.Clear();
            s_channelEnd.Clear();
            s_mouse = s_prevMouse = Vector3.zero;
            acceleration = Vector3.zero;
            deviceOrientation = DeviceOrientation.Unknown;
            Screen.Reset();
            GUI.Reset();
        }
    }
}
