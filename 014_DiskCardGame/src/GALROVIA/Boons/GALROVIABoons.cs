/*
 * Defines four custom boons and one behaviour class that serves all of them by checking each
 * boon's type. Register creates the boons through BoonManager and stores their IDs in static
 * fields; GalroViaBoonBehaviour and GetWeight compare against these fields, which hold nothing
 * meaningful until Register runs. Oak, BonesCarnival and Gnome act before battle, adding a
 * Squirrel, 4 bones or a terrain card. Grave places a grave card where a friendly card died in
 * combat, at most once per battle unless placement fails. Terrain cards come from a pool set by
 * SetTerrainPool and are dealt from a bucket shuffled with the save's random seed, which every
 * draw advances.
 */
using DiskCardGame;
using InscryptionAPI.Boons;
using InscryptionAPI.Helpers;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GALROVIA.Boons
{
    public class GalroViaBoonBehaviour : BoonBehaviour
    {
        /// <summary>
        /// Only the three pre-battle boons respond here. Grave works through the death and cleanup
        /// hooks instead.
        /// </summary>
        public override bool RespondsToPreBoonActivation()
        {
            if (this.boon == null || this.boon.boon == null)
                return false;

            return this.boon.boon.type == GalroViaBoons.Oak
                || this.boon.boon.type == GalroViaBoons.BonesCarnival
                || this.boon.boon.type == GalroViaBoons.Gnome;
        }

        /// <summary>
        /// Each branch plays the boon animation and then grants its reward. For Gnome the card is
        /// drawn first, so an empty pool means no animation plays.
        /// </summary>
        public override IEnumerator OnPreBoonActivation()
        {
            if (this.boon == null || this.boon.boon == null)
                yield break;

            if (this.boon.boon.type == GalroViaBoons.Oak)
            {
                yield return PlayBoonAnimation();
                PlayableCard squirrel = CardSpawner.SpawnPlayableCard(CardLoader.GetCardByName("Squirrel"));
                yield return Singleton<PlayerHand>.Instance.AddCardToHand(squirrel, Vector3.zero, 0.25f);
                yield break;
            }

            if (this.boon.boon.type == GalroViaBoons.BonesCarnival)
            {
                yield return PlayBoonAnimation();
                yield return Singleton<ResourcesManager>.Instance.AddBones(4, null);
                yield break;
            }

            if (this.boon.boon.type == GalroViaBoons.Gnome)
            {
                // Drawing removes a card from the bucket and advances the save seed, even if
                // spawning fails afterwards.
                CardInfo terrainCard = GetRandomTerrainCard();
                if (terrainCard == null)
                    yield break;

                yield return PlayBoonAnimation();

                PlayableCard spawnedCard = CardSpawner.SpawnPlayableCard(terrainCard);
                if (spawnedCard == null)
                    yield break;

                yield return Singleton<PlayerHand>.Instance.AddCardToHand(spawnedCard, Vector3.zero, 0.25f);
                yield break;
            }
        }

        private CardInfo GetRandomTerrainCard()
        {
            return GalroViaBoons.GetRandomTerrainCard();
        }

        /// <summary>
        /// Set just before the grave is placed. It is cleared in post-battle cleanup, or when
        /// placement leaves the slot empty.
        /// </summary>
        private bool usedThisBattle;

        /// <summary>
        /// Only a Grave boon not yet used this battle responds, and only for a player's card killed
        /// in combat that is neither Terrain nor Pelt. OnOtherCardDie checks most of these
        /// conditions again before it acts.
        /// </summary>
        public override bool RespondsToOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            if (this.boon == null || this.boon.boon == null)
                return false;

            if (this.boon.boon.type != GalroViaBoons.Grave)
                return false;

            if (usedThisBattle)
                return false;

            if (card == null || deathSlot == null)
            {
                return false;
            }

            if (!fromCombat)
                return false;

            if (card.OpponentCard)
                return false;

            if (card.Info == null)
                return false;
            
            if (card.Info.HasTrait(Trait.Terrain) || card.Info.HasTrait(Trait.Pelt))
            {
                return false;
            }

            return true;
        }

        public override IEnumerator OnOtherCardDie(PlayableCard card, CardSlot deathSlot, bool fromCombat, PlayableCard killer)
        {
            if (card == null || card.Info == null || deathSlot == null)
            {
                yield break;
            }

            if (this.boon == null || this.boon.boon == null)
                yield break;

            if (this.boon.boon.type != GalroViaBoons.Grave)
                yield break;

            if (usedThisBattle)
                yield break;

            if (card.Info.HasTrait(Trait.Terrain) || card.Info.HasTrait(Trait.Pelt))
            {
                yield break;
            }

            // After a half-second wait the slot is checked again. A living card that now occupies
            // it cancels the grave, but a dead card still in the slot does not.
            yield return new WaitForSeconds(0.5f);

            // The slot might have been destroyed/cleaned up by now.
            if (deathSlot == null)
                yield break;

            if (deathSlot.Card != null && !deathSlot.Card.Dead)
            {
                yield break;
            }

            // If no grave card is returned, the boon stays unused and can trigger on a later
            // death.
            CardInfo graveCard = CardLoader.GetCardByName("GALROVIA_GRAVE");
            if (graveCard == null)
                yield break;

            // Set before the animation and placement yields, so a second death during them is
            // turned away by RespondsToOtherCardDie.
            usedThisBattle = true;

            yield return PlayBoonAnimation();
            yield return BoardManager.Instance.CreateCardInSlot(graveCard, deathSlot, 0.15f, true);

            // If the grave could not be placed, the boon may trigger again this battle.
            if (deathSlot.Card == null)
            {
                usedThisBattle = false;
                yield break;
            }
        }

        /// <summary>
        /// Grave responds to cleanup only to clear its once-per-battle flag.
        /// </summary>
        public override bool RespondsToPostBattleCleanup()
        {
            if (this.boon == null || this.boon.boon == null)
                return false;

            return this.boon.boon.type == GalroViaBoons.Grave;
        }

        public override IEnumerator OnPostBattleCleanup()
        {
            if (this.boon != null && this.boon.boon != null && this.boon.boon.type == GalroViaBoons.Grave)
            {
                usedThisBattle = false;
            }

            yield break;
        }
    }

    public static class GalroViaBoons
    {
        public static BoonData.Type Oak;
        public static BoonData.Type BonesCarnival;
        public static BoonData.Type Grave;
        public static BoonData.Type Gnome;

        /// <summary>
        /// Weights are relative. With all four boons in the pool the total is 290, so Grave is the
        /// first pick about 100 times in 290; a weight of zero or less removes a boon from
        /// SelectWeightedBoons.
        /// </summary>
        public static int GraveWeight = 100;
        public static int GnomeWeight = 75;
        public static int BonesCarnivalWeight = 75;
        public static int OakWeight = 40;

        /// <summary>
        /// Any type that is not one of the four gets 0, which makes it unselectable.
        /// </summary>
        public static int GetWeight(BoonData.Type type)
        {
            if (type == Oak)           return OakWeight;
            if (type == BonesCarnival) return BonesCarnivalWeight;
            if (type == Grave)         return GraveWeight;
            if (type == Gnome)         return GnomeWeight;
            return 0;
        }

        /// <summary>
        /// terrainPool holds the full set, and remainingTerrainCards is the shuffled bucket that
        /// draws consume.
        /// </summary>
        private static List<CardInfo> terrainPool = new List<CardInfo>();
        private static List<CardInfo> remainingTerrainCards = new List<CardInfo>();

        /// <summary>
        /// Clears any previously registered pool.
        /// </summary>
        public static void SetTerrainPool(List<CardInfo> cards)
        {
            // The caller's list is not kept, and null entries are dropped. Clearing the bucket
            // makes the next draw refill it from the new pool.
            terrainPool = new List<CardInfo>();
            remainingTerrainCards.Clear();
            if (cards == null)
                return;

            foreach (CardInfo card in cards)
            {
                if (card == null) continue;
                terrainPool.Add(card);
            }
        }

        /// <summary>
        /// Returns null when the pool is empty or there is no save file. Cards are drawn without
        /// replacement: with a pool of A, B and C, each comes out once before the bucket refills
        /// and is reshuffled.
        /// </summary>
        public static CardInfo GetRandomTerrainCard()
        {
            if (terrainPool == null || terrainPool.Count == 0)
            {
                return null;
            }

            if (SaveManager.SaveFile == null)
                return null;

            // Refill and shuffle when the run bucket has been exhausted.
            if (remainingTerrainCards.Count == 0)
            {
                remainingTerrainCards = new List<CardInfo>();
                foreach (CardInfo card in terrainPool)
                {
                    if (card == null) continue;
                    remainingTerrainCards.Add(card);
                }

                if (remainingTerrainCards.Count == 0)
                    return null;

                // The shuffle uses the seed at refill time, so equal seeds give equal orders.
                int currentSeed = SaveManager.SaveFile.GetCurrentRandomSeed();
                ShuffleTerrainCards(remainingTerrainCards, currentSeed);
            }

            // Draw from the front of the shuffled bucket until it empties.
            CardInfo selectedCard = remainingTerrainCards[0];
            remainingTerrainCards.RemoveAt(0);
            // Each draw adds one to the save seed, so the next refill sees a different seed.
            AdvanceRandomSeed();
            return selectedCard;
        }

        /// <summary>
        /// Swaps from the last index down, and each step seeds SeededRandom.Range with seed + i.
        /// For three cards, i = 2 uses seed + 2, then i = 1 uses seed + 1.
        /// </summary>
        private static void ShuffleTerrainCards(List<CardInfo> cards, int seed)
        {
            if (cards == null || cards.Count <= 1)
                return;

            for (int i = cards.Count - 1; i > 0; i--)
            {
                int swapIndex = SeededRandom.Range(0, i + 1, seed + i);
                CardInfo temp = cards[i];
                cards[i] = cards[swapIndex];
                cards[swapIndex] = temp;
            }
        }

        /// <summary>
        /// This is the same randomSeed field that SelectWeightedBoons advances. Nothing happens
        /// when the save or the field is missing.
        /// </summary>
        private static void AdvanceRandomSeed()
        {
            if (SaveManager.SaveFile == null)
                return;

            System.Reflection.FieldInfo seedField = typeof(SaveFile).GetField("randomSeed", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (seedField == null)
                return;

            int currentSeed = (int)seedField.GetValue(SaveManager.SaveFile);
            seedField.SetValue(SaveManager.SaveFile, currentSeed + 1);
        }

        /// <summary>
        /// Must run before GetWeight or any behaviour check can match a boon; the plugin's Awake
        /// calls it. Icons and art are loaded from images in this assembly.
        /// </summary>
        public static void Register()
        {
            System.Reflection.Assembly assembly = typeof(GalroViaBoons).Assembly;

            Oak = BoonManager.New(
                "GALROVIA",
                "Oak",
                typeof(GalroViaBoonBehaviour),
                "Add 1 Squirrel to your hand.",
                TextureHelper.GetImageAsTexture("GALROVIA_Boon_Oak_Icon.png", assembly),
                TextureHelper.GetImageAsTexture("GALROVIA_Boon_Oak_Art.png", assembly)
            ).Id;
            // Adds the boon to the Part 1 rulebook; each of the four boons gets the same call.
            BoonManager.AddRuleBookCategories(Oak, AbilityMetaCategory.Part1Rulebook);

            BonesCarnival = BoonManager.New(
                "GALROVIA",
                "BonesCarnival",
                typeof(GalroViaBoonBehaviour),
                "Gain 4 Bones.",
                TextureHelper.GetImageAsTexture("GALROVIA_Boon_BonesCarnival_Icon.png", assembly),
                TextureHelper.GetImageAsTexture("GALROVIA_Boon_BonesCarnival_Art.png", assembly)
            ).Id;
            BoonManager.AddRuleBookCategories(BonesCarnival, AbilityMetaCategory.Part1Rulebook);

            // Stored as Grave but registered under the name Cenotaph.
            Grave = BoonManager.New(
                "GALROVIA",
                "Cenotaph",
                typeof(GalroViaBoonBehaviour),
                "Once per battle, when a friendly card dies, create a Grave in its place.",
                TextureHelper.GetImageAsTexture("GALROVIA_Boon_Grave_Icon.png", assembly),
                TextureHelper.GetImageAsTexture("GALROVIA_Boon_Grave_Art.png", assembly)
            ).Id;
            BoonManager.AddRuleBookCategories(Grave, AbilityMetaCategory.Part1Rulebook);

            Gnome = BoonManager.New(
                "GALROVIA",
                "Gnome",
                typeof(GalroViaBoonBehaviour),
                "Add 1 random Terrain card to your hand.",
                TextureHelper.GetImageAsTexture("GALROVIA_Boon_Gnome_Icon.png", assembly),
                TextureHelper.GetImageAsTexture("GALROVIA_Boon_Gnome_Art.png", assembly)
            ).Id;
            BoonManager.AddRuleBookCategories(Gnome, AbilityMetaCategory.Part1Rulebook);
        }
    }
}
