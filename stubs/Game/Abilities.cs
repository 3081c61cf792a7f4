// Stand-in for the card game's abilities: the ability ids, their info and the table of all abilities.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    public enum Ability
    {
        None = 0,
        AllStrike,
        BeesOnHit,
        Brittle,
        BuffEnemy,
        BuffNeighbours,
        DeathShield,
        DebuffEnemy,
        DoubleStrike,
        DrawAnt,
        DrawCopy,
        DrawCopyOnDeath,
        Evolve,
        Flying,
        GuardDog,
        MadeOfStone,
        PreventAttack,
        Reach,
        Sacrificial,
        Sniper,
        SplitStrike,
        SquirrelStrafe,
        Strafe,
        Submerge,
        RandomAbility,
        TriStrike,
        ActivatedStatsUp,
        Sentry,
        TailOnHit,
        NUM_ABILITIES = 100
    }

    public enum AbilityMetaCategory
    {
        Part1Rulebook, Part1Modular, Part3Rulebook, Part3Modular, Part3BuildACard, GrimoraRulebook, MagnificusRulebook, AscensionUnlock, BountyHunter, Rulebook, PixelRulebook
    }

    public partial class AbilityInfo : ScriptableObject
    {
        public Ability ability;
        public string rulebookName;
        private string rulebookDescription;
        public List<AbilityMetaCategory> metaCategories = new List<AbilityMetaCategory>();
        public int powerLevel;
        public bool opponentUsable;
        public bool canStack;
        public bool passive;
        public Sprite pixelIcon;
        public Texture abilityIcon;
    }

    /// <summary>The game's table of abilities and the behaviour each one puts on a card.</summary>
    public static partial class AbilitiesUtil
    {
        public static readonly List<AbilityInfo> AllData = new List<AbilityInfo>();
        /// <summary>The behaviour type a card gets for each ability; the modding library fills it.</summary>
        public static readonly Dictionary<Ability, Type> BehaviourTypes = new Dictionary<Ability, Type>();

        public static AbilityInfo GetInfo(Ability ability) => AllData.FirstOrDefault(a => a.ability == ability);
    }
}
