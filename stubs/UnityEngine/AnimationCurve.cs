// Stand-in for the Unity engine's AnimationCurve and Keyframe: keys sorted by time, Evaluate
// interpolates between two keys as a cubic Hermite curve with their tangents (a step when a
// tangent is infinite) and holds the first and last values outside them.
using System;
using System.Linq;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }
        public Keyframe(float time, float value) : this(time, value, 0, 0) { }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] k;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public Keyframe[] keys { get => (Keyframe[])k.Clone(); set => k = value.OrderBy(x => x.time).ToArray(); }
        public int length => k.Length;
        public Keyframe this[int index] => k[index];

        public float Evaluate(float time)
        {
            if (k.Length == 0) return 0;
            if (time <= k[0].time) return k[0].value;
            if (time >= k[k.Length - 1].time) return k[k.Length - 1].value;
            int i = 1;
            while (k[i].time < time) i++;
            Keyframe a = k[i - 1], b = k[i];
            float dt = b.time - a.time;
            if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
            float s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent + (3 * s2 - 2 * s3) * b.value + (s3 - s2) * dt * b.inTangent;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float m = timeEnd == timeStart ? 0 : (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, m, m), new Keyframe(timeEnd, valueEnd, m, m));
        }
    }
}
