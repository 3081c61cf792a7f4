/*
 * Defines a special attack stat icon whose value grows with the number of puppets bound to the
 * card. Init builds the StatIconInfo, registers it with StatIconManager together with this
 * behaviour type, and stores the returned id in iconType, which IconType then reports, so Init has
 * to run before any card with the icon is shown. GetStatValues counts the puppets PuppetHelper
 * returns for the card that are still alive and on the board, and turns that count into the attack
 * value.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;
using System.Collections.Generic;
using GALROVIA.Puppet;

namespace GALROVIA.CarnivalMaster
{
    public class CarnivalMasterAttack : VariableStatBehaviour
    {
		/// <summary>
		/// Set only by Init; until then it holds the enum's default value.
		/// </summary>
		public static SpecialStatIcon iconType;
        public static void Init()
        {
            StatIconInfo info =
                ScriptableObject.CreateInstance<StatIconInfo>();

            info.rulebookName = "Carnival Master";
            info.rulebookDescription = "This creature's attack is determined by the number of puppets bound to it.";

            Texture2D texture =
                TextureHelper.GetImageAsTexture(
                    "GalroVia_Carnival_Master.png",
                    FilterMode.Point
                );

            info.iconGraphic = texture;

            info.metaCategories =
                new System.Collections.Generic.List<AbilityMetaCategory>
                {
                    AbilityMetaCategory.Part1Rulebook
                };

            info.appliesToAttack = true;
            info.appliesToHealth = false;

            var fullIcon =
                StatIconManager.Add(
                    "GALROVIA",
                    info,
                    typeof(CarnivalMasterAttack)
                );

            iconType = fullIcon.Id;
        }

        protected override SpecialStatIcon IconType
        {
            get
            {
                return iconType;
            }
        }

        /// <summary>
        /// Attack is 2 plus 2 per counted puppet. With three bound puppets of which one is dead,
        /// two count and attack is 6. Without a PlayableCard the base value of 2 is shown.
        /// </summary>
        protected override int[] GetStatValues()
        {
            if (PlayableCard == null)
                return new int[] { 2, 0 };

            int puppetCount = 0;

            List<PlayableCard> puppets =
                PuppetHelper.GetPuppets(PlayableCard);

            if (puppets != null)
            {
                foreach (PlayableCard card in puppets)
                {
                    if (card == null)
                        continue;

                    if (card.Dead)
                        continue;

                    if (!card.OnBoard)
                        continue;

                    puppetCount++;
                }
            }

            int value = (puppetCount * 2) + 2;

            return new int[] { value, 0 };
        }
    }
}
