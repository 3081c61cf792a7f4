/*
 * Toggles Flying on the clicked card. Each activation adds a temporary modification that either
 * negates Flying, when the card currently has it, or grants it, when it does not.
 */
using System.Collections.Generic;   // 方法需要
using System.Collections;      // 方法需要
using UnityEngine;      // 类型（不含 Sprite/Texture）需要
using InscryptionAPI.Card;
using DiskCardGame;

namespace GALROVIA.Hover
{
    public class HoverBehaviour : ExtendedActivatedAbilityBehaviour
    {
        public override Ability Ability => HoverAPI.ability.Id;

        public override System.Collections.IEnumerator Activate()
        {
            if (Card == null || Card.Dead || !Card.OnBoard)
            {
                yield break;
            }

            yield return PreSuccessfulTriggerSequence();

            // Checked again because the trigger sequence yields, and the card may have died or
            // left the board in the meantime.
            if (Card == null || Card.Dead || !Card.OnBoard)
            {
                yield break;
            }

            CardModificationInfo mod = new CardModificationInfo();
            mod.singletonId = "GALROVIA_Hover_Toggle";

            // Example: a card that currently has Flying gets a mod with Flying in negateAbilities;
            // a card without it gets Flying in abilities.
            if (Card.HasAbility(Ability.Flying))
            {
                mod.negateAbilities = new List<Ability>
                {
                    Ability.Flying
                };
            }
            else
            {
                mod.abilities = new List<Ability>
                {
                    Ability.Flying
                };
            }

            Card.AddTemporaryMod(mod);

            // Re-rendered so the changed sigil shows on the card at once.
            Card.RenderCard();

            yield return LearnAbility(0.25f);
        }
    }
}
