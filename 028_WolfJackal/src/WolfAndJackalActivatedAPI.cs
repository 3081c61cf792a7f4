/*
 * Same Info.Abilities lookup as the trigger helper, but it does not check whether the ability is
 * registered, so it needs Init first.
 */
using DiskCardGame;
using GALROVIA.WolfJackal;

public static class WolfAndJackalActivatedAPI
{
    public static bool HasWolfAndWarg(PlayableCard card)
    {
        if (card == null) return false;

        foreach (Ability ability in card.Info.Abilities)
        {
            if (ability == WolfAndJackalAPI.ability.Id)
            {
                return true;
            }
        }

        return false;
    }
}
