/*
 * A minimal sigil behaviour whose Ability reports the Id that HiveWillAPI.Init registered.
 */
using DiskCardGame;

namespace GALROVIA.HiveWill
{
	public class HiveWillBehaviour : AbilityBehaviour
	{
		public override Ability Ability
		{
			get
			{
				return HiveWillAPI.ability.Id;
			}
		}
	}
}
