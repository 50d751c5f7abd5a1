/*
 * Destroys a non-looping effect's GameObject LifeTime seconds (2 by default) after Start.
 */
using UnityEngine;

public class EffectScript : MonoBehaviour{
	
	public bool IsLoop;
	public float LifeTime = 2f;
    public EffectType VfxType;

	// Use this for initialization
	void Start () {
        if (!IsLoop)
        {
            Destroy(gameObject, LifeTime);
        }
	}

}
