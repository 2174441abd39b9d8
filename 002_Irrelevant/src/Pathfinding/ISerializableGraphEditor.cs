namespace Pathfinding {
	/// <summary>
    ///     An interface that specifies a serializable graph editor. This is primarily used
    ///     for serializing the non-scriptable object target graph bindings.
    /// </summary>
	public interface ISerializableGraphEditor {
		/// <summary>
        ///     Serializes all settings or settings related to the target NavGraph into the specified serializer.
        /// </summary>
        /// <param name="target">The target graph</param> 
        /// <param name="serializer">The serializer used to serialize all the inserted values.</param>
		void SerializeSettings (NavGraph target, AstarSerializer serializer);

        /// <summary>
        ///     Deserializes all settings or settings related to the target NavGraph from the specified serializer.
        /// </summary>
        /// <param name="target">The target graph</param>
        /// <param name="serializer">The serializer used to de-serialize all the inserted values.</param>
		void DeSerializeSettings (NavGraph target, AstarSerializer serializer);
	}
}
