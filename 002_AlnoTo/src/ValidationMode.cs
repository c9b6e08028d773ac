namespace AlnoTo
{
    /// <summary>
    /// When a configuration file (an EtherCAT XML description) is checked against its schema.
    /// </summary>
    public enum ValidationMode
    {
        NeverValidate,
        NecessaryValidation,
        AlwaysValidate,
        XMLParser
    }
}
