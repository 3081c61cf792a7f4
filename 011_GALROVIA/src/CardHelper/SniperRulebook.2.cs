/*
 * Does the same edit as the Sentry helper, but for the base-game ability named "Sniper". It adds
 * the Part1Rulebook and Part1Modular categories in place on the shared AbilityInfo, sets it
 * opponent-usable and turns off stacking. If no ability carries that exact name, the method
 * returns and nothing changes.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using System.Collections.Generic;
using UnityEngine;

using AbilityInfo = DiskCardGame.AbilityInfo;
using FullAbility = InscryptionAPI.Card.AbilityManager.FullAbility;

namespace GALROVIA.CardHelper
{
    public static class SniperRulebook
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
                // The match is on Info.name, not the enum, and the first hit ends the loop.
                if (fullAbility.Info.name == "Sniper")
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
            // A missing category list is created so the Contains checks that follow are valid.
            if (info.metaCategories == null)
            {
                info.metaCategories = new List<AbilityMetaCategory>();
            }
            // Each add is guarded so calling Init more than once adds no duplicate categories.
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
