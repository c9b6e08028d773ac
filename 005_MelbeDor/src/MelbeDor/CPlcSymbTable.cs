namespace MelbeDor
{
  /// <summary>
  /// The symbol table of the PLC program in the editor, where the service screens (IO test) look names up.
  /// </summary>
  public static class CPlcSymbTable
  {
    public static PlcSymb.tPlcSymbTable PlcSymbTable = new PlcSymb.tPlcSymbTable();
  }
}
