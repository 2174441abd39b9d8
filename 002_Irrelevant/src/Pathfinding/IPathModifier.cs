namespace Pathfinding
{
    /**
     * Interface for path modifiers
     */
    public interface IPathModifier  {
        /// <summary>
        /// Orders modifiers relative to each other when several are applied.
        /// </summary>
        int Priority { get; set; }

        ModifierData input   { get; } /** Which modifiers to apply before */

        ModifierData output  { get; } /** Which modifiers to apply after */

        /// <summary>
        /// Runs on the unmodified path before Apply.
        /// </summary>
        void ApplyOriginal (Path p);

        void Apply (Path p, ModifierData source);

        /** Called before the pathfinding system starts to calculate a new path. Gives a modifier the possibility to prepare for some work
         */
        void PreProcess (Path p);
    }
}
