namespace SELRADOR
{
    /// <summary>
    /// Character sequences used when NC text is built
    /// </summary>
    public static class CharConstants
    {
        /// <summary>The line end of the NC programs</summary>
        public const string CrLf = "\r\n";
    }
}
