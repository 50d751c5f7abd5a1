/*
 * Holds a position, rotation and scale together as one value.
 */
using UnityEngine;

public struct TransformData
{
	public Vector3 Position;
	public Quaternion Rotation;
	public Vector3 Scale;

	public TransformData(Vector3 p,Quaternion r,Vector3 s)
	{
		this.Position=p;
		this.Rotation=r;
		this.Scale=s;
	}
}
