// Stand-in for the tweening library's moves and turns (namespace Pixelplacement): each sets its end value at once.
using System;
using UnityEngine;

namespace Pixelplacement
{
    public static partial class Tween
    {
        public static AnimationCurve EaseInOut { get; } = new AnimationCurve();

        public static object Position(Transform target, Vector3 endValue, float duration, float delay, AnimationCurve easeCurve = null,
            LoopType loop = LoopType.None, Action startCallback = null, Action completeCallback = null, bool obeyTimescale = true)
        {
            startCallback?.Invoke();
            target.position = endValue;
            completeCallback?.Invoke();
            return null;
        }

        /// <summary>Turns by the amount given; the angles are kept as plain data, whatever the space.</summary>
        public static object Rotate(Transform target, Vector3 amount, Space space, float duration, float delay, AnimationCurve easeCurve = null,
            LoopType loop = LoopType.None, Action startCallback = null, Action completeCallback = null, bool obeyTimescale = true)
        {
            startCallback?.Invoke();
            target.localEulerAngles = target.localEulerAngles + amount;
            completeCallback?.Invoke();
            return null;
        }
    }
}
