/*
 * Finds the base-game ability whose info name is the string "Sentry" and edits its AbilityInfo in
 * place. It adds the Part1Rulebook and Part1Modular categories, lets the opponent use the ability
 * and turns off stacking. Because the match is on a name string rather than the Ability enum, any
 * other name leaves everything unchanged.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using System.Collections.Generic;
using UnityEngine;

using AbilityInfo = DiskCardGame.AbilityInfo;
using FullAbility = InscryptionAPI.Card.AbilityManager.FullAbility;

namespace GALROVIA.CardHelper
{
    public static class SentryRulebook
    {
        public static void Init()
        {
            FullAbility target = null;
            foreach (FullAbility fullAbility in AbilityManager.BaseGameAbilities)
            {
                if (fullAbility == null || fullAbility.Info == null)
                {
                    continue;
                }
                // The first entry with this exact, case-sensitive name wins, and the search stops
                // there.
                if (fullAbility.Info.name == "Sentry")
                {
                    target = fullAbility;
                    break;
                }
            }

            if (target == null)
            {
                return;
            }

            AbilityInfo info = target.Info;
            // A null category list is replaced by an empty one first, so the two Contains checks
            // below never run on null.
            if (info.metaCategories == null)
            {
                info.metaCategories = new List<AbilityMetaCategory>();
            }
            // Each category is added only if absent, which keeps repeated Init calls idempotent.
            if (!info.metaCategories.Contains(AbilityMetaCategory.Part1Rulebook))
            {
                info.metaCategories.Add(AbilityMetaCategory.Part1Rulebook);
            }
            if (!info.metaCategories.Contains(AbilityMetaCategory.Part1Modular))
            {
                info.metaCategories.Add(AbilityMetaCategory.Part1Modular);
            }
            info.opponentUsable = true;
            info.canStack = false;
        }
    }
}
