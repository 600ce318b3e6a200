/*
 * Turns a server accounts payload into an array of UPUser, parsing each account with the UPUser
 * constructor and replacing any account whose parse throws with a fresh profile under the same id.
 */
using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using IxleNor;
using ZennoNix.UserProfile.JSONModel;

using log4net;

namespace ZennoNix.UserProfile
{
    /// <summary>
    /// 1) По умолчанию на клиенте ничего не создается - множество пустое
    /// 2) Если Сервер вернул пустой массив - массив аккаунтов остается пустым на клиенте
    /// </summary>
    public class UPUsersArray
	{
        private static ILog LOG = LogManager.GetLogger(typeof(UPUsersArray));

        // ---------------------------------------------------

        private readonly ZennoNix.UserProfile.JSONModel.JMUsersArray m_usersArrayRaw;
        
		// ---------------------------------------------------
		// Constructors
		
		private UPUsersArray (JObject json) 
        {
            m_usersArrayRaw = new JMUsersArray(json);

            // An empty list, or a list holding a single null entry such as [null], is treated as
            // having no accounts and yields a zero-length array.
            if (m_usersArrayRaw.accounts.Count == 0 || (m_usersArrayRaw.accounts.Count == 1 && m_usersArrayRaw.accounts[0] == null))
            {
                UserProfiles = new UPUser[0];
            }
            else
            {
                UserProfiles = new UPUser[m_usersArrayRaw.accounts.Count];

                for (int i = 0; i < m_usersArrayRaw.accounts.Count; i++)
                {
                    JMUser raw = m_usersArrayRaw.accounts[i];
                    // A parse failure is logged at debug level and does not stop the loop; that
                    // account keeps only its userId and gets a newly created profile.
                    try
                    {
                        UserProfiles[i] = new UPUser(raw);
                    }
                    catch (Exception)
                    {
                        LOG.Debug("Profile has been parsed with error, so it has been created newly.");

                        UserProfiles[i] = new UPUser(raw.userId);
                    }
                }
            }
        }
        
		// ---------------------------------------------------
		// Static methods
		
		public static UPUsersArray DeserializeFromJSON(string jsonString)
		{
			// JObject.Parse throws on malformed text, so no array is returned in that case.
			return new UPUsersArray(JObject.Parse(jsonString));
		}

        public static UPUsersArray DeserializeFromObject(JObject json)
        {
            return new UPUsersArray(json);
        }

		// ---------------------------------------------------
		// Properties

		public UPUser[] UserProfiles { get; private set; }
	}

}
