namespace MelbeDor
{
  /// <summary>
  /// The symbol table of the PLC program in force (read at the start, opened or saved by the editor), where the service screens (IO test) look names up.
  /// </summary>
  public static class CPlcSymbTable
  {
    public static PlcSymb.tPlcSymbTable PlcSymbTable = new PlcSymb.tPlcSymbTable();
  }
}
