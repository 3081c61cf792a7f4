using System.Collections;
using UnityEngine;
using DiskCardGame;

namespace GALROVIA.WindsBlessing;

public static class WindBlessingEffect
{
    private const string PTEROSAUR_CARD = "FENTEVO_PTEROSAUR";

    /// <summary>
    /// Incremented per spawned icon and decremented when each icon destroys itself; the behaviour
    /// waits for it to reach zero.
    /// </summary>
    public static int ActiveWindIcons = 0;

    public static IEnumerator Play(PlayableCard card, bool selfCast = false)
    {
        if (card == null)
            yield break;

        Debug.Log("Wind Blessing effect on " + card.Info.name);

        // Transform animation plays for both
        card.Anim.PlayTransformAnimation();

        WindBlessingWindIcon.Spawn(card);

        // Shared VO for targeted cards
        // Separate roar only for the Wind Pterosaur self-cast
        if (selfCast && card.Info.name == PTEROSAUR_CARD)
        {
            WindBlessingAudio.PlayPterosaurRoar(card.transform.position);
        }
        else
        {
            WindBlessingAudio.PlayWind(card.transform.position);
        }

        yield break;
    }
}
