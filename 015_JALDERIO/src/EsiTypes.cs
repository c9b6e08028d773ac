using System;
using System.Xml;
using System.Xml.Serialization;

namespace JALDERIO
{
    // Classes of the EtherCAT device description (ESI) schema that the generated classes in
    // ConfigESIfile.cs and EtherCat.InitializeComponentAndEsiInfo.cs build on, with the members that are read.

    /// <summary>A language dependent text (LcId attribute, text content).</summary>
    [Serializable]
    public class NameType
    {
        [XmlAttribute] public string LcId { get; set; }
        [XmlText] public string Value { get; set; }
    }

    /// <summary>Vendor of a description file.</summary>
    [Serializable]
    public class VendorType
    {
        public string Id { get; set; }
        [XmlElement("Name")] public NameType[] Name { get; set; }
    }

    /// <summary>A device of a description file.</summary>
    [Serializable]
    public class DeviceType
    {
        [XmlElement("Name")] public NameType[] Name { get; set; }
    }

    /// <summary>A module of a description file.</summary>
    [Serializable]
    public class ModuleType
    {
        [XmlElement("Name")] public NameType[] Name { get; set; }
    }

    /// <summary>EEPROM data of a device.</summary>
    [Serializable]
    public class EepromType
    {
        public string ByteSize { get; set; }
        public string ConfigData { get; set; }
    }

    /// <summary>Vendor specific elements (kept as they are).</summary>
    [Serializable]
    public class VendorSpecificType
    {
        [XmlAnyElement] public XmlElement[] Any { get; set; }
    }

    /// <summary>Which image element a group carries.</summary>
    [Serializable]
    [XmlType(IncludeInSchema = false)]
    public enum ItemChoiceType1 { Image16x14, ImageData16x14, ImageFile16x14 }
}

namespace JALDERIO.Dict
{
    // The object dictionary of a device description (<Profile><Dictionary>), read with XmlSerializer.

    [Serializable]
    public class DictionaryType
    {
        [XmlArrayItem("DataType", IsNullable = false)] public DataTypeType[] DataTypes { get; set; }
        [XmlArrayItem("Object", IsNullable = false)] public ObjectType[] Objects { get; set; }
    }

    [Serializable]
    public class DataTypeType
    {
        public string Name { get; set; }
        public string BaseType { get; set; }
        public int BitSize { get; set; }
        [XmlElement("ArrayInfo", typeof(ArrayInfoType))]
        [XmlElement("EnumInfo", typeof(EnumInfoType))]
        [XmlElement("SubItem", typeof(SubItemType))]
        public object[] Items { get; set; }
    }

    [Serializable]
    public class ArrayInfoType
    {
        public int LBound { get; set; }
        public int Elements { get; set; }
    }

    [Serializable]
    public class EnumInfoType
    {
        [XmlElement("Text")] public NameType[] Text { get; set; }
        public int Enum { get; set; }
    }

    [Serializable]
    public class ObjectType
    {
        public string Index { get; set; }
        [XmlElement("Name")] public NameType[] Name { get; set; }
        [XmlElement("Comment")] public NameType[] Comment { get; set; }
        public string Type { get; set; }
        public int BitSize { get; set; }
        public ObjectFlagsType Flags { get; set; }
        [XmlArrayItem("Property", IsNullable = false)] public PropertyType[] Properties { get; set; }
    }

    [Serializable]
    public class SubItemType
    {
        public string SubIdx { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public int BitSize { get; set; }
        public int BitOffs { get; set; }
        public ObjectFlagsType Flags { get; set; }
    }

    [Serializable]
    public class PropertyType
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    [Serializable]
    public class ObjectFlagsType
    {
        public AccessType Access { get; set; }
        public PdoMappingType PdoMapping { get; set; }
        [XmlIgnore] public bool PdoMappingSpecified { get; set; }
        public string Attribute { get; set; }
    }

    /// <summary>Access of an object (ro, rw, wo) with the states it is restricted to.</summary>
    [Serializable]
    public class AccessType
    {
        [XmlAttribute] public AccessTypeReadRestrictions ReadRestrictions { get; set; }
        [XmlIgnore] public bool ReadRestrictionsSpecified { get; set; }
        [XmlAttribute] public AccessTypeWriteRestrictions WriteRestrictions { get; set; }
        [XmlIgnore] public bool WriteRestrictionsSpecified { get; set; }
        [XmlText] public string Value { get; set; }
    }

    [Flags]
    public enum AccessTypeReadRestrictions { PreOP = 1, PreOp = PreOP, SafeOP = 2, OP = 4, PreOP_SafeOP = 3, PreOP_OP = 5, SafeOP_OP = 6 }

    [Flags]
    public enum AccessTypeWriteRestrictions { PreOP = 1, PreOp = PreOP, SafeOP = 2, OP = 4, PreOP_SafeOP = 3, PreOP_OP = 5, SafeOP_OP = 6 }

    public enum PdoMappingType { T, R, TR, RT }
}
