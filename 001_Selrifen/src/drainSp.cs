/*
 * Scatters each part from this object's origin and pulls it toward target, then activates
 * arriveOpenGo once every part has arrived. Each part is driven by a movpart whose move() returns
 * true after it comes within one unit of target.
 */
using UnityEngine;
using System.Collections.Generic;
public class drainSp : MonoBehaviour
{
    public GameObject target;
    public GameObject[] parts;
    public AnimationCurve Gav;
    public GameObject arriveOpenGo;

    public float randomForce=12;
    public float upForce=8;
    List<movpart> ml = new List<movpart>();
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < parts.Length; i++)
        {
            parts[i].transform.localPosition = Vector3.zero;
            ml.Add(new movpart(parts[i], target, Gav, randomForce, upForce));
        }
    }

    // Update is called once per frame
    void Update()
    {
        bool al = true;
        for (int i = 0; i < ml.Count; i++)
        {
            // al is ANDed across all parts, so it stays true only if every part has arrived; with
            // no parts it is true at once.
            al &= ml[i].move();
        }

        if (arriveOpenGo && al)
        {
            arriveOpenGo.SetActive(true);
        }
    }
}
class movpart
{
    GameObject pa;
    Vector3 ve;
    GameObject target;
    AnimationCurve Gavcur;
    float stdelay;
    bool arrive;
    float gav;
    float destime;

    public movpart(GameObject gameObject, GameObject tar, AnimationCurve gavcur, float randomForce = 12, float upForce = 8)
    {
        pa = gameObject;
        // Launch velocity is a random XY direction scaled by randomForce plus upForce upward. It
        // is added to the position each frame and damped by 0.95.
        ve = Random.insideUnitCircle * randomForce + Vector2.up * upForce;
        target = tar;
        Gavcur = gavcur;

    }

    internal bool move()
    {
        if (stdelay > 0)
        {
            stdelay -= Time.deltaTime;
            return false;
        }
        if (arrive)
        {
            return arrive;
        }
        pa.transform.position += (Vector3)ve;
        ve *= 0.95f;
        gav += Time.deltaTime;
        // The pull grows with time: Gav evaluated at the part's elapsed time is the largest step
        // toward target this frame.
        pa.transform.position = Vector3.MoveTowards(pa.transform.position, target.transform.position, Gavcur.Evaluate(gav));
        // A squared distance under 1 means within one unit. The part is then destroyed shortly
        // after and keeps returning true.
        if ((pa.transform.position - target.transform.position).sqrMagnitude < 1)
        {
            arrive = true;
            Object.Destroy(pa, 0.01f);
        }
        return arrive;
    }
}
