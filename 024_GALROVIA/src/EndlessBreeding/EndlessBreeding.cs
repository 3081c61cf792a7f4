/*
 * Adds a sigil that, at each of the player's upkeeps, puts a weakened copy of its carrier into the
 * player's hand. OnUpkeep builds the copy with CreateCopyInfo, which clones the card info,
 * rebuilds its modifications and lowers attack, health and costs. HasDynamicStat, with its two
 * reflection helpers, checks whether a registered stat icon drives attack or health. Such a stat
 * is left as cloned instead of being reduced.
 */
using System.Collections.Generic;
using Pixelplacement;
using DiskCardGame;
using Sirenix.Utilities;
using UnityEngine;
using System.Linq;
using System.Collections;
using InscryptionAPI.Artifact;
using System.Reflection;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using InscryptionAPI.Regions;
using InscryptionAPI.Items;
using InscryptionAPI.Ascension;
using InscryptionAPI.Encounters;

namespace GALROVIA.EndlessBreeding;

public static class EndlessBreedingAPI
{
	public static AbilityManager.FullAbility ability;
	public static Ability EndlessBreedingAbility;

	public static void Init()
	{
		AbilityInfo endlessBreedingInfo = ScriptableObject.CreateInstance<AbilityInfo>();
		endlessBreedingInfo.name = "Endless Breeding";
		endlessBreedingInfo.rulebookName = "Endless Breeding";
		endlessBreedingInfo.metaCategories = new(){AbilityMetaCategory.Rulebook};
		endlessBreedingInfo.powerLevel = 3;
		endlessBreedingInfo.opponentUsable = false;
		endlessBreedingInfo.canStack = false;
		Texture endlessBreedingIcon = TextureHelper.GetImageAsTexture("GalroVia_EndlessBreeding.png");

		var rulebookDescriptionField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.Instance | BindingFlags.NonPublic);
		if (rulebookDescriptionField != null)
		{
			rulebookDescriptionField.SetValue(endlessBreedingInfo, "At the start of your turn, add a copy of this [creature] to your hand. The copy has reduced stats and costs.");
		}

		ability = AbilityManager.Add("GALROVIA", endlessBreedingInfo, typeof(EndlessBreedingBehaviour), endlessBreedingIcon);
		EndlessBreedingAbility = endlessBreedingInfo.ability;
	}
}

public class EndlessBreedingBehaviour : AbilityBehaviour
{
	public override Ability Ability => EndlessBreedingAPI.ability.Id;

	public override bool RespondsToUpkeep(bool playerUpkeep)
	{
		if (base.Card == null || base.Card.Dead || !base.Card.OnBoard)
		{
			return false;
		}

		if (base.Card.OpponentCard)
		{
			return false;
		}

		return playerUpkeep;
	}

	public override IEnumerator OnUpkeep(bool playerUpkeep)
	{
		if (base.Card == null || base.Card.Dead || !base.Card.OnBoard || base.Card.OpponentCard || !playerUpkeep)
		{
			yield break;
		}

		// The copy is built before the trigger sequence, so if it cannot be built the sigil does
		// not visibly trigger.
		CardInfo clone = CreateCopyInfo();
		
		if (clone == null) yield break;

		yield return PreSuccessfulTriggerSequence();

		// Rechecked because the card can die or leave the board while the trigger sequence runs.
		if (base.Card == null || base.Card.Dead || !base.Card.OnBoard)
		{
			yield break;
		}

		// Returns the camera to the default view, with short pauses on either side, before the
		// copy enters the hand.
		if (ViewManager.Instance.CurrentView != View.Default)
		{
			yield return new WaitForSeconds(0.2f);
			ViewManager.Instance.SwitchToView(View.Default, false, false);
			yield return new WaitForSeconds(0.2f);
		}

		yield return CardSpawner.Instance.SpawnCardToHand(clone, null);
		yield return LearnAbility(0.1f);
	}

