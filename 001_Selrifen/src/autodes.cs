using UnityEngine;

public class autodes : MonoBehaviour
{
    public float delay;
    // Use this for initialization
    void Start() { }

    // Update is called once per frame
    void Update()
    {
        delay -= Time.deltaTime;
        if (delay < 0)
        {
            Destroy(gameObject);

        }
    }
}
