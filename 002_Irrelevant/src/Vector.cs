/*
 * Serializable four-float vector that stores x, y, z and w under their field names, so Unity
 * vectors and quaternions can be written by BinaryFormatter. The default constructor gives (0, 0,
 * 0, 1).
 */
using System;
using System.Runtime.Serialization;

[Serializable()]
public class Vector : ISerializable 
{
	private float _x;
	private float _y;
	private float _z;
	private float _w;
	
	public Vector()
	{
		_x = 0.0f;		
		_y = 0.0f;	
		_z = 0.0f;	
		_w = 1.0f;	
	}
	
	// For serialization
	public Vector(SerializationInfo info, StreamingContext ctxt)
	{
		// Keys must match those written in GetObjectData, or GetValue throws on load.
		_x = (float) info.GetValue("_x",typeof(float));
		_y = (float) info.GetValue("_y",typeof(float));
		_z = (float) info.GetValue("_z",typeof(float));
		_w = (float) info.GetValue("_w",typeof(float));
	}
	
	/// <summary>
	/// _w is not set here, so it keeps the float default of 0, unlike the 1 set by the default
	/// constructor.
	/// </summary>
	public Vector(float x, float y, float z)
	{
		_x = x;
		_y = y;
		_z = z;
	}
	
	public Vector(float x, float y, float z, float w)
	{
		_x = x;
		_y = y;
		_z = z;
		_w = w;
	}
	
	public void GetObjectData(SerializationInfo info,StreamingContext ctxt)
	{
		info.AddValue("_x",_x);
		info.AddValue("_y",_y);
		info.AddValue("_z",_z);
		info.AddValue("_w",_w);
	}
		
	public float X
	{
		get { return _x; }
		set	{_x = value; }
	}

	public float Y
	{
		get { return _y; }
		set	{_y = value; }
	}

	public float Z
	{
		get { return _z; }
		set	{_z = value; }
	}

	public float W
	{
		get { return _w; }
		set	{_w = value; }
	}
}
