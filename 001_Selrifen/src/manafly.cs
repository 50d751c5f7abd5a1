/*
 * 初始化 flies obj from the first point to the second along flycurv over flytime seconds. end() then
 * grows manaball from scale 0.6 to 1.2 while fading it to clear over 0.2 s, and destroys this
 * object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
public class manafly : MonoBehaviour
{
    public GameObject obj;
    public SpriteRenderer manaball;
    public AnimationCurve flycurv;
    public float flytime;
    Vector3 endpos;
    Vector3 arivepos;
    // Update is called once per frame
    void Update()
    {
    }

    public void 初始化(Vector2 pos, Vector2 apos)
    {
        endpos = pos;
        arivepos = apos;

        // Only the start point takes this object's z; the arrival point keeps z 0 from the Vector2
        // conversion.
        endpos.z = transform.position.z;
        StartCoroutine(fly());
    }

    IEnumerator fly()
    {
        float dt = 0;
        while (dt < flytime)
        {
            obj.transform.position = Vector3.Lerp(endpos, arivepos, flycurv.Evaluate(dt / flytime));
            dt += Time.deltaTime;
            yield return null;
        }
        obj.transform.position = arivepos;
        StartCoroutine(end());
    }

    IEnumerator end()
    {
        float dt = 0;
        while (dt < 0.2f)
        {
            // dt * 5 turns the 0.2 s into a 0..1 fraction.
            manaball.transform.localScale = Vector3.one * Mathf.Lerp(0.6f, 1.2f, dt * 5);
            manaball.color = Color.Lerp(Color.white, Color.clear, dt * 5);
            dt += Time.deltaTime;
            yield return null;
        }
        Destroy(this.gameObject);
    }
}
