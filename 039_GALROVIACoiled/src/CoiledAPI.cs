/*
 * Declares the Coiled ability when the plugin loads. It builds an AbilityInfo with rulebook text,
 * categories and icons, then registers it together with CoiledBehaviour. The returned FullAbility
 * is stored, and every card's behaviour reads its Id, so Init must run before such cards are
 * built.
 */
using System.Collections.Generic;
using UnityEngine;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using InscryptionAPI.Saves;

namespace GALROVIA.Coiled
{
	public static class CoiledAPI
	{
		public static AbilityManager.FullAbility ability;

		public static void Init()
		{
			// AbilityInfo를 생성하여 커스텀 능력을 직접 선언합니다.
			AbilityInfo abilityInfo = ScriptableObject.CreateInstance<AbilityInfo>();
			abilityInfo.name = "Coiled";
			abilityInfo.rulebookName = "Coiled";

			abilityInfo.metaCategories = new List<AbilityMetaCategory>
			{
				AbilityMetaCategory.Part1Rulebook,
				AbilityMetaCategory.Part1Modular,
			};

			abilityInfo.powerLevel = 4;
			abilityInfo.opponentUsable = true;
			abilityInfo.canStack = false;

			Texture ruleIcon = TextureHelper.GetImageAsTexture("GalroVia_Coiled.png");

			// 픽셀 상태 게임 내 아이콘
			Texture2D coiledPixelTex = TextureHelper.GetImageAsTexture("GalroVia_Coiled_px.png");
			// The pixel sprite covers the whole loaded texture with a centred pivot, and the pixel
			// icon stays unset if the file fails to load.
			if (coiledPixelTex != null)
			{
				abilityInfo.pixelIcon = Sprite.Create(coiledPixelTex, new Rect(0f, 0f, coiledPixelTex.width, coiledPixelTex.height), new Vector2(0.5f, 0.5f));
			}

			// rulebookDescription is looked up as a non-public instance field and set by
			// reflection, and the description is left unset if the lookup returns null.
			var rulebookField = typeof(AbilityInfo).GetField("rulebookDescription", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			if (rulebookField != null)
			{
				rulebookField.SetValue(abilityInfo, "When an ally deals damage, [creature] gains 1 Power until the end of the turn.");
			}

			// Registering binds the info, behaviour type and rule icon under the "GALROVIA" prefix
			// and yields the Id.
			ability = AbilityManager.Add("GALROVIA", abilityInfo, typeof(CoiledBehaviour), ruleIcon);
		}
	}
}
