/*
 * Parses a dot-separated version string into its first two numbers: "1.0" gives Major 1 and Minor
 * 0; any further parts are ignored.
 */
using System;

namespace ZennoNix.UserProfile
{
    public class UPVersion
    {
        public UPVersion(string versionString)
        {
            string[] versions = versionString.Split(new [] {'.'});

            Major = Int32.Parse(versions[0]);
            Minor = Int32.Parse(versions[1]);
        }

        public int Major { get; private set; }

        public int Minor { get; private set; }
    }
}
