using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TELSALIA
{
	/// <summary>
	/// A dictionary the save files can hold: it goes through BinaryFormatter with its entries.
	/// </summary>
	[Serializable()]
	public class SerializableDictionary<K, V> : Dictionary<K, V>
	{
		public SerializableDictionary()
		{
		}

		// For serialization
		protected SerializableDictionary(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
		{
		}
	}
}
