/*
 * Builds the Cunning sigil's AbilityInfo, loads its card icon and pixel icon from image files, and
 * registers it with the API's ability manager under the "GALROVIA" prefix. The registration result
 * is kept in the static ability field, and CunningBehaviour.Ability reads its Id from there, so
 * Init must run before that property is used.
 */
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.Cunning
{
    public static class CunningAPI
    {
        /// <summary>
        /// Null until Init runs, and CunningBehaviour.Ability dereferences it.
        /// </summary>
        public static InscryptionAPI.Card.AbilityManager.FullAbility ability;

        public static void Init()
        {
            AbilityInfo abilityInfo = ScriptableObject.CreateInstance<AbilityInfo>();

            abilityInfo.name = "Cunning";
            abilityInfo.rulebookName = "Cunning";
            abilityInfo.metaCategories = new List<AbilityMetaCategory>()
            {
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };
            abilityInfo.powerLevel = 2;
            abilityInfo.opponentUsable = true;

            Texture iconTexture = TextureHelper.GetImageAsTexture("GalroVia_Cunning.png", FilterMode.Point);
            Texture2D pixelTexture = TextureHelper.GetImageAsTexture("GalroVia_Cunning_px.png", FilterMode.Point);
            // The sprite covers the whole pixel texture, with its pivot at the centre.
            abilityInfo.pixelIcon = Sprite.Create(
                pixelTexture,
                new Rect(0f, 0f, pixelTexture.width, pixelTexture.height),
                new Vector2(0.5f, 0.5f)
            );

            // The description is written to a non-public instance field by reflection; if the
            // field is not found, the lookup returns null and the description is left unset
            // instead of throwing.
            var descField = typeof(AbilityInfo).GetField(
                "rulebookDescription",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance
            );
            if (descField != null)
            {
                descField.SetValue(
                    abilityInfo,
                    "When there is a creature opposite [creature], [creature] gains Power equal to the number of sigils on that creature."
                );
            }

            ability = InscryptionAPI.Card.AbilityManager.Add(
                "GALROVIA",
                abilityInfo,
                typeof(CunningBehaviour),
                iconTexture
            );

            Debug.Log("Cunning registered ID=" + ability.Id);
        }
    }
}
