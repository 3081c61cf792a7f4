// Stand-in for the tweening library the game ships (namespace Pixelplacement): a tween sets its end value at once.
using System;
using UnityEngine;

namespace Pixelplacement
{
    public static partial class Tween
    {
        public enum LoopType { None, Loop, PingPong }
        public static AnimationCurve EaseOut { get; } = new AnimationCurve();

        public static object LocalRotation(Transform target, Vector3 endValue, float duration, float delay, AnimationCurve easeCurve = null,
            LoopType loop = LoopType.None, Action startCallback = null, Action completeCallback = null, bool obeyTimescale = true)
        {
            target.localEulerAngles = endValue;
            completeCallback?.Invoke();
            return null;
        }
    }
}
