/*
 * XmlSerializer classes for an EtherCATMailbox document: the root holds one optional section per
 * mailbox protocol, each section an array of init commands, and each command class lists the child
 * elements it takes.
 */
using System;
using System.Xml.Serialization;

namespace JALDERIO.ECAT
{
    // The start-up list of a third-party configuration tool (<EtherCATMailbox> with the init commands of each
    // mailbox protocol), read with XmlSerializer by ConfigurationView.ImportStartupXml; only what it reads.

    [Serializable]
    [XmlRoot("EtherCATMailbox")]
    public class EtherCATMailbox
    {
        /// <summary>
        /// An absent protocol element leaves its property null.
        /// </summary>
        public EtherCATMailboxCoE CoE { get; set; }
        public EtherCATMailboxSoE SoE { get; set; }
        public EtherCATMailboxAoE AoE { get; set; }
        public EtherCATMailboxEoE EoE { get; set; }
    }

    [Serializable]
    public class EtherCATMailboxCoE
    {
        /// <summary>
        /// Without XmlArray the wrapper element takes the property name, so commands are read from
        /// InitCmd elements inside an InitCmds element.
        /// </summary>
        [XmlArrayItem("InitCmd", IsNullable = false)] public EtherCATMailboxCoEInitCmd[] InitCmds { get; set; }
    }

    [Serializable]
    public class EtherCATMailboxSoE
    {
        [XmlArrayItem("InitCmd", IsNullable = false)] public EtherCATMailboxSoEInitCmd[] InitCmds { get; set; }
    }

    [Serializable]
    public class EtherCATMailboxAoE
    {
        [XmlArrayItem("InitCmd", IsNullable = false)] public EtherCATMailboxAoEInitCmd[] InitCmds { get; set; }
    }

    [Serializable]
    public class EtherCATMailboxEoE
    {
        [XmlArrayItem("InitCmd", IsNullable = false)] public EtherCATMailboxEoEInitCmd[] InitCmds { get; set; }
    }

    [Serializable]
    public class EtherCATMailboxCoEInitCmd
    {
        public string Transition { get; set; }
        public int Ccs { get; set; }
        /// <summary>
        /// Numeric fields are read as plain decimal XML numbers; Data stays text for the caller to
        /// convert.
        /// </summary>
        public ushort Index { get; set; }
        public byte SubIndex { get; set; }
        public string Data { get; set; }
        [XmlAttribute] public bool CompleteAccess { get; set; }
        /// <summary>
        /// XmlSerializer sets this true only when the CompleteAccess attribute is present, so a
        /// false CompleteAccess with this false means the attribute was absent; XmlIgnore keeps
        /// this flag out of the XML.
        /// </summary>
        [XmlIgnore] public bool CompleteAccessSpecified { get; set; }
    }

    [Serializable]
    public class EtherCATMailboxSoEInitCmd
    {
        public string Transition { get; set; }
        public byte OpCode { get; set; }
        public byte DriveNo { get; set; }
        public ushort IDN { get; set; }
        public string Data { get; set; }
    }

    [Serializable]
    public class EtherCATMailboxAoEInitCmd
    {
        public string Transition { get; set; }
        public string Data { get; set; }
    }

    [Serializable]
    public class EtherCATMailboxEoEInitCmd
    {
        public string Transition { get; set; }
        public string Data { get; set; }
    }
}
