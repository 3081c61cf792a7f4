/*
 * Builds and registers a card ability whose behaviour class adds no logic of its own. The attack
 * redirection lives in a separate Harmony postfix that reads the stored registration. Init must
 * run before that postfix can match any card.
 */
using System.Reflection;
using UnityEngine;
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;

namespace GALROVIA.Random
{
    public static class RandomAPI
    {
        public static AbilityManager.FullAbility ability;
        public static Ability RandomAbility;

        public static void Init()
        {
            var abilityInfo = ScriptableObject.CreateInstance<AbilityInfo>();
            abilityInfo.name = "Random";
            abilityInfo.rulebookName = "Random";
            abilityInfo.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            abilityInfo.powerLevel = -1;
            abilityInfo.opponentUsable = false;
            abilityInfo.canStack = false;

            Texture tex = TextureHelper.GetImageAsTexture("GalroVia_Random.png", FilterMode.Point);

            // The description is set through reflection on a non-public field; if the field is not
            // found, the description is left unset.
            FieldInfo descField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
            if (descField != null)
                descField.SetValue(abilityInfo, "When [creature] attacks, its target is random.");

            // The returned registration is kept so both the behaviour and the postfix can read its
            // Id.
            ability = AbilityManager.Add("GALROVIA", abilityInfo, typeof(RandomBehaviour), tex);
            RandomAbility = abilityInfo.ability;
        }
    }

    public class RandomBehaviour : AbilityBehaviour
    {
        /// <summary>
        /// Reads the stored registration, so it is only valid after Init has run.
        /// </summary>
        public override Ability Ability => RandomAPI.ability.Id;
    }
}
