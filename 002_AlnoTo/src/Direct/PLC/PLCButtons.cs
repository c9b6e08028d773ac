namespace AlnoTo.Direct.PLC {
  public class PLCButtons {
    /// <summary>The command triggers an asynchronous event for the opposite interface partner. The function stores the corresponding 
    /// byte-for-byte in the shared memory. That is executed  whether or not the opposite interface partner causes any reaction.</summary>
    public static int PlcSetMsg(uint val, uint index) {
      return PLCButtonsSerialize.PlcSetMsg(val, index);
    }

    /// <summary>The command returns the value of the requested PLC button.</summary>
    /// <param name="val">Return value.</param>
    /// <param name="index">Index with the PLC button to be read.</param>
    public static int PlcGetMsg(ref uint val, uint index) {
      return PLCButtonsSerialize.PlcGetMsg(ref val, index);
    }
  }
}
