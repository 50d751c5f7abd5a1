using UnityEngine;
using UnityEngine.UI;

public class randomRot : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        transform.LookAt(transform.position + Vector3.forward, (Vector3)Random.insideUnitCircle * 40000);
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.forward * Time.deltaTime * 30);
    }
}
