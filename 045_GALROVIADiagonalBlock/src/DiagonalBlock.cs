/*
 * Registers a card ability through InscryptionAPI and supplies the behaviour that rewrites the
 * damage its card takes. Plugin's Awake calls Init, which builds the ability info and icons and
 * stores the registration in a static field that the behaviour's Ability getter reads. When its
 * card is hit for positive damage, the damage becomes five minus that amount, floored at zero.
 */
using System.Collections.Generic;
using System.Reflection;
using BepInEx;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using InscryptionAPI.Triggers;
using UnityEngine;

namespace GALROVIA.DiagonalBlock
{
    public static class DiagonalBlockAPI
    {
        /// <summary>
        /// Stays null until Init runs.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Diagonal Block";
            info.rulebookName = "Diagonal Block";
            info.metaCategories = new List<AbilityMetaCategory>
            {
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };
            info.powerLevel = 5;
            info.opponentUsable = true;
            info.canStack = false;

            Texture texture = TextureHelper.GetImageAsTexture("GalroVia_Diagonal_Block.png");
            Texture2D pixelTexture = TextureHelper.GetImageAsTexture("GalroVia_Diagonal_Block_px.png");
            // The pixel icon is built only if its image loads, with the pivot at the centre.
            if (pixelTexture != null)
            {
                info.pixelIcon = Sprite.Create(
                    pixelTexture,
                    new Rect(0f, 0f, pixelTexture.width, pixelTexture.height),
                    new Vector2(0.5f, 0.5f)
                );
            }

            // The description is written to a non-public field by reflection; if that field is not
            // found, no rulebook text is set.
            FieldInfo rulebookDescriptionField = typeof(AbilityInfo).GetField(
                "rulebookDescription",
                BindingFlags.Instance | BindingFlags.NonPublic
            );
            if (rulebookDescriptionField != null)
            {
                rulebookDescriptionField.SetValue(info, "[creature] the damage it ultimately takes is 5 minus its stat.");
            }

            ability = AbilityManager.Add(
                "GALROVIA",
                info,
                typeof(DiagonalBlockBehaviour),
                texture
            );
        }
    }

    public class DiagonalBlockBehaviour : AbilityBehaviour, IModifyDamageTaken
    {
        public override Ability Ability
        {
            get { return DiagonalBlockAPI.ability.Id; }
        }

        public bool RespondsToModifyDamageTaken(PlayableCard card, int damage, PlayableCard attacker, int amount)
        {
            // Only positive hits on this ability's own card are changed; zero damage passes
            // through.
            return card == Card && damage > 0;
        }

        public int OnModifyDamageTaken(PlayableCard card, int damage, PlayableCard attacker, int amount)
        {
            // A repeat of the same damage returns the stored result, which matches recomputing
            // because the result depends only on damage.
            if (damage == lastDamage)
                return lastResult;

            lastDamage = damage;
            // Example: 2 damage becomes 3, and 7 becomes 0.
            lastResult = Mathf.Max(0, 5 - damage);
            return lastResult;
        }

        public int TriggerPriority(PlayableCard card, int damage, PlayableCard attacker)
        {
            return 0;
        }

        /// <summary>
        /// -1 means no damage seen yet; positive damage never matches it.
        /// </summary>
        private int lastDamage = -1;
        private int lastResult = -1;
    }

    [BepInPlugin("GALROVIA.ShellDefense", "GALROVIA Shell Defense", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        private void Awake()
        {
            DiagonalBlockAPI.Init();
        }
    }
}
