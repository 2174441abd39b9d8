namespace Pathfinding {
	/** Indicates that a class can be serialized.
	 * Used in editors to create a generic interface to serialization using reflection.
	 */
	public interface ISerializableObject {
		/** Serializes settings */
		void SerializeSettings (AstarSerializer serializer);

		/** Deserilizes settings */
		void DeSerializeSettings (AstarSerializer serializer);
	}
}
