/*
 * Empty success marker passed to update-profile success callbacks; it carries no data.
 */
namespace ZennoNix.UserSession
{
    public class UpdateProfileResult
    {
        public UpdateProfileResult()
        {
        }
    }
}
