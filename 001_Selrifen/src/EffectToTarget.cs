/*
 * Drives a battle effect between two transforms. 记录Target picks the Caster and target roles from
 * 类型, parents the effect to Caster at 位置偏移 and attaches the optional end object to the target.
 * Update then moves the effect along 速度曲线 and destroys it after its lifetime. When
 * GameCenter.IsSpineAnimation is set, timing starts only after the delay given to the
 * three-argument 记录Target. The linked end object is destroyed together with the effect.
 */
using UnityEngine;

public class EffectToTarget : MonoBehaviour
{
    public 对目标特效类型 类型;
    public 特效方向类型枚举 方向类型;

    public float 销毁时间;
    public AnimationCurve 速度曲线;
    public Vector3 位置偏移 = Vector3.zero;

    public Animator 动画控制器;
    public GameObject 连接另一端的物体;
    public GameObject[] opengos;
    Vector3 obpos;
    float 经过时间;
    bool 飞行结束;
    float delayTime;
    float 延迟经过时间;

    Transform Caster;
    Transform target;
    // Use this for initialization
    void Start()
    {
    }


    // Update is called once per frame
    void Update()
    {
        // In this mode nothing runs until a positive delayTime has elapsed; after that the object
        // lives until 经过时间 exceeds 销毁时间 + delayTime. Example: delay 0.5 and 销毁时间 1 means 经过时间 must
        // pass 1.5, so the effect ends about 2 s after 记录Target. Only the three-argument 记录Target
        // sets delayTime.
        if (GameCenter.IsSpineAnimation)
        {
            if (delayTime <= 0) return;
            延迟经过时间 += Time.deltaTime;
            if (delayTime > 延迟经过时间) return;
            经过时间 += Time.deltaTime;
            if (销毁时间 + delayTime < 经过时间)
            {
                Destroy(this.gameObject);
                return;
            }
        }
        else
        {

            经过时间 += Time.deltaTime;
            if (销毁时间 < 经过时间)
            {
                Destroy(this.gameObject);
                return;
            }
        }
        // Bound types stay on their parent and only wait for destruction; flying types stop moving
        // once their flight has ended.
        if (飞行结束 || 类型 == 对目标特效类型.绑定目标 || 类型 == 对目标特效类型.绑定触发点) return;
        // The flight lasts until the time of the curve's last key. The curve value is the Lerp
        // fraction from obpos to the target's current position, so a moving target is followed.
        if (经过时间 < 速度曲线.keys[速度曲线.length - 1].time)
        {
            if (target == null) return;
            transform.position = Vector3.Lerp(obpos, target.position, 速度曲线.Evaluate(经过时间));
            if (方向类型 == 特效方向类型枚举.面向目标)
                transform.LookAt(transform.position + Vector3.forward, 类型 == 对目标特效类型.直飞向目标 ? target.position : Caster.position);
        }
        else
        {
            // When the curve ends, the Animator receives End once and the effect snaps to its end
            // point: the target for 直飞向目标, Caster otherwise.
            飞行结束 = true;
            if (动画控制器)
                动画控制器.SetTrigger("End");
            if (类型 == 对目标特效类型.直飞向目标)
            {
                if (target == null) return;
                transform.position = target.position;
            }
            else
            {
                if (Caster == null) return;
                transform.position = Caster.position;
            }
        }
    }

    public void 记录Target(Transform tar, Transform caster, float 结算延迟)
    {
        延迟经过时间 = 0;
        // Adding one frame's deltaTime keeps delayTime positive even for a zero 结算延迟, which lets
        // the Spine-mode branch of Update proceed.
        delayTime = 结算延迟 + Time.deltaTime;
        // 从目标飞回 and 绑定目标 make tar the Caster, while the other two keep caster as Caster; any other
        // 类型 leaves both fields unchanged.
        switch (类型)
        {
            case 对目标特效类型.从目标飞回:
                Caster = tar;
                target = caster;
                break;
            case 对目标特效类型.直飞向目标:

                Caster = caster;
                target = tar;
                break;
            case 对目标特效类型.绑定目标:

                Caster = tar;
                target = caster;
                break;
            case 对目标特效类型.绑定触发点:

                Caster = caster;
                target = tar;
                break;
            default:
                break;
        }

        transform.SetParent(Caster);
        transform.localPosition = 位置偏移;
        transform.localScale = Vector3.one;
        // obpos is the world start of the flight, read after parenting and offsetting.
        obpos = transform.position;
        for (int i = 0; i < opengos.Length; i++)
        {
            opengos[i].SetActive(true);
        }
        if (连接另一端的物体)
        {
            连接另一端的物体.transform.SetParent(target);
            连接另一端的物体.transform.localPosition = Vector3.zero;
        }
    }
    /// <summary>
    /// Does the same setup as the overload above but leaves the delay fields untouched.
    /// </summary>
    internal void 记录Target(Transform tar, Transform caster)
    {

        switch (类型)
        {
            case 对目标特效类型.从目标飞回:
                Caster = tar;
                target = caster;
                break;
            case 对目标特效类型.直飞向目标:

                Caster = caster;
                target = tar;
                break;
            case 对目标特效类型.绑定目标:

                Caster = tar;
                target = caster;
                break;
            case 对目标特效类型.绑定触发点:

                Caster = caster;
                target = tar;
                break;
            default:
                break;
        }
        transform.SetParent(Caster);
        transform.localPosition = 位置偏移;
        transform.localScale = Vector3.one;

        obpos = transform.position;
        for (int i = 0; i < opengos.Length; i++)
        {
            opengos[i].SetActive(true);
        }
        if (连接另一端的物体)
        {
            连接另一端的物体.transform.SetParent(target);
            连接另一端的物体.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// The linked object was reparented to the target, so without this call it would outlive the
    /// effect.
    /// </summary>
    void OnDestroy()
    {
        Destroy(连接另一端的物体);
    }
}
