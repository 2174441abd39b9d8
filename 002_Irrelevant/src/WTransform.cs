/*
 * Serializable snapshot of a Transform's local position, rotation and scale, held as Vector
 * objects.
 */
using UnityEngine;
using System;

[Serializable()]
public class WTransform
{
	// Serializables
	private Vector _position;
	private Vector _rotation;
	private Vector _scale;
	
	/// <summary>
	/// Each part is (0, 0, 0, 1), so the rotation is the identity quaternion but the scale is zero.
	/// </summary>
	public WTransform()
	{
		_position = new Vector();
		_rotation = new Vector();
		_scale = new Vector();
	}
	
	public WTransform(Transform obj)
	{
		// Position and scale use the three-argument constructor, so their W is 0.
		_position = new Vector(obj.localPosition.x,obj.localPosition.y, obj.localPosition.z);
		// The rotation is stored as the quaternion's four components, not as Euler angles.
		_rotation = new Vector(obj.localRotation.x,obj.localRotation.y, obj.localRotation.z, obj.localRotation.w);
		_scale = new Vector(obj.localScale.x, obj.localScale.y, obj.localScale.z);
	}
	
	public WTransform(GameObject obj)
	{
		// Copies the same local values through obj.transform.
		_position = new Vector(obj.transform.localPosition.x,obj.transform.localPosition.y, obj.transform.localPosition.z);
		_rotation = new Vector(obj.transform.localRotation.x,obj.transform.localRotation.y, obj.transform.localRotation.z, obj.transform.localRotation.w);
		_scale = new Vector(obj.transform.localScale.x, obj.transform.localScale.y, obj.transform.localScale.z);
	}
	// Custom getters setters
	public Vector Positon
	{
		get { return _position; }
		set	{ _position = value; }
	}
	
	public Vector Rotation
	{
		get { return _rotation; }
		set	{_rotation = value; }
	}
	
	public Vector Scale
	{
		get { return _scale; }
		set	{ _scale = value; }
	}
}
