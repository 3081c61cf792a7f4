// Stand-in for the card game's challenge runs: the challenges, the challenge save data with the active
// ones, a new run from a starter deck, the challenge banner, and the run intro with its deck review.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiskCardGame
{
    public enum AscensionChallenge { None = 0, SubmergeSquirrels = 9, GrizzlyMode = 13, NUM_CHALLENGES = 100 }

    public partial class AscensionChallengeInfo : ScriptableObject
    {
        public AscensionChallenge challengeType;
        public string title;
        public string description;
        public int pointValue;
        public Texture iconSprite;
        public Texture activatedSprite;
    }

    public static partial class AscensionChallengesUtil
    {
        /// <summary>Every challenge the game knows; the modding library adds its own.</summary>
        public static readonly List<AscensionChallengeInfo> challengeInfos = new List<AscensionChallengeInfo>
        {
            new AscensionChallengeInfo { name = "SubmergeSquirrels", challengeType = AscensionChallenge.SubmergeSquirrels, title = "Waterborne Squirrels" },
            new AscensionChallengeInfo { name = "GrizzlyMode", challengeType = AscensionChallenge.GrizzlyMode, title = "Grizzly Bosses" },
        };

        public static AscensionChallengeInfo GetInfo(AscensionChallenge challenge) => challengeInfos.FirstOrDefault(c => c.challengeType == challenge);
    }

    public partial class SaveFile
    {
        /// <summary>True while the save plays a challenge run.</summary>
        public static bool IsAscension { get; set; }
    }

    public partial class AscensionSaveData
    {
        public static AscensionSaveData Data { get; } = new AscensionSaveData();
        public List<AscensionChallenge> activeChallenges = new List<AscensionChallenge>();
        public RunState currentRun;

        public bool ChallengeIsActive(AscensionChallenge challenge) => activeChallenges.Contains(challenge);
        public int GetNumChallengesOfTypeActive(AscensionChallenge challenge) => activeChallenges.Count(c => c == challenge);

        /// <summary>A new run: the starter deck, then the two pelts every run starts with.</summary>
        public void NewRun(List<CardInfo> starterDeck)
        {
            currentRun = new RunState();
            foreach (var card in starterDeck)
                currentRun.playerDeck.AddCard(CardLoader.GetCardByName(card.name));
            for (int i = 0; i < 2; i++)
                currentRun.playerDeck.AddCard(CardLoader.GetCardByName("PeltHare"));
            RunState.Run = currentRun;
        }
    }

    public partial class ChallengeActivationUI : Singleton<ChallengeActivationUI>
    {
        /// <summary>The stand-in's own record: the title of each challenge banner shown, until the host prints it.</summary>
        public static readonly List<string> Shown = new List<string>();

        /// <summary>Shows the challenge's banner when it is active.</summary>
        public static void TryShowActivation(AscensionChallenge challenge)
        {
            if (AscensionSaveData.Data.ChallengeIsActive(challenge))
                Shown.Add(Localization.Translate(AscensionChallengesUtil.GetInfo(challenge)?.title ?? challenge.ToString()));
        }
    }

    public partial class DeckReviewSequencer : Singleton<DeckReviewSequencer>
    {
        public bool Shown { get; private set; }

        /// <summary>Lays the run's deck out for the player to look at, or takes it away.</summary>
        public void SetDeckReviewShown(bool shown, Transform mapCameraTransform, Vector3 mapCameraPosition, bool immediate = false, bool playSound = true) => Shown = shown;
    }

    public partial class RunIntroSequencer : Singleton<RunIntroSequencer>
    {
        /// <summary>The start of a run: the deck is shown to the player, then put away.</summary>
        public IEnumerator RunIntroSequence()
        {
            yield return new WaitForSeconds(0.5f);
            Singleton<DeckReviewSequencer>.Instance.SetDeckReviewShown(true, transform, Vector3.zero);
            yield return new WaitForSeconds(1f);
            Singleton<DeckReviewSequencer>.Instance.SetDeckReviewShown(false, transform, Vector3.zero);
        }
    }
}
