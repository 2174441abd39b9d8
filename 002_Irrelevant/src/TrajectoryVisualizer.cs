/*
 * Keeps a rolling time window of timestamped 3D points and draws them as a polyline whose segments
 * fade with age. AddPoint appends a point and drops those older than the window. Render emits the
 * segments as GL lines through a DrawArea3D built with unit bounds and an identity matrix.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A simple time-point data struct to be used with the listVis and trajVis.
/// </summary>
public struct TimePoint {
	public float time;
	public Vector3 point;
	
	public TimePoint(float time, Vector3 point) {
		this.time = time;
		this.point = point;
	}
}


/// <summary>
/// Visualizes a rolling time-window of trajectory data , using a list structure.
/// This is very similar to listVis, except it takes points as an added main parameter.
/// </summary>
public class TrajectoryVisualizer {
	
	private Color color;
	private float length;
	private bool dotted;
	private List<TimePoint> trajectory = new List<TimePoint>();
	
	/// <summary>
	/// Instantiate a new TrajectoryVisualizer.
	/// </summary>
	/// <param name="color">The color of the line in this listVis.</param>
	/// <param name="length">The length in time in seconds, representing the history this listVis is allowed to store. Old points are removed when new points are added.</param>
	public TrajectoryVisualizer(Color color, float length) {
		this.color = color;
		this.length = length;
		
	}
	
	/// <summary>
	/// Add a new point at a specific timestamp to this listVis for rendering.
	/// </summary>
	/// <param name="time">The time since start in seconds. The visualizer uses this timestamp to determine when to stop rendering old data.</param>
	/// <param name="point">The new data point.</param>
	public void AddPoint(float time, Vector3 point) {
		// Points must arrive in nondecreasing time. Culling stops at the first point inside the
		// window, and with a nonnegative length the point just added always survives, so the list
		// is never emptied.
		trajectory.Add(new TimePoint(time, point));
		
		// Cull old entries
		while(trajectory[0].time < time-length) {
			trajectory.RemoveAt(0);
		}
	}
	
	/// <summary>
	/// Render the list inside the preview window
	/// </summary>
	public void Render() {
		
		if(trajectory.Count == 0)
			return;
		DrawArea da = new DrawArea3D(Vector3.zero, Vector3.one, Matrix4x4.identity);
		
		// Age is measured from the newest point rather than from the clock, so the trail holds
		// still while no points arrive.
		float presentTime = trajectory[trajectory.Count - 1].time;
			
		GL.Begin(GL.LINES);
		for(int i=0; i<trajectory.Count-1; i++) {
			Color c = color;
			// Alpha is 1 minus the squared age fraction: with length 2, a point 1 second old gets
			// 1 - 0.25 = 0.75, the newest gets 1 and a point at the window edge gets 0.
			c.a = (presentTime-trajectory[i].time) / length;
			c.a = 1 - (c.a*c.a);
			
			da.DrawLine(trajectory[i].point, trajectory[i+1].point, c);
		}
		GL.End();
		
	}
}

/// <summary>
/// Special implementation of DrawArea for 3D use.
/// </summary>
public class DrawArea3D : DrawArea {
	
	public Matrix4x4 matrix;
	
	public DrawArea3D(Vector3 min, Vector3 max, Matrix4x4 matrix) : base (min, max) {
		this.matrix = matrix;
	}
	
	/// <summary>
	/// Translate the point from canvas coordinates into the transformed 3D area.
	/// </summary>
	/// <returns>The point.</returns>
	/// <param name="p">P.</param>
	public override Vector3 Point(Vector3 p) {
		// x and y are mapped from the DrawArea canvas range to 0..1, while z passes through
		// unnormalized. All three are then scaled by max - min, offset by min and transformed by
		// matrix.
		return matrix.MultiplyPoint3x4( Vector3.Scale(
				new Vector3(
					(p.x-this.canvasMin.x)/(this.canvasMax.x-this.canvasMin.x),
					(p.y-this.canvasMin.y)/(this.canvasMax.y-this.canvasMin.y),
					p.z),
				this.max-this.min) + this.min);
	}
}
