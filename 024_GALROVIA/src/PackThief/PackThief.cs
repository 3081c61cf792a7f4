/*
 * Gives +1 Power and +1 Health to each Pack Thief card the player has whenever a consumable item
 * finishes activating. A Harmony postfix on ConsumableItemSlot.CompleteItemActivation collects the
 * player's living Pack Thief cards from the board and the hand, then buffs each one. A static
 * dictionary counts item uses per card. On every second use, the card named GALROVIA_RAT_EMPEROR
 * gets its buff as a mod on its CardInfo instead of a temporary one. PackThiefAPI.Init must run
 * first so that PackThiefAbility holds the registered id.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System.Collections.Generic;
using UnityEngine;
using HarmonyLib;
using Pixelplacement;

namespace GALROVIA.PackThief
{
    //偷包贼
    //每当有道具被使用时，获得+1/+1
    public static class PackThiefAPI
    {
        public static AbilityManager.FullAbility ability;
        public static Ability PackThiefAbility;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Pack Thief";
            info.rulebookName = "Pack Thief";
            info.metaCategories = new System.Collections.Generic.List<AbilityMetaCategory> { AbilityMetaCategory.Part1Modular };
            info.powerLevel = 3;
            info.opponentUsable = false;
            info.canStack = false;

            Texture tex = TextureHelper.GetImageAsTexture("GalroVia_PackThief.png");
            var rulebookDescField = typeof(AbilityInfo).GetField("rulebookDescription",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            if (rulebookDescField != null)
                rulebookDescField.SetValue(info, "Whenever a item is used, [creature] gains 1 Power and 1 Health."
                );
            ability = AbilityManager.Add("GALROVIA", info, typeof(PackThiefBehaviour), tex);
            // Copied from info after Add; the patch below matches cards by this value, so it stays
            // at its default until Init runs.
            PackThiefAbility = info.ability;
        }
    }

    /// <summary>
    /// Declares no triggers; the buff comes only from the Harmony patch below.
    /// </summary>
    public class PackThiefBehaviour : AbilityBehaviour
    {
        public override Ability Ability => PackThiefAPI.PackThiefAbility;
    }

    [HarmonyPatch(typeof(ConsumableItemSlot), nameof(ConsumableItemSlot.CompleteItemActivation))]
    public static class PackThiefConsumablePatch
    {
        // 记录每个 PackThief 卡牌消耗品的使用次数
        private static readonly Dictionary<PlayableCard, int> ConsumableCounts = new Dictionary<PlayableCard, int>();

        private const string RatEmperorName = "GALROVIA_RAT_EMPEROR";

        [HarmonyPostfix]
        public static void Postfix()
        {
            BoardManager boardManager = Singleton<BoardManager>.Instance;
            if (boardManager == null)
                return;

            // A HashSet, so each card is buffed at most once per item use.
            HashSet<PlayableCard> allCards = new HashSet<PlayableCard>();

            // 战场上己方 PackThief
            foreach (CardSlot slot in boardManager.AllSlots)
            {
                if (slot == null || slot.Card == null)
                    continue;

                PlayableCard card = slot.Card;
                // Only the player's living cards count; Pack Thief cards on the opponent's side
                // never grow.
                if (card.OpponentCard || card.Dead)
                    continue;

                if (card.HasAbility(PackThiefAPI.PackThiefAbility))
                    allCards.Add(card);
            }

            // 手牌中 PackThief
            PlayerHand hand = Singleton<PlayerHand>.Instance;
            if (hand != null)
            {
                foreach (PlayableCard card in hand.CardsInHand)
                {
                    if (card == null || card.Dead)
                        continue;

                    if (card.HasAbility(PackThiefAPI.PackThiefAbility))
                        allCards.Add(card);
                }
            }

            // 给每张 PackThief 添加 +1/+1
            foreach (PlayableCard card in allCards)
            {
                if (card == null || card.Info == null)
                    continue;

                // 更新使用次数
                if (!ConsumableCounts.TryGetValue(card, out int count))
                    count = 0;
                // The counter is static and keyed by card object, so it keeps counting across item
                // uses for as long as that object exists, whether the card is in the hand or on
                // the board.
                count++;
                ConsumableCounts[card] = count;

                // Example for the Rat Emperor: uses 1 and 3 give temporary mods, while uses 2 and
                // 4 go into Info.Mods. Every other Pack Thief card always gets the temporary mod.
                bool addPermanentMod = count % 2 == 0 && card.Info.name == RatEmperorName;

                CardModificationInfo mod = new CardModificationInfo();
                mod.attackAdjustment = 1;
                mod.healthAdjustment = 1;

                // 鼠王每使用两次道具时加永久 Mod，其余情况加临时 Mod。
                if (addPermanentMod)
                {
                    if (card.Info.Mods == null)
                        card.Info.Mods = new List<CardModificationInfo>();
                    // Info.Mods belongs to the card's CardInfo, so this buff is stored on the card
                    // data and not only on the current PlayableCard.
                    card.Info.Mods.Add(mod);
                }
                else
                {
                    card.AddTemporaryMod(mod);
                }
            }
            // 清理不再有效的引用（防止 Dead 的卡牌占用 Key）
            List<PlayableCard> toRemove = new List<PlayableCard>();
            foreach (KeyValuePair<PlayableCard, int> pair in ConsumableCounts)
            {
                // Unity's overloaded == treats destroyed card objects as null, so their entries
                // are collected here.
                if (pair.Key == null)
                    toRemove.Add(pair.Key);
            }
            // Removal happens after the loop because a Dictionary cannot be changed while it is
            // being enumerated.
            foreach (PlayableCard card in toRemove)
            {
                ConsumableCounts.Remove(card);
            }
        }
    }
}
