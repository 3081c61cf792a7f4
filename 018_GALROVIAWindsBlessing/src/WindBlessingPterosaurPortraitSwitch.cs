/*
 * Swaps the FENTEVO_PTEROSAUR card's portrait to one of three stage images, or back to its normal
 * image, loading the PNGs by name on each call. A null card, a card without Info, or any other
 * card is left untouched. When a matching _emission image exists it is registered as the sprite's
 * emission map. The portrait is forced emissive only if the caller passes allowEmission and that
 * image is found.
 */
using System.Collections;
using DiskCardGame;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.WindsBlessing;

public static class WindBlessingPterosaurPortraitSwitch
{
    private const string PTEROSAUR_CARD = "FENTEVO_PTEROSAUR";

    public static IEnumerator SwitchToStage1(PlayableCard card, bool allowEmission = false)
    {
        yield return SwitchPortrait(card, 1, allowEmission);
    }

    public static IEnumerator SwitchToStage2(PlayableCard card, bool allowEmission = false)
    {
        yield return SwitchPortrait(card, 2, allowEmission);
    }

    public static IEnumerator SwitchToStage3(PlayableCard card, bool allowEmission = false)
    {
        yield return SwitchPortrait(card, 3, allowEmission);
    }

    private static IEnumerator SwitchPortrait(
        PlayableCard card,
        int stage,
        bool allowEmission)
    {
        if (card == null || card.Info == null)
            yield break;

        if (card.Info.name != PTEROSAUR_CARD)
            yield break;

        string portraitName = null;

        // A stage outside 1 to 3 leaves portraitName null and ends the coroutine with no change.
        switch (stage)
        {
            case 1:
                portraitName = "FENTEVO_PTEROSAUR_1";
                break;

            case 2:
                portraitName = "FENTEVO_PTEROSAUR_2";
                break;

            case 3:
                portraitName = "FENTEVO_PTEROSAUR_3";
                break;
        }

        if (portraitName == null)
            yield break;

        Sprite portrait = LoadPortrait(portraitName);

        // If the stage image is missing, the current portrait stays as it is.
        if (portrait != null)
        {
            card.SwitchToPortrait(portrait);

            // Pterosaurs do NOT emit normally.
            card.RenderInfo.forceEmissivePortrait =
                allowEmission && HasEmission(portraitName);

            card.RenderCard();
        }
    }

    public static IEnumerator ResetPortrait(PlayableCard card)
    {
        if (card == null || card.Info == null)
            yield break;

        if (card.Info.name != PTEROSAUR_CARD)
            yield break;

        Sprite normalPortrait = LoadPortrait(PTEROSAUR_CARD);

        if (normalPortrait != null)
        {
            // Emission forcing and any portrait override are cleared before switching back, so a
            // stage's settings do not carry over to the normal portrait.
            card.RenderInfo.forceEmissivePortrait = false;
            card.RenderInfo.portraitOverride = null;

            card.SwitchToPortrait(normalPortrait);

            card.RenderCard();
        }
    }

    private static Sprite LoadPortrait(string name)
    {
        Texture2D tex =
            TextureHelper.GetImageAsTexture(name + ".png");

        if (tex == null)
        {
            Debug.Log("Missing portrait: " + name);
            return null;
        }

        Sprite sprite = Sprite.Create(
            tex,
            new Rect(0, 0, tex.width, tex.height),
            new Vector2(0.5f, 0.5f)
        );

        sprite.name = name;

        Texture2D emissionTex = null;

        // The optional emission lookup is wrapped so that an exception from the helper is treated
        // like a missing file.
        try
        {
            emissionTex =
                TextureHelper.GetImageAsTexture(name + "_emission.png");
        }
        catch
        {
        }

        if (emissionTex != null)
        {
            Sprite emissionSprite =
                Sprite.Create(
                    emissionTex,
                    new Rect(0, 0, emissionTex.width, emissionTex.height),
                    new Vector2(0.5f, 0.5f)
                );

            emissionSprite.name = name + "_emission";

            // TextureHelper links the emission sprite to this portrait sprite.
            TextureHelper.RegisterEmissionForSprite(
                sprite,
                emissionSprite
            );
        }

        return sprite;
    }

    /// <summary>
    /// Loads the emission texture again only to test whether it is present; any exception counts as
    /// absent.
    /// </summary>
    private static bool HasEmission(string name)
    {
        Texture2D tex = null;

        try
        {
            tex =
                TextureHelper.GetImageAsTexture(name + "_emission.png");
        }
        catch
        {
        }

        return tex != null;
    }
}
