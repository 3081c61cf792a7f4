/*
 * MonoBehaviour that plays queued trait dialogue. Each frame it checks CardTraitDialogueQueue, and
 * if something is pending and nothing is already playing, it starts a coroutine to play it.
 */
using System.Collections;
using UnityEngine;

namespace GALROVIA.CardTraits
{
    public class CardTraitDialogueRunner : MonoBehaviour
    {
        private static CardTraitDialogueRunner instance;

        /// <summary>
        /// Creates the host GameObject on first access and keeps it across scene loads with
        /// DontDestroyOnLoad, so the polling in Update continues after a scene change.
        /// </summary>
        public static CardTraitDialogueRunner Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject go =
                        new GameObject(
                            "CardTraitDialogueRunner"
                        );

                    DontDestroyOnLoad(go);

                    instance =
                        go.AddComponent<
                            CardTraitDialogueRunner>();
                }

                return instance;
            }
        }

        public void Queue(string dialogueID, string dialogue)
        {
            CardTraitDialogueQueue.Add(
                dialogueID,
                dialogue
            );
        }

        /// <summary>
        /// Stays true for the whole of PlayQueue, so Update cannot start a second playback while
        /// one dialogue is still on screen.
        /// </summary>
        private bool playing;

        private void Update()
        {
            if (playing)
                return;

            if (CardTraitDialogueQueue.HasDialogue())
            {
                StartCoroutine(PlayQueue());
            }
        }

        private IEnumerator PlayQueue()
        {
            playing = true;

            yield return CardTraitDialogueQueue.Play();

            playing = false;
        }
    }
}