	private CardInfo CreateCopyInfo()
	{
		if (base.Card == null || base.Card.Info == null) return null;

		CardInfo info = base.Card.Info.Clone() as CardInfo;

		if (info == null) return null;

		bool hasDynamicAttack = HasDynamicStat(base.Card.Info, true);
		bool hasDynamicHealth = HasDynamicStat(base.Card.Info, false);

		// Modifications are rebuilt from the source. Null and non-copyable ones are dropped, and
		// the rest keep everything but their attack and health adjustments. Those are zeroed so
		// the stat mods added below alone set the copy's stats.
		info.Mods = new List<CardModificationInfo>();

		if (base.Card.Info.Mods != null)
		{
			foreach (CardModificationInfo sourceMod in base.Card.Info.Mods)
			{
				if (sourceMod == null || sourceMod.nonCopyable)
				{
					continue;
				}

				CardModificationInfo copiedMod = (CardModificationInfo)sourceMod.Clone();
				copiedMod.attackAdjustment = 0;
				copiedMod.healthAdjustment = 0;
				info.Mods.Add(copiedMod);
			}
		}

		if (!hasDynamicAttack)
		{
			// Attack starts from the card's current on-board Attack, not its printed value. For
			// example, a card showing 3 whose clone reads Attack 1 gets target 2 and a +1 mod. A
			// card showing 0 stays at 0.
			int targetAttack = Mathf.Max(0, base.Card.Attack - 1);
			int attackAdjust = targetAttack - info.Attack;

			if (attackAdjust != 0)
			{
				CardModificationInfo attackMod = new CardModificationInfo();
				attackMod.attackAdjustment = attackAdjust;
				info.Mods.Add(attackMod);
			}
		}

		if (!hasDynamicHealth)
		{
			// Health needs the private baseHealth field. If it cannot be found, an error is logged
			// and null is returned, so no copy is spawned.
			var baseHealthField = HarmonyLib.AccessTools.Field(typeof(CardInfo), "baseHealth");

			if (baseHealthField == null)
			{
				Debug.LogError("[EndlessBreeding] 找不到 CardInfo.baseHealth 字段，无法创建副本。");
				return null;
			}

			int originalHealth = (int)baseHealthField.GetValue(base.Card.Info);

			// Unlike attack, health starts from the printed base plus the copyable mods' health
			// adjustments, so the card's current health on the board is not read.
			if (base.Card.Info.Mods != null)
			{
				foreach (CardModificationInfo sourceMod in base.Card.Info.Mods)
				{
					if (sourceMod == null || sourceMod.nonCopyable)
					{
						continue;
					}

					originalHealth += sourceMod.healthAdjustment;
				}
			}

			// Reduced by 2 with a floor of 1. For example, base 3 plus a +2 mod gives 5, then 3,
			// while a base of 2 gives 1.
			originalHealth = Mathf.Max(1, originalHealth - 2);

			int healthAdjust = originalHealth - info.Health;

			if (healthAdjust != 0)
			{
				CardModificationInfo healthMod = new CardModificationInfo();
				healthMod.healthAdjustment = healthAdjust;
				info.Mods.Add(healthMod);
			}
		}

		int currentBlood = info.BloodCost;
		int currentBones = info.BonesCost;

		// Blood cost drops by 1 and bones cost by 3, neither below 0. For example, 2 blood and 2
		// bones give adjustments of -1 and -2. This mod is added even when both adjustments are 0.
		CardModificationInfo costMod = new CardModificationInfo();
		costMod.bloodCostAdjustment = Mathf.Max(0, currentBlood - 1) - currentBlood;
		costMod.bonesCostAdjustment = Mathf.Max(0, currentBones - 3) - currentBones;
		info.Mods.Add(costMod);

		return info;
	}

	/// <summary>
	/// True when a registered stat icon that applies to the chosen stat (attack if checkAttack,
	/// else health) has its ability id among the card info's special triggered abilities. A card
	/// with none returns false without scanning the icons.
	/// </summary>
	private static bool HasDynamicStat(CardInfo cardInfo, bool checkAttack)
	{
		if (cardInfo == null) return false;

		List<SpecialTriggeredAbility> specials = GetSpecialTriggeredAbilities(cardInfo);

		if (specials.Count == 0) return false;

		foreach (InscryptionAPI.Card.StatIconManager.FullStatIcon statType in InscryptionAPI.Card.StatIconManager.AllStatIcons)
		{
			if (statType == null || statType.Info == null)
			{
				continue;
			}

			bool statAffected = checkAttack ? statType.Info.appliesToAttack : statType.Info.appliesToHealth;

			if (!statAffected)
			{
				continue;
			}

			if (specials.Contains(statType.AbilityId)) return true;
		}

		return false;
	}

	private static List<SpecialTriggeredAbility> GetSpecialTriggeredAbilities(CardInfo cardInfo)
	{
		// Walks the info's runtime type and each base type, reading only members declared at that
		// level, so inherited members are not re-read. Fields or getters that throw are skipped.
		List<SpecialTriggeredAbility> result = new List<SpecialTriggeredAbility>();

		if (cardInfo == null) return result;

		System.Type type = cardInfo.GetType();

		while (type != null)
		{
			FieldInfo[] fields = type.GetFields(
				BindingFlags.Instance |
				BindingFlags.Public |
				BindingFlags.NonPublic |
				BindingFlags.DeclaredOnly
			);

			foreach (FieldInfo field in fields)
			{
				object value;

				try
				{
					value = field.GetValue(cardInfo);
				}
				catch
				{
					continue;
				}

				AddSpecialAbilities(value, result);
			}

			PropertyInfo[] properties = type.GetProperties(
				BindingFlags.Instance |
				BindingFlags.Public |
				BindingFlags.NonPublic |
				BindingFlags.DeclaredOnly
			);

			foreach (PropertyInfo property in properties)
			{
				if (!property.CanRead || property.GetIndexParameters().Length != 0)
				{
					continue;
				}

				object value;

				try
				{
					value = property.GetValue(cardInfo, null);
				}
				catch
				{
					continue;
				}

				AddSpecialAbilities(value, result);
			}

			type = type.BaseType;
		}

		return result;
	}

	/// <summary>
	/// Accepts a single SpecialTriggeredAbility or any enumerable of them, ignoring other items and
	/// None. A value exposed by several members is added more than once, which the later Contains
	/// check tolerates.
	/// </summary>
	private static void AddSpecialAbilities(object value, List<SpecialTriggeredAbility> result)
	{
		if (value == null) return;

		if (value is SpecialTriggeredAbility)
		{
			SpecialTriggeredAbility special = (SpecialTriggeredAbility)value;

			if (special != SpecialTriggeredAbility.None) result.Add(special);

			return;
		}

		System.Collections.IEnumerable enumerable = value as System.Collections.IEnumerable;

		if (enumerable == null) return;

		foreach (object item in enumerable)
		{
			if (!(item is SpecialTriggeredAbility))
			{
				continue;
			}

			SpecialTriggeredAbility special = (SpecialTriggeredAbility)item;

			if (special != SpecialTriggeredAbility.None) result.Add(special);
		}
	}
}
