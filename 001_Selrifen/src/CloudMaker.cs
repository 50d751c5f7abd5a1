/*
 * Spawns cloud prefabs under this transform at random intervals, heights and speeds from the
 * curves and moves them left until each has covered ZoneLength, then destroys it. Start runs 200
 * one-second steps, so the sky is already filled when the scene opens.
 */
using System.Collections.Generic;
using UnityEngine;

public class CloudMaker : MonoBehaviour {
    public Sprite[] CloudPics;
    public GameObject[] CloudObjs;

    public AnimationCurve Speed;
    public AnimationCurve ZoneWidth;
    public float ZoneLength;
    public AnimationCurve Ratio;

    /// <summary>
    /// Starts very large so the first step always spawns a cloud.
    /// </summary>
    float dt = 999999f;
	// Use this for initialization
	void Start () {
        for (int i = 0; i < 200; i++)
        {
            // Each step advances existing clouds by a full second, spreading the early ones along
            // the zone.
            go(1);
        }
	}

    List<moveingcloud> cloudList = new List<moveingcloud>();

    // Update is called once per frame
	void Update () {
        go(Time.deltaTime);
	}

    void go(float dtime)
    {
        CloudMove(dtime);
        dt += dtime;
        // A new cloud spawns once the accumulated time reaches the curve's value at a random
        // point, so Ratio sets the gap between spawns.
        if (dt < Ratio.Evaluate(UnityEngine.Random.value))
            return;
        dt = 0;
        var o = Instantiate(CloudObjs[UnityEngine.Random.Range(0,CloudObjs.Length)]);
        o.layer = 5;
        o.transform.SetParent(transform);
        // Height comes from ZoneWidth and speed from Speed, each sampled at a random point.
        o.transform.localPosition = Vector3.up * ZoneWidth.Evaluate(UnityEngine.Random.value);
        cloudList.Add(new moveingcloud() { sp = Speed.Evaluate(UnityEngine.Random.value), go = o,maxLength = ZoneLength });
    }

    void CloudMove(float dtime)
    {
        foreach (var c in cloudList)
        {
            c.move(dtime);
        }
        // Destroyed clouds compare equal to null under Unity's equality, so they drop out of the
        // list here.
        cloudList.RemoveAll(x=>x.go == null);
    }

    class moveingcloud
    {
        public float sp;
        public GameObject go;

        float nowDist = 0;
        public float maxLength;

        public void move(float dtime)
        {
            nowDist += sp * dtime;
            go.transform.localPosition += Vector3.left * sp * dtime;
            // Distance is tracked separately from position, so removal depends only on how far the
            // cloud moved.
            if(nowDist > maxLength)
            {
                DestroyImmediate(go);
            }
        }
    }
}
