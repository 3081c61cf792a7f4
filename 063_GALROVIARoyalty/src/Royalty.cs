/*
 * Defines an attack stat that grows with the number of distinct tribes on the board. Init
 * registers the icon once at load and keeps its id in a static field, which IconType returns to
 * the game. GetStatValues collects tribe names from both sides' slots into one set through
 * AddTribe and turns the set's size into the attack value.
 */
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Helpers;
using InscryptionAPI.Card;
using UnityEngine;

namespace GALROVIA.Royalty
{
    public class Royalty : VariableStatBehaviour
    {
        public static SpecialStatIcon iconType;

        public static void Init()
        {
            StatIconInfo statIcon = ScriptableObject.CreateInstance<StatIconInfo>();
            statIcon.rulebookName = "Royalty";
            statIcon.rulebookDescription = "This creature's attack is determined by the number of different tribes present on the board.";
            statIcon.iconGraphic = TextureHelper.GetImageAsTexture("royalty.png");
            statIcon.SetPixelIcon(TextureHelper.GetImageAsTexture("royalty_px.png"));
            statIcon.metaCategories = new List<DiskCardGame.AbilityMetaCategory>(){DiskCardGame.AbilityMetaCategory.Part1Rulebook};
            statIcon.appliesToAttack = true;
            statIcon.appliesToHealth = false;
            // The id returned by StatIconManager.Add links cards carrying this icon to the Royalty
            // behaviour.
            iconType = StatIconManager.Add("GALROVIA", statIcon, typeof(Royalty)).Id;
        }

        protected override SpecialStatIcon IconType => iconType;

        protected override int[] GetStatValues()
        {
            // A set, so a tribe seen on several cards or on both sides counts once.
            HashSet<string> tribes = new HashSet<string>();
            var playerSlots = Singleton<BoardManager>.Instance.GetSlots(true);
            var opponentSlots = Singleton<BoardManager>.Instance.GetSlots(false);

            foreach (var slot in playerSlots)
            {
                AddTribe(slot, tribes);
            }
            foreach (var slot in opponentSlots)
            {
                AddTribe(slot, tribes);
            }

            int tribeCount = tribes.Count;
            int bonus = tribeCount; // Default bonus is same as the tribe count

            // A card-level "GALROVIA.RoyaltyBonus" property replaces the default bonus, so a value
            // of zero leaves just the tribe count.
            int? customBonus = PlayableCard.Info.GetExtendedPropertyAsInt("GALROVIA.RoyaltyBonus");
            if (customBonus != null)
                bonus = customBonus.Value;

            // With no property the attack is twice the tribe count, e.g. three tribes give 3 + 3 =
            // 6; the second entry is health, left at 0.
            return new int[]{tribeCount + bonus, 0};
        }

        private void AddTribe(CardSlot slot, HashSet<string> tribes)
        {
            if (slot.Card == null)
                return;

            // All tribeless cards share one NONE entry, so two tribeless cards plus a card with
            // one tribe count as 2.
            if (slot.Card.Info.tribes == null || slot.Card.Info.tribes.Count == 0)
                tribes.Add("NONE");
            else
                foreach (var tribe in slot.Card.Info.tribes)
                    tribes.Add(tribe.ToString());
        }
    }
}
