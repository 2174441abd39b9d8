// Stand-in for the Unity engine (UnityEngine): the GUI event being processed by OnGUI.
namespace UnityEngine
{
    public enum EventType
    {
        MouseDown = 0,
        MouseUp = 1,
        MouseMove = 2,
        MouseDrag = 3,
        KeyDown = 4,
        KeyUp = 5,
        ScrollWheel = 6,
        Repaint = 7,
        Layout = 8,
        DragUpdated = 9,
        DragPerform = 10,
        Ignore = 11,
        Used = 12,
        ValidateCommand = 13,
        ExecuteCommand = 14,
        DragExited = 15,
        ContextClick = 16,
    }

    /// <summary>The stand-in runs one OnGUI pass per frame, a Repaint; GUI.Button reads the frame's
    /// clicks and touches directly instead of from MouseDown events.</summary>
    public class Event
    {
        public Event() { }

        internal Event(EventType type) { this.type = type; }

        public static Event current { get; set; }

        public EventType type { get; set; }
    }
}
