using UnityEngine;

public class delayEn : MonoBehaviour
{
    public float dt;
    public GameObject co;
    // Update is called once per frame
    void Update()
    {
        dt -= Time.deltaTime;
        if (dt < 0)
        {
            co.SetActive(true);
            Destroy(this);
        }
    }
}
