// Stand-in for the Unity engine (UnityEngine): the quality level, kept as a setting.
namespace UnityEngine
{
    public enum QualityLevel
    {
        Fastest = 0,
        Fast = 1,
        Simple = 2,
        Good = 3,
        Beautiful = 4,
        Fantastic = 5,
    }

    public static class QualitySettings
    {
        public static QualityLevel currentLevel { get; set; } = QualityLevel.Good;

        internal static void Reset() { currentLevel = QualityLevel.Good; }
    }
}
