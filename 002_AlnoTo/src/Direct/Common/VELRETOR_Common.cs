namespace AlnoTo.Direct.Common
{
    /// <summary>
    /// Common definitions of the Direct layer, imported with "using static" by its serializers.
    /// </summary>
    public static class VELRETOR_Common
    {
    }
}
