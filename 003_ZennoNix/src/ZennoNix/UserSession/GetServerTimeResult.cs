/*
 * Carries the server time returned by a time request, fixed at construction.
 */
using System;

namespace ZennoNix.UserSession
{
    public class GetServerTimeResult
    {        
        public GetServerTimeResult( DateTime time )
        {
            Time = time;
        }

        public DateTime Time
        {
            get;
            private set;
        }
    }
}
