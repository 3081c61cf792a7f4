/*
 * Registers the Central Strike sigil, usable by either side, and patches
 * PlayableCard.GetOpposingSlots so a card bearing it also targets the central slot of the opposing
 * row. The behaviour only supplies the ability id. All targeting comes from the postfix, which
 * adds the central slot to whatever slots the game already computed and re-sorts them.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;
using System.Collections.Generic;
using HarmonyLib;
using System;
using System.Reflection;

namespace GALROVIA.CentralStrike
{
    public class CentralStrikeAPI
    {
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Central Strike";
            info.rulebookName = "Central Strike";
            info.powerLevel = 3;
            info.opponentUsable = true;
            info.canStack = false;
            Texture2D tex2D = TextureHelper.GetImageAsTexture("GalroVia_CentralStrike.png", FilterMode.Point);
            ability = AbilityManager.Add("GALROVIA", info, typeof(CentralStrikeBehaviour), tex2D);
            Texture2D pixTex = TextureHelper.GetImageAsTexture("GalroVia_CentralStrike_px.png", FilterMode.Point);
            if (pixTex != null)
            {
                info.pixelIcon = Sprite.Create(pixTex, new Rect(0f, 0f, pixTex.width, pixTex.height), new Vector2(0.5f, 0.5f));
            }
            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part3Rulebook
            };
            var field = typeof(AbilityInfo).GetField("rulebookDescription",
                BindingFlags.Instance | BindingFlags.NonPublic);
            if (field != null)
            {
                field.SetValue(info, "When [creature] attacks, it also attacks the center opposing space.");
            }
            // Only added when absent, so repeated Init calls keep one learned entry.
            if(!ProgressionData.Data.learnedAbilities.Contains(ability.Id))
                ProgressionData.Data.learnedAbilities.Add(ability.Id);
        }

    }

    public class CentralStrikeBehaviour : AbilityBehaviour
    {
        public override Ability Ability
        {
            get
            {
                return CentralStrikeAPI.ability.Id;
            }
        }
    }

    [HarmonyPatch(typeof(PlayableCard), "GetOpposingSlots")]
    public static class CentralStrikePatch
    {
        [HarmonyPostfix]
        public static void Postfix(PlayableCard __instance, ref List<CardSlot> __result)
        {
            // Cards without the sigil, cards off the board and calls with no computed slots keep
            // the original result.
            if (__instance == null || !__instance.HasAbility(CentralStrikeAPI.ability.Id) || __instance.Slot == null)
                return;

            if (__result == null)
                return;

            // An opponent card's opposing row is the player's slots, and the reverse.
            var opposingSlots = __instance.OpponentCard ? BoardManager.Instance.PlayerSlotsCopy : BoardManager.Instance.OpponentSlotsCopy;
            if (opposingSlots == null || opposingSlots.Count == 0)
                return;

            int count = opposingSlots.Count;
            int centralIndex;
            // An odd row has one exact middle (5 slots give index 2). An even row has two, and the
            // one nearer the attacker's own index is picked, with ties going to the lower. With 4
            // slots the middles are 1 and 2, so an attacker at 0 gets 1 and one at 3 gets 2.
            if (count % 2 == 1)
            {
                centralIndex = count / 2;
            }
            else
            {
                int lowerMiddle = count / 2 - 1;
                int upperMiddle = count / 2;
                int attackerIndex = __instance.Slot.Index;
                centralIndex = Math.Abs(attackerIndex - lowerMiddle) <= Math.Abs(attackerIndex - upperMiddle) ? lowerMiddle : upperMiddle;
            }

            CardSlot centralBoardSlot = opposingSlots[centralIndex];
            if (centralBoardSlot == null)
                return;

            // Contains keeps the central slot from being listed twice when it is already a target;
            // the sort then orders all targets by slot index.
            if (!__result.Contains(centralBoardSlot))
                __result.Add(centralBoardSlot);
            __result.Sort((CardSlot a, CardSlot b) => a.Index.CompareTo(b.Index));
        }
    }

}
