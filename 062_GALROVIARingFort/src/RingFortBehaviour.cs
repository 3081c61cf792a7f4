/*
 * Ties the registered Ring Fort ability to its card component and supplies the one-time dialogue
 * coroutine that RingFortDamagePatch starts.
 */
using DiskCardGame;
using GALROVIA.Dialogue;
using System.Collections;

namespace GALROVIA.RingFort
{
    public class RingFortBehaviour : AbilityBehaviour
    {
        /// <summary>
        /// Resolves only after RingFortAPI.Init has stored the registration.
        /// </summary>
        public override Ability Ability => RingFortAPI.ability.Id;

        public IEnumerator TriggerFirstDialogue()
        {
            yield return Dialogue.SigilDialogueAPI.ShowFirstTime("RingFort", "A pitiful creature... yet this time, it managed to protect everything.", Card);
        }
    }
}
