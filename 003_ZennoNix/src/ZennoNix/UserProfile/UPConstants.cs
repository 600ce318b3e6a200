namespace ZennoNix.UserProfile
{
    /// <summary>
    /// Класс для хранения констант.
    /// </summary>
    public class UPConstants
    {
        public UPConstants()
        {
        }

        /// <summary>
        /// Формат строки с датой.
        /// </summary>
        public static string ISODateFormatter = "yyyy-MM-ddTHH:mm:ss";
    }
}
