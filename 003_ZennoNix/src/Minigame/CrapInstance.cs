/*
 * A fixed catch with no species: weight 3, strength 1, aggressiveness 0.1, no experience and no
 * image. Bot never keeps one, because its generation loop accepts only FishInstance.
 */
using UnityEngine;
using ZennoNix.Catalog.XMLModel;


namespace Minigame
{
	public class CrapInstance : Catchable
	{
		private float m_weight = 3f;
		private float m_strenght = 1f;
		private float m_aggressiveness = 0.1f;


		public CrapInstance()
		{
		}

		public override float Weight
		{
			get
			{
				return m_weight;
			}
		}

		public override float Strenght
		{
			get
			{
				return m_strenght;
			}
		}

		public override float Aggressiveness
		{
			get
			{
				return m_aggressiveness;
			}
		}


		public override int Experience
		{
			get
			{
				return 0;
			}
		}


		public override Asset CatchableAsset
		{
			get
			{
				// The image is null, so anything that displays catches has to cope with a missing
				// asset.
				return null;
			}
		}
	}
}
