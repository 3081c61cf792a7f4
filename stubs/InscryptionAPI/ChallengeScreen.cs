// Stand-in for the modding library's challenge screen: the challenge the player points at is shown with
// its title, its description and a footer naming the challenges it cannot be played with.
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using UnityEngine;

namespace InscryptionAPI.Ascension
{
    public partial class ChallengeDisplayerPlus : MonoBehaviour
    {
        /// <summary>The texts on the screen, in the game's language.</summary>
        public string Title { get; private set; }
        public string Description { get; private set; }
        public string Footer { get; private set; }

        /// <summary>Shows a challenge: its title and description, then its footer through DisplayText.</summary>
        public void DisplayChallenge(AscensionChallengeInfo challengeInfo, bool immediate = false)
        {
            Title = Localization.Translate(challengeInfo.title);
            Description = Localization.Translate(challengeInfo.description);
            var incompatible = ChallengeManager.GetFullChallenge(challengeInfo)?.IncompatibleChallengeGetter?.Invoke(ChallengeManager.AllChallenges.ToArray())
                ?.Select(c => Localization.Translate(AscensionChallengesUtil.GetInfo(c)?.title ?? c.ToString())).ToList() ?? new List<string>();
            DisplayText("", incompatible.Count > 0 ? "Incompatible with: " + string.Join(", ", incompatible) : "", immediate);
        }

        /// <summary>Writes the footer: what the challenge depends on, then what it cannot be played with.</summary>
        public void DisplayText(string dependency, string incompatibility, bool immediate)
        {
            Footer = string.Join(" ", new[] { dependency, incompatibility }.Where(t => !string.IsNullOrEmpty(t)));
        }
    }
}
