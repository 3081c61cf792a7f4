/*
 * Finds the SquirrelStrafe ability by its enum value and adds it to the Part1Rulebook and
 * Part1Modular categories, editing its AbilityInfo in place. Unlike the other helpers, it marks
 * the ability as not usable by the opponent while still turning off stacking.
 */
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Card;

using AbilityInfo = DiskCardGame.AbilityInfo;
using FullAbility = InscryptionAPI.Card.AbilityManager.FullAbility;

namespace GALROVIA.CardHelper
{
    public static class SquirrelStrafeRulebook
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
                // Matching on the enum value Ability.SquirrelStrafe does not depend on the info's
                // name string.
                if (fullAbility.Info.ability == Ability.SquirrelStrafe)
                {
                    target = fullAbility;
                    break;
                }
            }

            // If the ability is absent from BaseGameAbilities, nothing is changed.
            if (target == null)
            {
                return;
            }

            AbilityInfo info = target.Info;

            // Creating the list when it is null keeps the Contains calls below from failing.
            if (info.metaCategories == null)
            {
                info.metaCategories = new List<AbilityMetaCategory>();
            }

            // Adding each category only when missing keeps the list free of duplicates if Init
            // runs again.
            if (!info.metaCategories.Contains(AbilityMetaCategory.Part1Rulebook))
            {
                info.metaCategories.Add(AbilityMetaCategory.Part1Rulebook);
            }

            if (!info.metaCategories.Contains(AbilityMetaCategory.Part1Modular))
            {
                info.metaCategories.Add(AbilityMetaCategory.Part1Modular);
            }

            // 不允许敌人使用
            info.opponentUsable = false;

            // 不允许同一张生物多次获得同一个能力
            info.canStack = false;
        }
    }
}
