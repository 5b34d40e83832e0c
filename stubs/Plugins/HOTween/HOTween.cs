// Stand-in for the HOTween plugin (Holoville.HOTween): HOTween.To moves a target's property or field from its
// current value to the given one over the engine's frame clock (Time.deltaTime), driven by one MonoBehaviour.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
    /// <summary>
    /// Only two ease types exist in this stub, where HOTween offers many more.
    /// </summary>
    public enum EaseType
    {
        Linear,
        EaseInQuad,
    }

    /// <summary>Tween settings, chained: the properties to move and the ease.</summary>
    public class TweenParms
    {
        /// <summary>
        /// Only Prop and Ease are kept in this stub; HOTween's TweenParms also offers delays, loops
        /// and completion callbacks, none of which exist here.
        /// </summary>
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal EaseType easeType = EaseType.Linear;

        public TweenParms Prop(string propName, object endValue)
        {
            props.Add(new KeyValuePair<string, object>(propName, endValue));
            return this;
        }

        public TweenParms Ease(EaseType easeType)
        {
            this.easeType = easeType;
            return this;
        }
    }

    public class HOTween
    {
        /// <summary>Starts moving the target's named members to the end values over duration seconds.</summary>
        public static void To(object target, float duration, TweenParms parms)
        {
            // HOTween.To returns a Tweener that can be paused or killed; this stub returns
            // nothing, so a started tween can't be stopped or awaited.
            foreach (KeyValuePair<string, object> prop in parms.props)
                HOTweenDriver.Add(new HOTweenDriver.Tween(target, prop.Key, prop.Value, duration, parms.easeType));
        }
    }

    /// <summary>Runs the tweens each frame; created on the first tween.</summary>
    public class HOTweenDriver : MonoBehaviour
    {
        internal class Tween
        {
            readonly object target;
            readonly PropertyInfo property;
            readonly FieldInfo field;
            readonly object startValue;
            readonly object endValue;
            readonly float duration;
            readonly EaseType easeType;
            float elapsed;

            public Tween(object target, string name, object endValue, float duration, EaseType easeType)
            {
                this.target = target;
                this.endValue = endValue;
                this.duration = duration;
                this.easeType = easeType;
                const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
                property = target.GetType().GetProperty(name, flags);
                if (property == null)
                    field = target.GetType().GetField(name, flags);
                if (property == null && field == null)
                    throw new ArgumentException("HOTween: " + target.GetType().Name + " has no member " + name);
                startValue = property != null ? property.GetValue(target, null) : field.GetValue(target);
            }

            /// <summary>Advances by dt seconds; true when the tween has reached its end.</summary>
            public bool Step(float dt)
            {
                if (target is UnityEngine.Object unityObject && unityObject == null)
                    return true;
                elapsed += dt;
                float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
                float eased = easeType == EaseType.EaseInQuad ? t * t : t;
                object value = Interpolate(startValue, endValue, eased);
                if (property != null) property.SetValue(target, value, null);
                else field.SetValue(target, value);
                return t >= 1f;
            }

            static object Interpolate(object from, object to, float t)
            {
                if (to is Color toColor) return Color.Lerp((Color)from, toColor, t);
                if (to is Vector3 toV3) return Vector3.Lerp((Vector3)from, toV3, t);
                if (to is Vector2 toV2) return Vector2.Lerp((Vector2)from, toV2, t);
                if (to is float toF) return Mathf.Lerp(Convert.ToSingle(from), toF, t);
                if (to is int toI) return (int)Math.Round(Mathf.Lerp(Convert.ToSingle(from), toI, t));
                // Any type other than these five jumps straight to the end value on the last step
                // in this stub, whereas HOTween also tweens other types such as Quaternion and
                // Rect.
                return t >= 1f ? to : from;
            }
        }

        static HOTweenDriver s_driver;
        readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (s_driver == null)
            {
                GameObject go = new GameObject("HOTween");
                DontDestroyOnLoad(go);
                s_driver = go.AddComponent<HOTweenDriver>();
            }
            s_driver.tweens.Add(tween);
        }

        void Update()
        {
            float dt = Time.deltaTime;
            for (int i = 0; i < tweens.Count; i++)
            {
                if (tweens[i].Step(dt))
                {
                    tweens.RemoveAt(i);
                    i--;
                }
            }
        }
    }
}
