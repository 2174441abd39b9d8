namespace Pathfinding {
    /// <summary>
    ///     Interface for graphs that can serialize their nodes.
    /// </summary>
	public interface ISerializableGraph : ISerializableObject {
    /**
     * Serializes the nodes. The resulting byte array is what will get saved to disk when you call AstarPath.Serialize.
     */
    void SerializeNodes(Node[] nodes, AstarSerializer serializer);

    /**
     * Deserializes the nodes. This function should replace all #Nodes in the graph with a deserialized version given 
     * in the byte array in bytes.\n
     * This function is responsible for recreating the #Nodes array.
     * The serializer parameter can be used to get access to several utility functions useful when serializing nodes.
     * \see Serialize
     * \see Pathfinding.AstarSerializer
     */
    void DeSerializeNodes(Node[] nodes, AstarSerializer serializer);

    /// <summary>
    ///     Should initialize the graph and all its nodes.
    /// </summary>
    /// <param name="num">The amount of nodes to be created.</param>
    Node[] CreateNodes(int num);
  }
}
