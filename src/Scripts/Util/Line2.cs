/*
 * A segment between two points: its length, its direction as degrees or as cosine and sine, points
 * reached from pos1 at a distance and angle, and a test for where it crosses another segment.
 */
using UnityEngine;

public class Line2 {
	public Vector2 pos1;
	public Vector2 pos2;
	
	// A new line each time: callers change their own line.
	public static Line2 zero {
		get {
			return new Line2(Vector2.zero, Vector2.zero);
		}
	}
	
	public Line2(Vector2 pos1, Vector2 pos2){
		this.pos1 = pos1;
		this.pos2 = pos2;
	}
	
	public float Distance(){
		return Vector2.Distance(pos1, pos2);
	}
	
	// Degrees, from pos1 towards pos2.
	public float Angle(){
		return Mathf.Atan2(pos2.y - pos1.y, pos2.x - pos1.x) * 180f / Mathf.PI;
	}
	
	public float Cos(){
		return Mathf.Cos(Angle() / 180f * Mathf.PI);
	}
	
	public float Sin(){
		return Mathf.Sin(Angle() / 180f * Mathf.PI);
	}
	
	public Vector2 PositionWithAngle(float distance, float angle){
		return PositionWithAngle(distance, Mathf.Cos(angle / 180f * Mathf.PI), Mathf.Sin(angle / 180f * Mathf.PI));
	}
	
	public Vector2 PositionWithAngle(float distance, float cos, float sin){
		return new Vector2(pos1.x + distance * cos, pos1.y + distance * sin);
	}
	
	// The crossing point of two segments.
	public bool Intersect(Line2 line, out Vector2 intersection){
		intersection = Vector2.zero;
		
		Vector2 d1 = pos2 - pos1;
		Vector2 d2 = line.pos2 - line.pos1;
		float denominator = d1.x * d2.y - d1.y * d2.x;
		// Parallel or collinear segments, or a zero-length one, give a zero cross product and
		// count as not crossing.
		if(denominator == 0){
			return false;
		}
		
		Vector2 gap = line.pos1 - pos1;
		float t = (gap.x * d2.y - gap.y * d2.x) / denominator;
		float u = (gap.x * d1.y - gap.y * d1.x) / denominator;
		// t and u are the fractions along this segment and along line. For example, (0,0)-(2,0)
		// against (1,-1)-(1,1) gives denominator 4, t = u = 0.5 and the point (1,0).
		if(t < 0 || t > 1 || u < 0 || u > 1){
			return false;
		}
		
		intersection = pos1 + d1 * t;
		return true;
	}
}
