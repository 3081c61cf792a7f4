// Stand-in for the card game's bones on the table in the first act: each bone gained is a token on the pile,
// each bone spent takes one off.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DiskCardGame
{
    public partial class BoneTokenInteractable : ManagedBehaviour
    {
        public void SetEnabled(bool enabled) => this.enabled = enabled;
    }

    public partial class ResourcesManager
    {
        protected virtual IEnumerator ShowAddBones(int amount, CardSlot slot = null) { yield break; }
        protected virtual IEnumerator ShowSpendBones(int amount) { yield break; }
    }

    public partial class Part1ResourcesManager : ResourcesManager
    {
        private GameObject boneTokenPrefab;
        private List<BoneTokenInteractable> boneTokens = new List<BoneTokenInteractable>();
        private Transform boneTokenArea;
        private bool isOrganized = true;

        private void Awake()
        {
            boneTokenPrefab = new GameObject("BoneToken");
            boneTokenPrefab.AddComponent<BoneTokenInteractable>();
            boneTokenArea = new GameObject("BoneTokenArea").transform;
        }

        /// <summary>Drops a token on the pile for each bone, once the player has learned what bones are.</summary>
        protected override IEnumerator ShowAddBones(int amount, CardSlot slot = null)
        {
            if (!ProgressionData.LearnedMechanic(MechanicsConcept.ResourcesManager)) yield break;
            for (int i = 0; i < amount; i++)
            {
                var token = Object.Instantiate(boneTokenPrefab);
                token.transform.position = boneTokenArea.position;
                boneTokens.Add(token.GetComponent<BoneTokenInteractable>());
                isOrganized = false;
                yield return new WaitForSeconds(0.05f);
            }
        }

        protected override IEnumerator ShowSpendBones(int amount)
        {
            yield return RemoveBones(amount);
        }

        /// <summary>Takes a token off the pile for each bone, as many as there are.</summary>
        private IEnumerator RemoveBones(int amount)
        {
            for (int i = 0; i < amount && boneTokens.Count > 0; i++)
            {
                var token = boneTokens[boneTokens.Count - 1];
                boneTokens.RemoveAt(boneTokens.Count - 1);
                if (token != null) Object.Destroy(token.gameObject);
                yield return new WaitForSeconds(0.05f);
            }
        }
    }
}
