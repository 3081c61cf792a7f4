/*
 * Registers a "Vampire" card ability with the Inscryption API. It builds an AbilityInfo for the
 * Part 1 rulebook and modular pools, loads its icon and sets the rulebook text. The result goes
 * into a static field. VampireBehaviour reads its Id from that field, so Init must run before any
 * card with the ability triggers.
 */
using System.Collections.Generic;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;
using DiskCardGame;

namespace GALROVIA.Vampire
{
    public static class VampireAPI
    {
        /// <summary>
        /// Stays null until Init runs. Reading VampireBehaviour.Ability before then throws.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Vampire";
            info.rulebookName = "Vampire";
            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };
            info.powerLevel = 3;
            info.opponentUsable = true;

            Texture tex = TextureHelper.GetImageAsTexture("GalroVia_Vampire.png", FilterMode.Point);

            // The description is written to the non-public instance field by reflection. If the
            // lookup finds no such field, the text is left unset and nothing throws.
            System.Reflection.FieldInfo descField =
                typeof(AbilityInfo).GetField("rulebookDescription",
                    System.Reflection.BindingFlags.Instance |
                    System.Reflection.BindingFlags.NonPublic);
            if (descField != null)
            {
                descField.SetValue(info, "When [creature] deals damage, it heals 1 damage.");
            }

            // Binds the info and icon to VampireBehaviour under the "GALROVIA" prefix and yields
            // the Id the behaviour reports.
            ability = AbilityManager.Add("GALROVIA", info, typeof(VampireBehaviour), tex);
        }
    }
}
