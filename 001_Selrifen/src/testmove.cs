/*
 * go() shrinks go1 from double size to zero over half a second, then switches to go2 and grows it
 * from zero to double size.
 */
using UnityEngine;
using System.Collections;

public class testmove : MonoBehaviour
{
	public GameObject go1;
	public GameObject go2;

	public void go()
	{
		StartCoroutine(Move());
	}

	IEnumerator Move()
	{
		float dt=0.5f;
		while (dt > 0)
		{
			// dt * 2 runs from 1 down to 0, so the scale goes from 2 to 0.
			go1.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one * 2, dt * 2);
			dt -= Time.deltaTime;
			yield return 0;
		}

		go1.SetActive(false);
		go2.SetActive(true);
		dt=0.5f;
		while (dt > 0)
		{
			go2.transform.localScale = Vector3.Lerp(Vector3.one * 2,Vector3.zero, dt * 2);
			dt -= Time.deltaTime;
			yield return 0;
		}
		go2.transform.localScale = Vector3.one * 2;
		yield break;
	}
}
