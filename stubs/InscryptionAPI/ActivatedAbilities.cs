// Stand-in for the modding library's activated sigils with costs: a click pays the bones the sigil
// costs and activates it; without the bones to pay, the click is refused.
using System.Collections;
using DiskCardGame;

namespace InscryptionAPI.Card
{
    public abstract partial class ExtendedActivatedAbilityBehaviour : AbilityBehaviour
    {
        public virtual int StartingBonesCost => 0;
        public int BonesCost => StartingBonesCost;

        public virtual bool CanActivate() => true;
        public abstract IEnumerator Activate();

        public IEnumerator OnActivatedAbility()
        {
            if (Singleton<ResourcesManager>.Instance.PlayerBones < BonesCost || !CanActivate())
            {
                Card.Anim.LightNegationEffect();
                yield break;
            }
            if (BonesCost > 0) yield return Singleton<ResourcesManager>.Instance.SpendBones(BonesCost);
            yield return Activate();
        }
    }
}
