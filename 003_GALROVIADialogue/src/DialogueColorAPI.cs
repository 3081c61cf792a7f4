/*
 * Optional dialogue text color, applied by the ShowMessage postfix while set.
 */
using UnityEngine;

namespace GALROVIA.Dialogue
{
    public static class DialogueColorAPI
    {
        public static Color? CurrentColor;
    }
}
