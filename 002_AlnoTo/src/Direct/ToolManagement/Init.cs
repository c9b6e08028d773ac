namespace AlnoTo.Direct.ToolManagement
{
    /// <summary>
    /// Tool management of the kernel: saving the tool table, the life counters, clearing the table.
    /// </summary>
    public class Init
    {
        public static int setToolTblSave()
        {
            return InitSerialize.setToolTblSave();
        }

        public static int clrToolTblSave()
        {
            return InitSerialize.clrToolTblSave();
        }

        public static uint SaveLifeCntData()
        {
            return InitSerialize.SaveLifeCntData();
        }

        public static int setToolRow_ClearTable()
        {
            return InitSerialize.setToolRow_ClearTable();
        }

        /// <summary>Tool management unit present (1).</summary>
        public static byte getToolManagement_TMU()
        {
            return InitSerialize.getToolManagement_TMU();
        }

        public static int getToolRow_ClearTable(ref ulong oError)
        {
            return InitSerialize.getToolRow_ClearTable(ref oError);
        }
    }
}
