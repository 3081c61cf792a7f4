/*
 * Registers the Bone Strike ability with the Inscryption API. It builds an AbilityInfo, loads the
 * icon texture, and stores the returned FullAbility in a static field. BoneStrikeBehaviour reads
 * its Id from that field, so Init has to run before any card with the ability is used.
 */
using System.Reflection;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.BoneStrike
{
    public static class BoneStrikeAPI
    {
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();

            info.name = "Bone Strike";
            info.rulebookName = "Bone Strike";
            info.metaCategories = new System.Collections.Generic.List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };

            info.powerLevel = 5;
            info.opponentUsable = true;
            info.canStack = false;
            Texture texture = TextureHelper.GetImageAsTexture("GalroVia_Bone_Strike.png", FilterMode.Point);
            // The rulebook text is set by reflection because the field is looked up as non-public.
            // If the lookup fails, the ability still registers, but without a description.
            FieldInfo descriptionField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.Instance | BindingFlags.NonPublic);
            if (descriptionField != null)
            {
                descriptionField.SetValue(info, "When [creature] attacks, spend 1 Bone. For every 2 Bones spent, attack an additional time.");
            }

            ability = AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(BoneStrikeBehaviour),
                texture
            );
        }
    }
}
