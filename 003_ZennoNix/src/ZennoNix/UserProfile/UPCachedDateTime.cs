/*
 * Presents a string field, reached through a getter and a setter, as a DateTime. The first read
 * parses the string with the ISO format and invariant culture and caches the result. A write
 * formats the value back through the setter and clears the cache, so the next read parses the
 * stored string again.
 */
using System;
using System.Globalization;
using IxleNor;
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.UserProfile
{
	public class UPCachedDateTime
	{
		Func<string> m_getter;
		Action<string> m_setter;
		string m_fieldDescription;
		/// <summary>
		/// Used as the result when the stored string is null, if one was given.
		/// </summary>
		DateTime? m_nullValue;


		/// <summary>
		/// Null until the first successful parse, and null again after every write.
		/// </summary>
		DateTime? m_cachedValue;


		public UPCachedDateTime(Func<string> getter, Action<string> setter, string fieldDescription)
			: this(getter, setter, fieldDescription, null)
		{
		}


		public UPCachedDateTime(Func<string> getter, Action<string> setter, string fieldDescription, DateTime? nullValue)
		{
			Debug.Assert(getter != null, "Getter is null, " + fieldDescription ?? string.Empty);
			Debug.Assert(setter != null, "Getter is null, " + fieldDescription ?? string.Empty);

			m_getter = getter;
			m_setter = setter;
			m_fieldDescription = fieldDescription;
			m_nullValue = nullValue;
		}


		public DateTime Value
		{
			set
			{
				SetInternal(value);
			}
			get
			{
				return GetInternal();
			}
		}


		DateTime GetInternal()
		{
			if (!m_cachedValue.HasValue)
			{
				string val = m_getter();
				if (val == null)
				{
					// The fallback is returned without being cached, so each read calls the getter
					// again until a real value is stored.
					if (m_nullValue.HasValue)
					{
						return m_nullValue.Value;
					}
					else
					{
						Debug.Assert(false, m_fieldDescription + " can not be null");
					}
				}

				m_cachedValue = DateTime.ParseExact(val, UPConstants.ISODateFormatter, CultureInfo.InvariantCulture);
			}

			return m_cachedValue.Value;
		}


		void SetInternal(DateTime value)
		{
			// Clearing the cache first means the next read reparses what the setter stored instead
			// of returning the old cached value.
			m_cachedValue = null;
			m_setter(value.ToString(UPConstants.ISODateFormatter, CultureInfo.InvariantCulture));
		}
	}
}
