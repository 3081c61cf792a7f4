/*
 * Registers a card ability through InscryptionAPI and supplies its behaviour. At each turn end,
 * the holding card kills every creature on the board with Health below 2. For each kill, it deals
 * 1 damage to a random creature on the opposing side. The plugin's Awake runs Init, which builds
 * the AbilityInfo and stores the registration result in a static field. The behaviour reads its
 * Ability id from that field, so Init must run before any card uses the ability.
 */
using BepInEx;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace GALROVIA.Annihilation
{
    public static class AnnihilationAPI
    {
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Annihilation";
            info.rulebookName = "Annihilation";
            info.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };
            info.powerLevel = 5;
            info.opponentUsable = false;
            info.canStack = false;
            Texture icon = TextureHelper.GetImageAsTexture("GalroVia_Annihilation.png");
            // The rulebook description sits in a non-public field, so it is set by reflection. If
            // that field is not found, the description stays unset and registration still goes
            // ahead.
            FieldInfo descriptionField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.Instance | BindingFlags.NonPublic);
            if (descriptionField != null)
            {
                descriptionField.SetValue(info, "At the end of the turn, [creature] kills all creatures with less than 2 Health. For each creature killed this way, it deals 1 damage to an enemy.");
            }

            // The returned FullAbility is kept so that the behaviour's Ability property can report
            // its Id.
            ability = AbilityManager.Add("GALROVIA", info, typeof(AnnihilationBehaviour), icon);
        }
    }

    public class AnnihilationBehaviour : AbilityBehaviour
    {
        public static Ability ability;

        public override Ability Ability
        {
            get
            {
                return AnnihilationAPI.ability.Id;
            }
        }

        public override bool RespondsToTurnEnd(bool playerTurnEnd)
        {
            // The playerTurnEnd flag is ignored, so this fires at the end of both players' turns
            // while the card is alive and on the board.
            return Card != null && !Card.Dead && Card.OnBoard;
        }

        public override IEnumerator OnTurnEnd(bool playerTurnEnd)
        {
            yield return PreSuccessfulTriggerSequence();

            // The target list is a snapshot, and the loop re-checks each entry because earlier
            // kills and damage can change cards after the list is built.
            List<PlayableCard> targets = GetAnnihilationTargets();

            foreach (PlayableCard target in targets)
            {
                if (target == null || target.Dead || !target.OnBoard)
                {
                    continue;
                }

                // A target may have gained Health since the snapshot was taken, so the threshold
                // is tested again here.
                if (target.Health >= 2)
                {
                    continue;
                }

                yield return target.Die(false, Card);

                // Damage goes to a creature, never to the player. With three kills and no opposing
                // creatures, three cards die and nothing is damaged. The random pick can also land
                // on a card that is still waiting in the kill list.
                PlayableCard randomTarget = GetRandomOpposingCreature();
                if (randomTarget != null && !randomTarget.Dead && randomTarget.OnBoard)
                {
                    randomTarget.TakeDamage(1, Card);
                    yield return new WaitForSeconds(0.15f);
                }
            }

            // The scan includes this card itself, so at Health 1 it kills itself, and then the
            // learn step is skipped.
            if (!Card.Dead)
            {
                yield return LearnAbility(0f);
            }
        }

        private List<PlayableCard> GetAnnihilationTargets()
        {
            List<PlayableCard> result = new List<PlayableCard>();
            // The flag picks which side's slots are returned. Both sides are scanned here, so the
            // kill list covers every creature on the board.
            List<CardSlot> slots = new List<CardSlot>(BoardManager.Instance.GetSlots(true));
            slots.AddRange(BoardManager.Instance.GetSlots(false));

            foreach (CardSlot slot in slots)
            {
                if (slot == null || slot.Card == null)
                {
                    continue;
                }

                PlayableCard target = slot.Card;
                if (target.Dead || !target.OnBoard)
                {
                    continue;
                }

                if (target.Health < 2)
                {
                    result.Add(target);
                }
            }

            return result;
        }

        private PlayableCard GetRandomOpposingCreature()
        {
            List<PlayableCard> opponentCreatures = new List<PlayableCard>();
            // Passing Card.OpponentCard as the flag returns the slots of the side facing this
            // card's owner.
            List<CardSlot> slots = BoardManager.Instance.GetSlots(Card.OpponentCard);

            foreach (CardSlot slot in slots)
            {
                if (slot == null || slot.Card == null)
                {
                    continue;
                }

                PlayableCard target = slot.Card;
                if (target.Dead || !target.OnBoard)
                {
                    continue;
                }

                opponentCreatures.Add(target);
            }

            if (opponentCreatures.Count == 0)
                return null;

            // The integer overload of Range excludes its maximum, so the index always lies between
            // 0 and Count minus 1.
            return opponentCreatures[UnityEngine.Random.Range(0, opponentCreatures.Count)];
        }

    }

    [BepInPlugin("GALROVIA.Annihilation", "GALROVIA Annihilation", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        /// <summary>
        /// BepInEx calls this once when it loads the plugin, and that call is what registers the
        /// ability.
        /// </summary>
        private void Awake()
        {
            AnnihilationAPI.Init();
            Logger.LogInfo("GALROVIA Annihilation loaded.");
        }
    }
}
