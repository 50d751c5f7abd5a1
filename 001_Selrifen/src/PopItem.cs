/*
 * Offsets the object from its starting local position along PopDir, scaled by PopHigh at the
 * elapsed time, and destroys it once the time exceeds DelayDes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopItem : MonoBehaviour
{

    public Vector3 PopDir;
    public AnimationCurve PopHigh;
    public float DelayDes;
    public Text linktext;

    Vector3 st;
    float time;
    // Use this for initialization
    void Start()
    {
        st = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        if (time > DelayDes)
        {
            Destroy(this.gameObject);
            return;
        }
        transform.localPosition = st + PopDir * PopHigh.Evaluate(time);
    }
}
