// Stand-in for the HOTween tweening plug-in (Holoville.HOTween): To moves a Vector3 property or field of its target
// in a straight line over the frames; Kill stops the target's tweens.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
    public class TweenParms
    {
        internal readonly List<(string name, Vector3 end)> props = new List<(string, Vector3)>();

        /// <summary>
        /// Only Vector3 end values work in this stub, unlike HOTween, which also tweens other value
        /// types.
        /// </summary>
        public TweenParms Prop(string propName, object endVal)
        {
            props.Add((propName, (Vector3)endVal));
            return this;
        }
    }

    public static class HOTween
    {
        class Tween
        {
            public object target;
            public Action<Vector3> set;
            public Vector3 from, end;
            public float duration, elapsed;
        }

        class Runner : MonoBehaviour
        {
            void Update()
            {
                foreach (Tween t in tweens.ToArray())
                {
                    t.elapsed += Time.deltaTime;
                    float k = Math.Min(1, t.elapsed / t.duration);
                    t.set(t.from + (t.end - t.from) * k);
                    if (k >= 1) tweens.Remove(t);
                }
            }
        }

        static readonly List<Tween> tweens = new List<Tween>();
        static bool running;

        /// <summary>
        /// Returns nothing in this stub, unlike HOTween's To, which returns the Tweener it creates.
        /// </summary>
        public static void To(object target, float duration, TweenParms parms)
        {
            if (!running)
            {
                running = true;
                GameObject go = new GameObject("HOTween");
                go.AddComponent<Runner>();
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
            foreach (var (name, end) in parms.props)
            {
                var field = target.GetType().GetField(name);
                var property = target.GetType().GetProperty(name);
                Tween t = new Tween { target = target, end = end, duration = duration };
                t.from = (Vector3)(field != null ? field.GetValue(target) : property.GetValue(target));
                t.set = v => { if (field != null) field.SetValue(target, v); else property.SetValue(target, v); };
                tweens.Add(t);
            }
        }

        public static void Kill(object target)
        {
            tweens.RemoveAll(t => t.target == target);
        }
    }
}
