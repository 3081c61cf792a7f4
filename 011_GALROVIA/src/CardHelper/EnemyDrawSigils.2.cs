/*
 * Makes four base-game draw sigils usable by the opponent and adds them to the Part1Modular
 * category: draw-copy, bees-on-hit, draw-copy-on-death and draw-ant. Init runs EnableEnemy once
 * per ability. EnableEnemy edits the shared AbilityInfo in place and also turns stacking off.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using System.Collections.Generic;
using UnityEngine;

using AbilityInfo = DiskCardGame.AbilityInfo;
using FullAbility = InscryptionAPI.Card.AbilityManager.FullAbility;

namespace GALROVIA.CardHelper
{
    public static class EnemyDrawSigils
    {
        public static void Init()
        {
            EnableEnemy(Ability.DrawCopy);
            EnableEnemy(Ability.BeesOnHit);
            EnableEnemy(Ability.DrawCopyOnDeath);
            EnableEnemy(Ability.DrawAnt);
        }

        /// <summary>
        /// Finds the first entry in AbilityManager.BaseGameAbilities whose Info.ability matches,
        /// skipping null entries and entries with null Info. If nothing matches, it returns and
        /// changes nothing.
        /// </summary>
        private static void EnableEnemy(Ability ability)
        {
            FullAbility target = null;
            foreach (FullAbility fullAbility in AbilityManager.BaseGameAbilities)
            {
                if (fullAbility == null || fullAbility.Info == null)
                {
                    continue;
                }
                if (fullAbility.Info.ability == ability)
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
            if (info.metaCategories == null)
            {
                info.metaCategories = new List<AbilityMetaCategory>();
            }
            // The Contains check means running Init twice leaves Part1Modular in the list only
            // once.
            if (!info.metaCategories.Contains(AbilityMetaCategory.Part1Modular))
            {
                info.metaCategories.Add(AbilityMetaCategory.Part1Modular);
            }
            info.opponentUsable = true;
            info.canStack = false;
        }
    }
}
