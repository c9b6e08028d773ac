/*
 * Describes EtherCAT/CoE data types for conversion between the XML type names and CoE names and
 * indices. One static table of BaseType templates backs every lookup. GetType(string) and
 * IsXmlBaseType normalize a type string, try exact name matches first, then parse "STRING(n)" or
 * "ARRAY [0..n] OF X" to fit a variable-length template with a concrete length. GetType(string)
 * returns a private clone and swallows errors. IsXmlBaseType hands back the shared table entry
 * plus a separate length, and it throws on a bad format. GetType(int) searches by CoE index.
 */
using System;

namespace JALDERIO.ECAT
{
  public static class EcatDataTypes
  {
    /// <summary>
    /// One data type: XML name, CoE name, CoE index, element bit size, and whether the size is
    /// fixed. Act_Length is -1 while unset; otherwise it is the concrete length NameXml uses for
    /// variable types.
    /// </summary>
    public class BaseType
    {
      private string Xml_Name;
      private string CoE_Name;
      private ushort CoE_Index;
      private bool Fix_Length;
      private int Bit_Length;
      public int Act_Length;

      public BaseType(string xmlName, string coeName, ushort coeIndex, int bitLength, bool fixLength)
      {
        this.Xml_Name = xmlName;
        this.CoE_Name = coeName;
        this.CoE_Index = coeIndex;
        this.Fix_Length = fixLength;
        this.Bit_Length = bitLength;
        this.Act_Length = -1;
      }
      /// <summary>
      /// Fixed types, and variable types still at -1, return the stored template name. A variable
      /// type with a length builds a concrete name. For STRING, Act_Length is the character count.
      /// For arrays it is a byte count, divided by the element size in bytes to get the upper
      /// bound. Example: index 0x262 with Act_Length 12 gives 12/4-1=2, "ARRAY [0..2] OF DINT". A
      /// variable index not in the switch yields "unknown datatype".
      /// </summary>
      public string NameXml
      {
        get
        {
          if (Fix_Length)
            return Xml_Name;

          if (Act_Length > -1)
          {
            switch (CoE_Index)
            {
              case 0x09:
                return "STRING(" + Act_Length.ToString() + ")";
              case 0x0A:
                return "ARRAY [0.." + (Act_Length - 1).ToString() + "] OF BYTE";
              case 0x0B:
                return "ARRAY [0.." + (Act_Length / 2 - 1).ToString() + "] OF UINT";
              case 0x260:
                return "ARRAY [0.." + (Act_Length / 2 - 1).ToString() + "] OF INT";
              case 0x261:
                return "ARRAY [0.." + (Act_Length - 1).ToString() + "] OF SINT";
              case 0x262:
                return "ARRAY [0.." + (Act_Length / 4 - 1).ToString() + "] OF DINT";
              case 0x263:
                return "ARRAY [0.." + (Act_Length / 4 - 1).ToString() + "] OF UDINT";
              default:
                return "unknown datatype";
            }
          }
          return Xml_Name;
        }
      }
      public string NameCoE
      {
        get
        {
          return CoE_Name;
        }
      }
      public ushort Index
      {
        get
        {
          return CoE_Index;
        }
      }
      public bool FixLength
      {
        get
        {
          return Fix_Length;
        }
      }
      public int BitLength
      {
        get
        {
          return Bit_Length;
        }
      }
      public int ActLength
      {
        get
        {
          return Act_Length;
        }
        set
        {
          Act_Length = value;
        }
      }
      /// <summary>
      /// Copies every field into a new instance with the given length. The shared table entry is
      /// left untouched, so callers may set the length freely.
      /// </summary>
      public BaseType Clone(int iActLength)
      {
        return new BaseType(Xml_Name, CoE_Name, CoE_Index, Bit_Length, Fix_Length) { Act_Length = iActLength };
      }
    }
    /// <summary>
    /// Order matters: lookups return the first match. "BIT" precedes "BOOL", and both use CoE name
    /// BOOLEAN and index 1, so those keys resolve to "BIT". Only the last seven entries are
    /// variable-length, with "n" in their XML names.
    /// </summary>
    public static readonly BaseType[] BaseTypes = new BaseType[]
    {
      new BaseType("BIT", "BOOLEAN", 0x0001, 1, true),
      new BaseType("BOOL", "BOOLEAN", 0x0001, 1, true),
      new BaseType("BYTE", "BYTE", 0x001E, 8, true),
      new BaseType("WORD", "WORD", 0x001F, 16, true),
      new BaseType("DWORD", "DWORD", 0x0020, 32, true),

      new BaseType("BIT1", "BIT1", 0x0030, 1, true),
      new BaseType("BIT2", "BIT2", 0x0031, 2, true),
      new BaseType("BIT3", "BIT3", 0x0032, 3, true),
      new BaseType("BIT4", "BIT4", 0x0033, 4, true),
      new BaseType("BIT5", "BIT5", 0x0034, 5, true),
      new BaseType("BIT6", "BIT6", 0x0035, 6, true),
      new BaseType("BIT7", "BIT7", 0x0036, 7, true),
      new BaseType("BIT8", "BIT8", 0x0037, 8, true),
      new BaseType("BITARR8", "BITARR8", 0x002D, 8, true),
      new BaseType("BITARR16", "BITARR16", 0x002E, 16, true),
      new BaseType("BITARR32", "BITARR32", 0x002F, 32, true),

      new BaseType("SINT", "INTEGER8", 0x0002, 8, true),
      new BaseType("INT", "INTEGER16", 0x0003, 16, true),
      new BaseType("INT24", "INTEGER24", 0x0010, 24, true),
      new BaseType("DINT", "INTEGER32", 0x0004, 32, true),
      new BaseType("INT40", "INTEGER40", 0x0012, 40, true),
      new BaseType("INT48", "INTEGER48", 0x0013, 48, true),
      new BaseType("INT56", "INTEGER56", 0x0014, 56, true),
      new BaseType("LINT", "INTEGER64", 0x0015, 64, true),
      new BaseType("USINT", "UNSIGNED8", 0x0005, 8, true),
      new BaseType("UINT", "UNSIGNED16", 0x0006, 16, true),
      new BaseType("UINT24", "UNSIGNED24", 0x0016, 24, true),
      new BaseType("UDINT", "UNSIGNED32", 0x0007, 32, true),
      new BaseType("UINT40", "UNSIGNED40", 0x0018, 40, true),
      new BaseType("UINT48", "UNSIGNED48", 0x0019, 48, true),
      new BaseType("UINT56", "UNSIGNED56", 0x001A, 56, true),
      new BaseType("ULINT", "UNSIGNED64", 0x001B, 64, true),

      new BaseType("REAL", "REAL32", 0x0008, 32, true),
      new BaseType("LREAL", "REAL64", 0x0011, 64, true),

      new BaseType("GUID", "GUID", 0x001D, 128, true),

      new BaseType("STRING(n)", "VISIBLE_STRING", 0x0009, 8, false),
      new BaseType("ARRAY [0..n] OF BYTE", "OCTET_STRING", 0x000A, 8, false),
      new BaseType("ARRAY [0..n] OF UINT", "UNICODE_STRING", 0x000B, 16, false),

      new BaseType("ARRAY [0..n] OF INT", "ARRAY_OF_INT", 0x0260, 16, false),
      new BaseType("ARRAY [0..n] OF SINT", "ARRAY_OF_SINT", 0x0261, 8, false),
      new BaseType("ARRAY [0..n] OF DINT", "ARRAY_OF_DINT", 0x0262, 32, false),
      new BaseType("ARRAY [0..n] OF UDINT", "ARRAY_OF_UDINT", 0x0263, 32, false)
    };
    public static BaseType[] GetTypeArray
    {
      get
      {
        return BaseTypes;
      }
    }

