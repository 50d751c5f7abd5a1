/*
 * Plays the waitmask animation when the object is enabled and hides the object five seconds later.
 */
using UnityEngine;

public class waitmask : MonoBehaviour
{
	public Animator anim;
	float dt;

	void Update()
	{
		dt -= Time.deltaTime;
		if (dt < 0)
		{
			gameObject.SetActive(false);
		}
	}

	void OnEnable()
	{
		dt = 5;
		anim.Play("waitmask");
	}
}
