// Stand-in for the tweening library's ease-in curve.
using UnityEngine;

namespace Pixelplacement
{
    public static partial class Tween
    {
        public static AnimationCurve EaseIn { get; } = new AnimationCurve();
    }
}
