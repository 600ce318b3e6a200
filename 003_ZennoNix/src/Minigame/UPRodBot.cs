/*
 * A bot rod built on a fixed catalog rod item that reports the length Bot computed instead of the
 * catalog value. BotInventoryWrapper creates it only for a nonzero length.
 */
using ZennoNix.Catalog;
using ZennoNix.UserProfile;

namespace Minigame
{
	public class UPRodBot : UPRod
	{
		private float m_length;

		public UPRodBot(float length) : base(CatalogManager.Shared.InventoryManager.GetRod("inv.rod.uLightBasic"), false)
		{
			m_length = length;
		}

		public override float Length
		{
			get
			{
				return m_length;
			}
		}
	}
}
