/*
 * Wraps a single object so the binary formatter stores it under the key "m_object" and the
 * serialization constructor reads it back under that key. The wrapped value must itself be
 * serializable for the write to succeed.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization;

namespace TELSALIA
{
	[Serializable()]
	public class SerializedObject : ISerializable
	{
		public object m_object;
		public SerializedObject(object a_object)
		{
			m_object = a_object;
		}
		
		// For serialization
		public SerializedObject(SerializationInfo info, StreamingContext ctxt)
		{
			m_object = (object) info.GetValue("m_object",typeof(object));
		}
		
		public void GetObjectData(SerializationInfo info,StreamingContext ctxt)
		{
			info.AddValue("m_object", m_object, typeof(object));
		}
	}
}
