/*
 * Declares pairs of challenges that can't be chosen together and writes the conflict onto both
 * sides through InscryptionAPI's ChallengeManager. Two RegisterMutual overloads cover
 * custom-with-vanilla and custom-with-custom pairs. RegisterAll has to run after ChallengeRegistry
 * has filled its fields, and any pair with a null custom challenge is skipped.
 */
using DiskCardGame;
using InscryptionAPI.Ascension;
using UnityEngine;
namespace PritaTor
{
    public static class ChallengeIncompatibilities
    {
        /// <summary>
        /// Called at the end of ChallengeRegistry.Register. The first call uses named arguments and
        /// binds to the vanilla overload because its second argument is an AscensionChallenge enum
        /// value.
        /// </summary>
        public static void RegisterAll()
        {
            // Elephant Mode ↔ Grizzly Mode
            RegisterMutual(
                customChallenge: ChallengeRegistry.ElephantModeChallenge,
                vanillaChallenge: AscensionChallenge.GrizzlyMode
            );

            // Bad Things ↔ Dizzy Starters
            RegisterMutual(
                ChallengeRegistry.BadThingsChallenge,
                ChallengeRegistry.DizzyStartersChallenge
            );

            // Bad Things ↔ SubmergeSquirrels (vanilla deck modification)
            RegisterMutual(
                ChallengeRegistry.BadThingsChallenge,
                AscensionChallenge.SubmergeSquirrels
            );
        }

        /// <summary>
        /// Vanilla ↔ 自定义
        /// </summary>
        private static void RegisterMutual(
            AscensionChallengeInfo customChallenge,
            AscensionChallenge vanillaChallenge)
        {
            // Returning here writes neither direction, so the vanilla challenge also gets no
            // conflict entry and the two sides stay consistent.
            if (customChallenge == null)
            {
                // 自定义 challenge 可能被跳过初始化
                return;
            }

            // 让自定义 challenge 知道：vanilla 挑战与它冲突
            ChallengeManager
                .GetFullChallenge(customChallenge)
                .SetIncompatibleChallengeGetterStatic(
                    vanillaChallenge
                );

            // 反向：让 vanilla 挑战知道自定义挑战与它冲突
            ChallengeManager
                .GetFullChallenge(vanillaChallenge)
                .SetIncompatibleChallengeGetterStatic(
                    customChallenge.challengeType
                );
        }
        /// <summary>
        /// Both sides are custom, so each receives the other's challengeType. If either is null,
        /// nothing is written for the pair.
        /// </summary>
        private static void RegisterMutual(
    AscensionChallengeInfo first,
    AscensionChallengeInfo second)
        {
            if (first == null || second == null)
            {
                // 自定义 challenge 可能被跳过初始化
                return;
            }

            // 让 first 知道：second 与它冲突
            ChallengeManager
                .GetFullChallenge(first)
                .SetIncompatibleChallengeGetterStatic(
                    second.challengeType
                );

            // 反向：让 second 知道 first 与它冲突
            ChallengeManager
                .GetFullChallenge(second)
                .SetIncompatibleChallengeGetterStatic(
                    first.challengeType
                );
        }
    }
}
