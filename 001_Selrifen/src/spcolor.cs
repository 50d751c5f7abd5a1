/*
 * After delay seconds, fades the sprite's colour from stcolor to edcolor over time seconds; the
 * component removes itself if there is no SpriteRenderer or the duration is not positive.
 */
using UnityEngine;

public class spcolor : MonoBehaviour
{
	public float delay;
	public float time;
	public Color stcolor;
	public Color edcolor;
	SpriteRenderer sp;
	float tottime;
	void Start()
	{
		sp = GetComponent<SpriteRenderer>();
		tottime = time;
		if (sp == null || tottime <= 0)
		{
			Destroy(this);
			return;
		}
	}
	void Update()
	{
		if (delay > 0)
		{
			delay -= Time.deltaTime;
			return;
		}
		// time / tottime falls from 1 to 0, so the colour moves from stcolor toward edcolor.
		sp.color = Color.Lerp(edcolor, stcolor, time / tottime);
		time -= Time.deltaTime;
		if (time <= 0)
		{
			sp.color = edcolor;
		}
	}
}