    /// <summary>
    /// Returns a fresh clone, or null when nothing matches. Any parse error is caught and also
    /// gives null.
    /// </summary>
    public static BaseType GetType(string typeName)
    {
      try
      {
        // Spaces and tabs are removed everywhere and the text is upper-cased, so "array [0..3] of
        // uint" becomes "ARRAY[0..3]OFUINT". Template XML names keep their spaces, so variable
        // types only match through the parsing below or their CoE names.
        typeName = typeName.Trim(new char[] { ' ', '\t', '\v' });
        typeName = typeName.Replace("\t", "");
        typeName = typeName.Replace(" ", "");
        typeName = typeName.ToUpper();

        foreach (BaseType tp in BaseTypes)
        {
          if ((typeName == tp.NameXml) || (typeName == tp.NameCoE))
            return tp.Clone(-1);
        }

        // "STRING(10)" gives the digits between index 7 and the first ")", so the clone gets
        // length 10. A non-number throws and yields null.
        if (typeName.StartsWith("STRING("))
        {
          for (int i = 0; i < BaseTypes.Length; i++)
          {
            if (BaseTypes[i].NameXml.StartsWith("STRING("))
              return BaseTypes[i].Clone(Convert.ToUInt16(typeName.Substring(
                                                         7, typeName.IndexOf(")") - 7)));
          }
          return null;
        }

        // "ARRAY[0..3]OFUINT" gives suffix "UINT", skipping "]OF", and count 3+1=4. The template
        // suffix skips "] OF ", so "ARRAY [0..n] OF UINT" matches. Its length becomes 4*16/8 = 8
        // bytes, which NameXml turns back into "[0..3]".
        if (typeName.StartsWith("ARRAY[0.."))
        {
          string typeSuffix = typeName.Substring(typeName.IndexOf("]") + 3);
          uint arrayCount = Convert.ToUInt32(typeName.Substring(9, typeName.IndexOf("]") - 9)) + 1;

          for (int i = 0; i < BaseTypes.Length; i++)
          {
            if (BaseTypes[i].NameXml.StartsWith("ARRAY [0..") &&
                BaseTypes[i].NameXml.Substring(BaseTypes[i].NameXml.IndexOf("]") + 5) == typeSuffix)
              return BaseTypes[i].Clone((int)(arrayCount * BaseTypes[i].BitLength / 8));
          }
          return null;
        }

        return null;
      }
      catch
      {
        return null;
      }
    }

