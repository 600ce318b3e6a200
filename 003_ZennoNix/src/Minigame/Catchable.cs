/*
 * Abstract base for every kind of catch: fish, loot and crap. It exposes the read-only weight,
 * strength, aggressiveness, experience and image values each catch must supply.
 */
using UnityEngine;
using ZennoNix.Catalog;
using ZennoNix.Catalog.XMLModel;
using ZennoNix.UserProfile;

namespace Minigame
{
	public abstract class Catchable
	{
		public abstract float Weight
		{
			get;
		}

		public abstract float Strenght
		{
			get;
		}

		public abstract float Aggressiveness
		{
			get;
		}

		public abstract int Experience
		{
			get;
		}

		public abstract Asset CatchableAsset
		{
			get;
		}
	}
}
