using System;
using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.UserProfile {

	/// <summary>
	/// Represents energy of the user.
	/// </summary>
	public class UPEnergy {
		readonly JMEnergy m_energyRaw;
		UPCachedDateTime m_cachedLastTime;

		
		protected UPEnergy() {
			// Reads and writes of LastTime pass through a cache tied to the raw lastTime field.
			m_cachedLastTime = new UPCachedDateTime(() => m_energyRaw.lastTime, x => m_energyRaw.lastTime = x, "m_energyRaw.lastTime");
		}

		public UPEnergy(JMEnergy energyRaw) : this() {
			m_energyRaw = energyRaw;
		}

		/// <summary>
		/// Calls this() first so the cache exists before LastTime is written.
		/// </summary>
		public UPEnergy(JMEnergy energyRaw, DateTime lastTime) : this()
		{
			m_energyRaw = energyRaw;
			LastTime = lastTime;
		}


		/// <summary>
		/// Gets or sets the current value of the energy.
		/// </summary>
		public float Current {
			get { return m_energyRaw.current; }
			set { m_energyRaw.current = value; }
		}

		public DateTime LastTime {
			get { return m_cachedLastTime.Value; }
			set { m_cachedLastTime.Value = value; }
		}

	}
}
