// Stand-in for the locomotion library's DrawArea, written for this project.
using UnityEngine;

/// <summary>Maps canvas coordinates into a screen area and draws lines there.</summary>
public class DrawArea
{
	public Vector3 min;
	public Vector3 max;
	public Vector3 canvasMin = new Vector3(0, 0, 0);
	public Vector3 canvasMax = new Vector3(1, 1, 1);

	public DrawArea(Vector3 min, Vector3 max)
	{
		this.min = min;
		this.max = max;
	}

	public virtual Vector3 Point(Vector3 p)
	{
		return Vector3.Scale(new Vector3((p.x - canvasMin.x) / (canvasMax.x - canvasMin.x), (p.y - canvasMin.y) / (canvasMax.y - canvasMin.y), 0), max - min) + min;
	}

	public void DrawLine(Vector3 a, Vector3 b, Color c)
	{
		Debug.DrawLine(Point(a), Point(b), c);
	}
}
