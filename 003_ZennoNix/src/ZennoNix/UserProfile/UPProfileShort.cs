/*
 * Wraps a raw profile to expose its format version, parsed once at construction, and its
 * timestamp, which reads and writes the raw model directly.
 */
using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.UserProfile
{
    public class UPProfileShort
    {
        private readonly JMProfile m_profileRaw;

        public UPProfileShort(JMProfile profileRaw)
        {
            m_profileRaw = profileRaw;

            FormatVersion = new UPVersion(m_profileRaw.format_version);
        }

        public JMProfile ProfileRaw { get { return m_profileRaw; } }

        public UPVersion FormatVersion { get; private set; }

        public int Timestamp
        {
            get { return m_profileRaw.timestamp; }
            set { m_profileRaw.timestamp = value; }
        }
    }
}
