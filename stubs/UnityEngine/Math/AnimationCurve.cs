// Stand-in for UnityEngine.AnimationCurve and Keyframe (evaluated linearly between keys; no keys gives 0).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
        public int length => keys.Length;
        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time)
                {
                    float d = keys[i].time - keys[i - 1].time;
                    return d <= 0 ? keys[i].value : keys[i - 1].value + (keys[i].value - keys[i - 1].value) * (t - keys[i - 1].time) / d;
                }
            return keys[keys.Length - 1].value;
        }
    }
}
