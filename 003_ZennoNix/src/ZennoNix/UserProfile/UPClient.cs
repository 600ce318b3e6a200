/*
 * Wraps a raw JMClient, keeping its type id string and the resolved catalog ClientType in step;
 * after construction each type change goes through a SetType overload that updates both, while
 * Count reads and writes the raw count directly.
 */
using UnityEngine;
using IxleNor;

using ZennoNix.Catalog;

namespace ZennoNix.UserProfile {
	public class UPClient {
		readonly JSONModel.JMClient m_clientRaw;
		ClientType m_clientType;


		public UPClient(ClientType clientType) {
			m_clientRaw = new JSONModel.JMClient { type = clientType.XmlModel.id };
			m_clientType = clientType;

			Count = 1;
		}

		/// <summary>
		/// The catalog type is looked up from the raw id through CatalogManager.Shared, so this
		/// constructor depends on that shared catalog; the stored count is kept as is.
		/// </summary>
		public UPClient(JSONModel.JMClient clientRaw) {
			m_clientRaw = clientRaw;
			SetType(m_clientRaw.type);
		}


		public JSONModel.JMClient ClientRaw { get { return m_clientRaw; } }

		public ZennoNix.Catalog.ClientType ClientType {
			get { return m_clientType; }
			set { SetType(value); }
		}

		public int Count {
			get { return m_clientRaw.count; }
			set { m_clientRaw.count = value; }
		}


		void SetType(string clientType) {
			m_clientType = ZennoNix.Catalog.CatalogManager.Shared.ClientTypeManager.GetClientType(clientType);
			m_clientRaw.type = clientType;
		}

		void SetType(ZennoNix.Catalog.ClientType clientType) {
			m_clientType = clientType;
			m_clientRaw.type = clientType.XmlModel.id;
		}

	}
}
