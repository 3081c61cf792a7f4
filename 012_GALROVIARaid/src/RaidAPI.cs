using System.Reflection;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.Raid
{
    public static class RaidAPI
    {
        /// <summary>
        /// Null until Init runs, and RaidBehaviour.Ability dereferences it, so Init must be called
        /// first.
        /// </summary>
        public static AbilityManager.FullAbility ability;

        /// <summary>
        /// Called once from RaidPlugin.Awake, after the Harmony patches are applied.
        /// </summary>
        public static void Init()
        {
            // 1. Creăm datele pentru AbilityInfo
            // AbilityInfo e un ScriptableObject, deci trebuie creat cu CreateInstance.
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.name = "Raid";
            info.rulebookName = "Raid";                     // Numele din rulebook
            info.metaCategories = new()                     // Categorii: rulebook și modular în Act 1
            {
                AbilityMetaCategory.Part1Rulebook,
                AbilityMetaCategory.Part1Modular
            };
            // Rates how strong the ability is counted as, alongside other abilities.
            info.powerLevel = 4;                            // Nivel de putere
            info.opponentUsable = true;                     // Poate fi folosit de adversar?
            info.canStack = false;                          // Nu se stackează

            // 2. Încărcăm pixel-art-ul după numele fișierului.
            Texture icon = TextureHelper.GetImageAsTexture("GalroVia_Raid.png", FilterMode.Point);

            // 3. Descrierea din rulebook (pop-up-ul de lângă icon)
            // Descrierea se setează prin reflecție, câmpul nu este public.
            FieldInfo descriptionField = typeof(AbilityInfo).GetField("rulebookDescription", BindingFlags.NonPublic | BindingFlags.Instance);
            // If the field is not found, the ability is still registered, only without a rulebook
            // description.
            if (descriptionField != null)
            {
                descriptionField.SetValue(info, "When [creature] is played, deal 1 damage to all opposing creatures.");
            }

            // 4. Înregistrăm abilitatea în API.
            // Primul parametru: package id (poate fi orice, dar e bine să fie unic)
            // Al treilea parametru: tipul behaviour-ului pe care îl atașează
            ability = AbilityManager.Add("GALROVIA", info, typeof(RaidBehaviour), icon);
        }
    }
}
