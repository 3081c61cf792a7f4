/*
 * Adds a card ability that hits the opposing card at upkeep and grows stronger the more its owner
 * has attacked that card. Plugin startup applies the Harmony patches and then registers the
 * ability through DeathRollAPI. The patch runs before each slot attack and adds one to a
 * per-target count held by the attacker's DeathRollBehaviour. At upkeep, the behaviour reads that
 * count and deals one plus the count in 1-damage hits. The static ability field is shared by all
 * three parts, so Init must run before any card with the ability attacks or triggers.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.DeathRoll;

// ---------------------------------------------------------------------------
// API: register the ability with its icon and rulebook text.
// ---------------------------------------------------------------------------
public static class DeathRollAPI
{
    /// <summary>
    /// Set only by Init. The Ability property and the patch both read its Id, so either one would
    /// fail if Init had not run yet.
    /// </summary>
    public static AbilityManager.FullAbility ability;

    public static void Init()
    {
        var info = ScriptableObject.CreateInstance<AbilityInfo>();
        info.name = "Death Roll";
        info.rulebookName = "Death Roll";
        info.metaCategories = new List<AbilityMetaCategory>
        { AbilityMetaCategory.Part1Rulebook, AbilityMetaCategory.Part1Modular };
        info.powerLevel = 4;
        info.opponentUsable = false;

        var tex = TextureHelper.GetImageAsTexture("GALROVIA_DeathRoll.png", FilterMode.Point);

        // The rulebook description is written through reflection on a non-public field. If the
        // field is not found, registration goes ahead with no description.
        var rbField = typeof(AbilityInfo).GetField("rulebookDescription",
            BindingFlags.Instance | BindingFlags.NonPublic);
        if (rbField != null)
            rbField.SetValue(info, "At the start of the turn, [creature] " +
                "deals 1 damage to the card opposite it, repeated for each " +
                "time it has attacked.");

        ability = AbilityManager.Add("GALROVIA", info,
            typeof(DeathRollBehaviour), tex);
    }
}

// ---------------------------------------------------------------------------
// Behaviour: at the start of its controller's turn, deals 1 damage to the
// card opposite this creature, plus once more for each attack this creature
// has made against that card. Attacks are recorded by the patch below.
// ---------------------------------------------------------------------------
public class DeathRollBehaviour : AbilityBehaviour
{
    public override Ability Ability => DeathRollAPI.ability.Id;

    /// <summary>
    /// Kept per behaviour instance and keyed by the target card. Entries are never removed, so
    /// counts keep building across turns.
    /// </summary>
    private Dictionary<PlayableCard, int> attackCount = new Dictionary<PlayableCard, int>();

    public override bool RespondsToUpkeep(bool playerUpkeep)
    {
        if (Card == null || Card.Dead || !Card.OnBoard) return false;
        // A player card has OpponentCard false, so it responds when playerUpkeep is true. This
        // means it fires only on its controller's own upkeep.
        return Card.OpponentCard != playerUpkeep;
    }

    public override IEnumerator OnUpkeep(bool playerUpkeep)
    {
        if (Card == null || Card.Dead || !Card.OnBoard) yield break;
        yield return PreSuccessfulTriggerSequence();

        CardSlot opposingSlot = Card.Slot.opposingSlot;
        if (opposingSlot == null || opposingSlot.Card == null)
            yield break;

        PlayableCard target = opposingSlot.Card;
        if (target == null || target.Dead || !target.OnBoard)
            yield break;

        // For example, after two recorded attacks on this target, count is 1 + 2 = 3, giving three
        // separate 1-damage hits.
        int count = 1;
        if (attackCount.ContainsKey(target))
            count += attackCount[target];

        for (int i = 0; i < count; i++)
        {
            // Checked again on each pass because an earlier hit may have killed the target.
            if (target == null || target.Dead || !target.OnBoard)
                break;
            yield return target.TakeDamage(1, Card);
            yield return new WaitForSeconds(0.15f);
        }

        yield return LearnAbility(0f);
    }

    public void RecordAttack(PlayableCard target)
    {
        if (target == null) return;
        if (attackCount.ContainsKey(target))
            attackCount[target]++;
        else
            attackCount.Add(target, 1);
    }
}

// ---------------------------------------------------------------------------
// Record attacks made by a card with this ability against the opposing card.
// ---------------------------------------------------------------------------
[HarmonyPatch(typeof(CombatPhaseManager), "SlotAttackSlot")]
public static class DeathRollPatch
{
    [HarmonyPrefix]
    public static void Prefix(CardSlot attackingSlot, CardSlot opposingSlot)
    {
        if (attackingSlot == null || attackingSlot.Card == null || opposingSlot == null) return;
        if (opposingSlot.Card == null) return;
        PlayableCard attacker = attackingSlot.Card;
        // The cheap ability check filters out most attackers before the component lookup.
        if (!attacker.HasAbility(DeathRollAPI.ability.Id)) return;
        DeathRollBehaviour behav = attacker.GetComponent<DeathRollBehaviour>();
        if (behav != null)
            behav.RecordAttack(opposingSlot.Card);
    }
}

// ---------------------------------------------------------------------------
// Plugin entry point.
// ---------------------------------------------------------------------------
[BepInEx.BepInPlugin(GUID, NAME, VERSION)]
public class Plugin : BepInEx.BaseUnityPlugin
{
    public const string GUID = "GALROVIA.DeathRoll";
    public const string NAME = "GALROVIA Death Roll";
    public const string VERSION = "1.0.0";

    void Awake()
    {
        var harmony = new HarmonyLib.Harmony(GUID);
        // Patches are applied first, and the ability is registered right after.
        harmony.PatchAll();
        DeathRollAPI.Init();
    }
}
