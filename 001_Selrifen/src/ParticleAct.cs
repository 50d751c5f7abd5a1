/*
 * Restarts the attached ParticleSystem every time this object is enabled.
 */
using UnityEngine;

public class ParticleAct : MonoBehaviour {

    void OnEnable()
    {
        GetComponent<ParticleSystem>().Play();
    }
}
