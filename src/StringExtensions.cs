namespace ZalbeRel
{
    public static class StringExtensions
    {
        /// <summary>
        /// The first maxLength characters of the string, or the whole string when it is shorter.
        /// </summary>
        public static string Truncate(this string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value) || value.Length <= maxLength)
            {
                return value;
            }
            return value.Substring(0, maxLength);
        }
    }
}
