/*
 * Builds and registers the Cache ability once at startup. Init fills an AbilityInfo, loads its
 * icon and passes both to AbilityManager.Add. The returned FullAbility is kept in a static field,
 * and CacheBehaviour reads its Id, so Init must run before any card with this ability is used.
 */
using System.Collections.Generic;
using System.Reflection;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.Cache
{
    public static class CacheAPI
    {
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();

            info.name = "Cache";
            info.rulebookName = "Cache";
            info.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            info.powerLevel = 4;
            info.opponentUsable = false;
            info.canStack = false;

            Texture tex = TextureHelper.GetImageAsTexture("GalroVia_Cache.png");

            // The rulebook text is written by reflection into a non-public instance field. If the
            // field is not found, the description is left unset and registration still goes ahead.
            FieldInfo rulebookDesc =
                typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.Instance | BindingFlags.NonPublic);

            if (rulebookDesc != null)
            {
                rulebookDesc.SetValue(info, "When [creature] kills a creature, gain a random item.");
            }

            // The ability is registered with the "GALROVIA" prefix, and its Id comes from this
            // result.
            ability = AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(CacheBehaviour),
                tex
            );
        }
    }
}