    /// <summary>
    /// Uses the same normalization and parsing, but oType is the shared table entry itself. The
    /// length goes out through oVarLength, which stays -1 for exact name matches. Unlike GetType,
    /// parse errors propagate.
    /// </summary>
    public static bool IsXmlBaseType(string xmlType, out BaseType oType, out int oVarLength)
    {
      oVarLength = -1;
      xmlType = xmlType.Trim(new char[] { ' ', '\t', '\v' });
      xmlType = xmlType.Replace("\t", "");
      xmlType = xmlType.Replace(" ", "");
      xmlType = xmlType.ToUpper();

      foreach (BaseType tp in BaseTypes)
      {
        if (xmlType == tp.NameXml)
        {
          oType = tp;
          return true;
        }
      }
      if (xmlType.StartsWith("STRING("))
      {
        for (int i = 0; i < BaseTypes.Length; i++)
        {
          if (BaseTypes[i].NameXml.StartsWith("STRING("))
          {
            oType = BaseTypes[i];
            // STRING length is the character count, as in GetType.
            oVarLength = Convert.ToUInt16(xmlType.Substring(7, xmlType.IndexOf(")") - 7));
            return true;
          }
        }
        throw new FormatException(ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0CA");
      }
      if (xmlType.StartsWith("ARRAY[0.."))
      {
        string typeSuffix = xmlType.Substring(xmlType.IndexOf("]") + 3);
        uint arrayCount = Convert.ToUInt32((xmlType.Substring(9, xmlType.IndexOf("]") - 9))) + 1;
        for (int i = 0; i < BaseTypes.Length; i++)
        {
          if (BaseTypes[i].NameXml.StartsWith("ARRAY [0..") &&
              BaseTypes[i].NameXml.Substring(BaseTypes[i].NameXml.IndexOf("]") + 5) == typeSuffix)
          {
            oType = BaseTypes[i];
            // Here the length is count times BitLength without dividing by 8. "ARRAY[0..3]OFUINT"
            // gives 4*16 = 64, where GetType gives 8.
            oVarLength = (int)(arrayCount * BaseTypes[i].BitLength);
            return true;
          }
        }
        throw new FormatException(ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0CB (" + typeSuffix + ")");
      }

      // When nothing matches, the result is false and oType is still set to the first table entry.
      oType = EcatDataTypes.BaseTypes[0];
      return false;
    }

    /// <summary>
    /// Returns the shared table entry, not a clone, so changing its ActLength changes the table for
    /// every later caller. For index 1 the first match, "BIT", wins.
    /// </summary>
    public static BaseType GetType(int typeIndex)
    {
      foreach (BaseType tp in EcatDataTypes.BaseTypes)
      {
        if (typeIndex == tp.Index)
          return tp;
      }
      return null;
    }

    public static BaseType Convert_XmlToCoE()
    {
      return null;
    }

    public static BaseType Convert_CoEToXml()
    {
      return null;
    }

    /// <summary>
    /// Errors from the lookup count as false. With fixedOnly, a matched variable type such as
    /// "STRING(8)" also gives false.
    /// </summary>
    public static bool IsBaseType(string typeName, bool fixedOnly)
    {
      try
      {
        BaseType exp = GetType(typeName);
        if (exp != null)
        {
          if (fixedOnly)
            return exp.FixLength;
          else
            return true;
        }
        else
          return false;
      }
      catch
      {
        return false;
      }
    }
  }
}
