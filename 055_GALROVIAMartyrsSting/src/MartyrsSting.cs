/*
 * Registers a special stat icon whose attack value rises as the card loses health. Init stores the
 * registered id in the static iconType, which IconType returns, so Init has to run before the
 * behaviour is used.
 */
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Helpers;
using InscryptionAPI.Card;
using UnityEngine;

namespace GALROVIA.MartyrsSting;

public class MartyrsSting : VariableStatBehaviour
{
    public static SpecialStatIcon iconType;

    public static void Init()
    {
        StatIconInfo info = ScriptableObject.CreateInstance<StatIconInfo>();

        info.rulebookName = "Martyr's Sting";
        info.rulebookDescription = "The lower this creature's health, the higher its attack.";

        info.iconGraphic = TextureHelper.GetImageAsTexture("Martyr's Sting.png", FilterMode.Point);

        info.SetPixelIcon(TextureHelper.GetImageAsTexture("Martyr's Sting_px.png", FilterMode.Point));

        info.metaCategories = new List<AbilityMetaCategory> { AbilityMetaCategory.Part1Rulebook };

        info.appliesToAttack = true;
        info.appliesToHealth = false;

        iconType = StatIconManager.Add("GALROVIA", info, typeof(MartyrsSting)).Id;
    }

    protected override SpecialStatIcon IconType => MartyrsSting.iconType;

    protected override int[] GetStatValues()
    {
        // Off the board the icon yields {0, 0}.
        if (this.PlayableCard == null || !this.PlayableCard.OnBoard)
            return new int[2];

        int currentHealth = this.PlayableCard.Health;

        int maxHealth = this.PlayableCard.MaxHealth;

        int healthLost = maxHealth - currentHealth;

        // Attack is 1 plus health lost, clamped at zero: max 5 with health 2 gives 1 + 3 = 4, and
        // health above max gives 1. The second slot is health, left at 0.
        return new int[2] { 1 + Mathf.Max(0, healthLost), 0 };
    }
}
