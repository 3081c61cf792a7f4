/*
 * Registers a card sigil that eats freshly added bone tokens and, after every third one, gives its
 * card +1 Power and +1 Health. The plugin's Awake registers the ability, then applies the Harmony
 * patches. The ShowAddBones patch replaces the bone-adding animation: when an active devourer is
 * on the board, one new token per call is spent, flown to that card and counted by the card's
 * behaviour. Spending that bone sets the shared static SilentSpend flag, which makes the
 * ShowSpendBones patch swap in RemoveBones instead of the normal spend view. Devourers live in a
 * static list: they join it in Awake and leave it on Die or OnDestroy.
 */
using BepInEx;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Pixelplacement;

namespace GALROVIA.BoneDevourer
{
    [BepInPlugin(PluginGuid, PluginName, PluginVersion)]
    public class BoneDevourerPlugin : BaseUnityPlugin
    {
        public const string PluginGuid = "GALROVIA.Bone_Devourer_sigil";
        public const string PluginName = "GalroVia Bone Devourer Sigil";
        public const string PluginVersion = "1.0.0";

        /// <summary>
        /// The ability is registered before patching because BoneDevourerBehaviour.Ability reads
        /// BoneDevourerAPI.ability.Id, which stays null until Init has run.
        /// </summary>
        private void Awake()
        {
            BoneDevourerAPI.Init();

            Harmony harmony = new Harmony(PluginGuid);
            // PatchAll applies every HarmonyPatch class in this assembly: the Die prefix and the
            // two Part1ResourcesManager prefixes.
            harmony.PatchAll(Assembly.GetExecutingAssembly());
        }
    }

    public static class BoneDevourerState
    {
        /// <summary>
        /// Set true only around the single SpendBones call in ShowAddBonesWithDevourer. Because it
        /// is global, any ShowSpendBones that runs while it is true takes the silent path.
        /// </summary>
        public static bool SilentSpend;
    }

    public static class BoneDevourerAPI
    {
        /// <summary>
        /// Filled by Init. Its Id is the Ability value that every BoneDevourerBehaviour reports.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Bone Devourer";
            info.rulebookName = "Bone Devourer";
            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook
            };
            info.powerLevel = 4;
            info.opponentUsable = false;

            // The icon is loaded by file name, and point filtering samples the texture without
            // interpolation.
            Texture icon = TextureHelper.GetImageAsTexture(
                "GalroVia_Bone_Devourer.png",
                FilterMode.Point
            );

            // rulebookDescription is non-public, so it is written through reflection. If the field
            // is not found, the ability still registers, just without that text.
            FieldInfo rulebookDescriptionField = typeof(AbilityInfo).GetField(
                "rulebookDescription",
                BindingFlags.Instance | BindingFlags.NonPublic
            );

            if (rulebookDescriptionField != null)
            {
                rulebookDescriptionField.SetValue(
                    info,
                    "When a bone appears, [creature] devours one. For every 3 bones devoured, [creature] gains 1 Power and 1 Health."
                );
            }

