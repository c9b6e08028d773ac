namespace CalraDor
{
    /// <summary>
    /// Numbers of the message lines (MsgN) under which this part logs through
    /// VELRETOREventClass.EventSetMsgFromCSharpFire (group 9). 901 and 902 are the C# info and
    /// error lines the other parts use; the number of the program line is not known, the next
    /// free one is taken.
    /// </summary>
    internal static class MemoryText
    {
        internal enum Line
        {
            LineProg = 903,
            LineProgResult = 904
        }
    }
}
