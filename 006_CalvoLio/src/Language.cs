namespace CalvoLio
{
    /// <summary>
    /// Classe Language
    /// </summary>
    internal class Language
    {
        /// <summary>
        /// contructor
        /// </summary>
        public Language()
        {
        }
    }
}