            // Links the info, the behaviour type and the icon under the "GALROVIA" prefix. The
            // returned FullAbility supplies the Id used everywhere else.
            ability = AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(BoneDevourerBehaviour),
                icon
            );
        }
    }

    /// <summary>
    /// Runs before PlayableCard.Die and takes the dying card's devourer out of ActiveDevourers, so
    /// FindBoneDevourer stops choosing it before the component is destroyed.
    /// </summary>
    [HarmonyPatch(typeof(PlayableCard), "Die")]
    public static class BoneDevourerRemovePatch
    {
        [HarmonyPrefix]
        private static void Prefix(PlayableCard __instance)
        {
            if (__instance == null)
                return;

            BoneDevourerBehaviour devourer =
                __instance.GetComponent<BoneDevourerBehaviour>();

            if (devourer != null)
                devourer.RemoveDevourer();
        }
    }

    public class BoneDevourerBehaviour : AbilityBehaviour
    {
        /// <summary>
        /// One list shared by all instances. Its insertion order decides which devourer
        /// FindBoneDevourer returns when several are active.
        /// </summary>
        public static List<BoneDevourerBehaviour> ActiveDevourers =
            new List<BoneDevourerBehaviour>();

        /// <summary>
        /// A per-instance counter that is never reset, so growth happens at the 3rd, 6th, 9th bone
        /// and so on.
        /// </summary>
        private int bonesDevoured = 0;

        public override Ability Ability
        {
            get { return BoneDevourerAPI.ability.Id; }
        }

        /// <summary>
        /// Registers as soon as the component exists, even off the board. IsActive filters those
        /// cases out later.
        /// </summary>
        private void Awake()
        {
            RegisterDevourer();
        }

        public void RegisterDevourer()
        {
            // The Contains check keeps repeated registrations from adding duplicate entries.
            if (!ActiveDevourers.Contains(this))
                ActiveDevourers.Add(this);
        }

        public void RemoveDevourer()
        {
            ActiveDevourers.Remove(this);
        }

        /// <summary>
        /// Also removes the entry on destruction. Remove does nothing if the Die prefix already
        /// removed it.
        /// </summary>
        private void OnDestroy()
        {
            RemoveDevourer();
        }

        public PlayableCard GetCard()
        {
            return Card;
        }

        public bool IsActive()
        {
            // Only a live card that is on the board counts as able to devour.
            return Card != null
                && !Card.Dead
                && Card.OnBoard;
        }

        /// <summary>
        /// Each call counts one eaten bone. Only when the count reaches a multiple of 3 does the
        /// card play its trigger, switch to the abilities view, wait 0.15s and gain a +1/+1
        /// temporary mod. For example, calls 1 and 2 do nothing, call 3 grows the card, and the
        /// next growth comes on call 6.
        /// </summary>
        public IEnumerator DevourBone()
        {
            bonesDevoured++;

            if (bonesDevoured % 3 == 0)
            {
                yield return PreSuccessfulTriggerSequence();

                Singleton<ViewManager>.Instance.SwitchToView(
                    View.CardAbilities,
                    false,
                    false
                );

                yield return new WaitForSeconds(0.15f);

                CardModificationInfo mod =
                    new CardModificationInfo(1, 1);

                Card.AddTemporaryMod(mod);

                // Re-renders the card so the added stats appear on it.
                Card.RenderCard();
            }
        }
    }

    [HarmonyPatch(typeof(Part1ResourcesManager), "ShowAddBones")]
    public static class BoneDevourerBonePatch
    {
        /// <summary>
        /// Setting __result and returning false skips the original ShowAddBones. The caller then
        /// iterates this coroutine instead.
        /// </summary>
        [HarmonyPrefix]
        private static bool Prefix(
            Part1ResourcesManager __instance,
            int amount,
            CardSlot slot,
            ref IEnumerator __result
        )
        {
            __result = ShowAddBonesWithDevourer(
                __instance,
                amount,
                slot
            );

            return false;
        }

        private static IEnumerator ShowAddBonesWithDevourer(
            Part1ResourcesManager instance,
            int amount,
            CardSlot slot
        )
        {
            // If the resources mechanic has not been learned, no tokens are shown and nothing is
            // devoured.
            if (!ProgressionData.LearnedMechanic(MechanicsConcept.ResourcesManager))
                yield break;

            // The devourer is chosen once per call: the first active entry in ActiveDevourers.
            BoneDevourerBehaviour devourer = FindBoneDevourer();

            List<BoneTokenInteractable> boneTokens =
                GetBoneTokens(instance);

            // This flag limits devouring to one bone per call, whatever the amount. For example,
            // with amount 3 and a devourer present, the first token is eaten and the other two
            // join the pile.
            bool devoured = false;

            for (int i = 0; i < amount; i++)
            {
                GameObject tokenObj = UnityEngine.Object.Instantiate(
                    GetBoneTokenPrefab(instance)
                );

                BoneTokenInteractable token =
                    tokenObj.GetComponent<BoneTokenInteractable>();

                // The Rigidbody is looked up by its type name as a plain Component, and its
                // methods are reached through InvokeRigidbodyMethod.
                Component tokenRB =
                    tokenObj.GetComponent("Rigidbody");

                // With a slot, the token appears asleep one unit above the slot. After a 0.5s
                // delay it tweens over 0.25s to a random spot in the bone area, then wakes and is
                // pushed down. Without a slot, it drops from 5 units above a random spot.
                if (slot != null)
                {
                    InvokeRigidbodyMethod(tokenRB, "Sleep");

                    tokenObj.transform.position =
                        slot.transform.position + Vector3.up;

                    InvokePushTokenDown(instance, tokenRB);

                    Vector3 landingPosition =
                        GetRandomLandingPosition(instance) + Vector3.up;

                    Tween.Position(
                        token.transform,
                        landingPosition,
                        0.25f,
                        0.5f,
                        Tween.EaseInOut,
                        Tween.LoopType.None,
                        null,
                        () =>
                        {
                            InvokeRigidbodyMethod(tokenRB, "WakeUp");
                            InvokePushTokenDown(instance, tokenRB);
                        },
                        true
                    );
                }
                else
                {
                    tokenObj.transform.position =
                        GetRandomLandingPosition(instance)
                        + (Vector3.up * 5f);

                    InvokePushTokenDown(instance, tokenRB);
                }

                if (!devoured
                    && devourer != null
                    && token != null)
                {
                    devoured = true;

                    // The list is fetched again through reflection, and this token is kept out of
                    // the manager's pile.
                    boneTokens = GetBoneTokens(instance);

                    if (boneTokens != null)
                        boneTokens.Remove(token);

                    ResourcesManager resources =
                        Singleton<ResourcesManager>.Instance;

                    if (resources != null)
                    {
                        try
                        {
                            // The flag routes the ShowSpendBones prefix to the silent removal. The
                            // finally clears the flag when the spend completes or throws, or when
                            // the iterator is disposed.
                            BoneDevourerState.SilentSpend = true;
                            yield return resources.SpendBones(1);
                        }
                        finally
                        {
                            BoneDevourerState.SilentSpend = false;
                        }
                    }

                    // The token flies to the card first, and only then is the bone counted, so any
                    // growth follows the animation.
                    yield return DevourBoneAnimation(
                        token,
                        devourer
                    );

                    yield return devourer.DevourBone();
                }
                else
                {
                    // A bone that is not eaten is added to the manager's pile list, and the pile
                    // is flagged as not organized.
                    boneTokens = GetBoneTokens(instance);

                    if (boneTokens != null)
                        boneTokens.Add(token);

                    SetOrganizedFalse(instance);
                }

                // Staggers consecutive tokens by 0.05s.
                yield return new WaitForSeconds(0.05f);
            }
        }

        private static IEnumerator DevourBoneAnimation(
            BoneTokenInteractable token,
            BoneDevourerBehaviour devourer
        )
        {
            // Disables interaction and destroys the token's Rigidbody, so the tweens are the only
            // thing moving it. The token then moves and rotates to one unit above the devourer
            // over 0.3s while a sound plays. The 0.3s wait matches the tween length, and the token
            // is destroyed afterwards.
            if (token == null || devourer == null)
                yield break;

            token.SetEnabled(false);

            Component rigidbody =
                token.GetComponent("Rigidbody");

            if (rigidbody != null)
                UnityEngine.Object.Destroy(rigidbody);

            Vector3 target =
                devourer.transform.position + Vector3.up;

            Tween.Position(
                token.transform,
                target,
                0.3f,
                0f,
                Tween.EaseInOut,
                Tween.LoopType.None,
                null,
                null,
                true
            );

            Tween.Rotate(
                token.transform,
                new Vector3(90f, 0f, 90f),
                Space.World,
                0.3f,
                0f,
                null,
                Tween.LoopType.None,
                null,
                null,
                true
            );

            AudioController.Instance.PlaySound3D(
                "token_enter_higher",
                MixerGroup.TableObjectsSFX,
                token.transform.position,
                1f,
                0f,
                new AudioParams.Pitch(AudioParams.Pitch.Variation.Small),
                new AudioParams.Repetition(0.05f, ""),
                null,
                null,
                false
            );

            yield return new WaitForSeconds(0.3f);

            UnityEngine.Object.Destroy(token.gameObject);
        }

        private static BoneDevourerBehaviour FindBoneDevourer()
        {
            // Null entries are skipped, including destroyed components, which Unity compares equal
            // to null. Inactive devourers are skipped too, and the first one left is returned.
            foreach (BoneDevourerBehaviour devourer
                in BoneDevourerBehaviour.ActiveDevourers)
            {
                if (devourer == null)
                    continue;

                if (!devourer.IsActive())
                    continue;

                return devourer;
            }

            return null;
        }

        private static GameObject GetBoneTokenPrefab(
            Part1ResourcesManager instance
        )
        {
            // Reads the manager's private token prefab and returns null if the field is not found.
            FieldInfo field = typeof(Part1ResourcesManager).GetField(
                "boneTokenPrefab",
                BindingFlags.Instance | BindingFlags.NonPublic
            );

            if (field == null)
                return null;

            return field.GetValue(instance) as GameObject;
        }

        private static List<BoneTokenInteractable> GetBoneTokens(
            Part1ResourcesManager instance
        )
        {
            // Returns the manager's private token list itself, not a copy, so the Add and Remove
            // calls above change the manager's pile. Returns null if the field is not found.
            FieldInfo field = typeof(Part1ResourcesManager).GetField(
                "boneTokens",
                BindingFlags.Instance | BindingFlags.NonPublic
            );

            if (field == null)
                return null;

            return field.GetValue(instance) as List<BoneTokenInteractable>;
        }

        private static Vector3 GetRandomLandingPosition(
            Part1ResourcesManager instance
        )
        {
            FieldInfo field = typeof(Part1ResourcesManager).GetField(
                "boneTokenArea",
                BindingFlags.Instance | BindingFlags.NonPublic
            );

            if (field == null)
                return Vector3.zero;

            Transform area = field.GetValue(instance) as Transform;

            if (area == null)
                return Vector3.zero;

            // Adds a random offset of 0 to 0.6 on x and z to the area position. For example,
            // random values 0.5 and 0.25 give +(0.3, 0, 0.15). If the field or the area is
            // missing, the result is Vector3.zero.
            return area.position + new Vector3(
                UnityEngine.Random.value * 0.6f,
                0f,
                UnityEngine.Random.value * 0.6f
            );
        }

        /// <summary>
        /// Calls the manager's private PushTokenDown on the token's Rigidbody. It quietly does
        /// nothing if the manager, the Rigidbody or the method is missing.
        /// </summary>
        private static void InvokePushTokenDown(
            Part1ResourcesManager instance,
            Component tokenRB
        )
        {
            if (instance == null || tokenRB == null)
                return;

            MethodInfo method = typeof(Part1ResourcesManager).GetMethod(
                "PushTokenDown",
                BindingFlags.Instance | BindingFlags.NonPublic
            );

            if (method == null)
                return;

            method.Invoke(instance, new object[] { tokenRB });
        }

        private static void InvokeRigidbodyMethod(
            Component component,
            string methodName
        )
        {
            if (component == null)
                return;

            // Finds a public instance method by name on the component's runtime type, such as
            // Sleep or WakeUp, and calls it with no arguments.
            MethodInfo method = component.GetType().GetMethod(
                methodName,
                BindingFlags.Instance | BindingFlags.Public
            );

            if (method == null)
                return;

            method.Invoke(component, null);
        }

        private static void SetOrganizedFalse(
            Part1ResourcesManager instance
        )
        {
            FieldInfo field = typeof(Part1ResourcesManager).GetField(
                "isOrganized",
                BindingFlags.Instance | BindingFlags.NonPublic
            );

            if (field != null)
                field.SetValue(instance, false);
        }
    }

    [HarmonyPatch(typeof(Part1ResourcesManager), "ShowSpendBones")]
    public static class BoneDevourerSpendBonesViewPatch
    {
        public static bool Prefix(Part1ResourcesManager __instance, int amount, ref IEnumerator __result)
        {
            // Outside a devourer spend the original ShowSpendBones runs unchanged. During one, it
            // is replaced by SilentRemoveBones.
            if (!BoneDevourerState.SilentSpend)
                return true;

            __result = SilentRemoveBones(__instance, amount);
            return false;
        }

        /// <summary>
        /// Runs the manager's private RemoveBones with the same amount and steps its enumerator by
        /// hand, yielding each Current so the caller waits through it. If the method is missing or
        /// returns no enumerator, nothing is removed.
        /// </summary>
        private static IEnumerator SilentRemoveBones(Part1ResourcesManager manager, int amount)
        {
            System.Reflection.MethodInfo method = AccessTools.Method(
                typeof(Part1ResourcesManager),
                "RemoveBones"
            );

            if (method != null)
            {
                System.Collections.IEnumerator routine =
                    method.Invoke(manager, new object[] { amount })
                    as System.Collections.IEnumerator;

                if (routine != null)
                {
                    while (routine.MoveNext())
                    {
                        yield return routine.Current;
                    }
                }
            }
        }
    }
}
