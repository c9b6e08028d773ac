namespace AlnoTo.Direct.PLC {
  /// <summary>PLC registers and I/O ports of the kernel.</summary>
  public class Registers {
    /// <summary>Reads the I/O ports of the PLC into mem (size entries).</summary>
    public static int GetIoPorts(ref int[] mem, int size) {
      return RegistersSerialize.GetIoPorts(ref mem, size);
    }

    /// <summary>Sets the bits of mask in the register addr to value.</summary>
    public static int PlcSetBit(int addr, int mask, int value) {
      return RegistersSerialize.PlcSetBit(addr, mask, value);
    }

    public static int PlcSetReg(int addr, int value) {
      return RegistersSerialize.PlcSetReg(addr, value);
    }

    public static int PlcSetReg(int iStartAddr, int[] value) {
      return RegistersSerialize.PlcSetReg(iStartAddr, value);
    }

    public static int PlcSetDouble(int addr, double value) {
      return RegistersSerialize.PlcSetDouble(addr, value);
    }

    public static int PlcSetDouble(int iStartAddr, double[] value) {
      return RegistersSerialize.PlcSetDouble(iStartAddr, value);
    }

    public static int PlcGetReg(int iStartAddr, ref int value) {
      return RegistersSerialize.PlcGetReg(iStartAddr, ref value);
    }

    public static int PlcGetReg(int iStartAddr, ref int[] value) {
      return RegistersSerialize.PlcGetReg(iStartAddr, ref value);
    }

    public static int PlcGetDouble(int iStartAddr, ref double value) {
      return RegistersSerialize.PlcGetDouble(iStartAddr, ref value);
    }

    public static int PlcGetDouble(int iStartAddr, ref double[] value) {
      return RegistersSerialize.PlcGetDouble(iStartAddr, ref value);
    }
  }
}
