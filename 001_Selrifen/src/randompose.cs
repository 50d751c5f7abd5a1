/*
 * Moves the object once at start by a random local offset within ±xd horizontally and ±yd
 * vertically.
 */
using UnityEngine;

public class randompose : MonoBehaviour
{
	public float xd;
	public float yd;
	void Start()
	{
		float x = Random.Range(-xd,xd);
		float y = Random.Range(-yd,yd);
		transform.localPosition += new Vector3(x,y, 0);
	}
}
