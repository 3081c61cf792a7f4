/*
 * After TextDisplayer.ShowMessage runs, recolors its private text mesh with
 * DialogueColorAPI.CurrentColor when one is set.
 */
using System.Reflection;
using HarmonyLib;
using DiskCardGame;

namespace GALROVIA.Dialogue
{
    [HarmonyPatch(
        typeof(DiskCardGame.TextDisplayer),
        "ShowMessage"
    )]
    public static class TextDisplayerColorPatch
    {
        [HarmonyPostfix]
        public static void Postfix(
            DiskCardGame.TextDisplayer __instance)
        {
            // No color set means the text is left as the game drew it.
            if (!DialogueColorAPI.CurrentColor.HasValue)
            {
                return;
            }

            // The field and its color property are found by reflection on every call; if either is
            // absent, not writable or null, the postfix returns and the text keeps its color.
            FieldInfo textMeshField =
                AccessTools.Field(
                    typeof(DiskCardGame.TextDisplayer),
                    "textMesh"
                );

            if (textMeshField == null)
            {
                return;
            }

            object textMesh = textMeshField.GetValue(__instance);

            if (textMesh == null)
            {
                return;
            }

            PropertyInfo colorProperty =
                textMesh.GetType().GetProperty("color");

            if (colorProperty != null && colorProperty.CanWrite)
            {
                colorProperty.SetValue(
                    textMesh,
                    DialogueColorAPI.CurrentColor.Value
                );
            }
        }
    }
}
