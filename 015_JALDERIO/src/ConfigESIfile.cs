using System;
using System.Xml.Serialization;

namespace JALDERIO
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GroupType
    {

        private GroupTypeType typeField;

        private NameType[] nameField;

        private NameType[] commentField;

        private object itemField;

        private ItemChoiceType1 itemElementNameField;

        private VendorSpecificType vendorSpecificField;

        /// <remarks/>
        public GroupTypeType Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Name")]
        public NameType[] Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Comment")]
        public NameType[] Comment
        {
            get
            {
                return this.commentField;
            }
            set
            {
                this.commentField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Image16x14", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("ImageData16x14", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("ImageFile16x14", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType1 ItemElementName
        {
            get
            {
                return this.itemElementNameField;
            }
            set
            {
                this.itemElementNameField = value;
            }
        }

        /// <remarks/>
        public VendorSpecificType VendorSpecific
        {
            get
            {
                return this.vendorSpecificField;
            }
            set
            {
                this.vendorSpecificField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class GroupTypeType
    {

        private string valueField;

        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class DeviceTypeEeprom : EepromType
    {

        private bool assignToPdiField;

        private bool assignToPdiFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool AssignToPdi
        {
            get
            {
                return this.assignToPdiField;
            }
            set
            {
                this.assignToPdiField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AssignToPdiSpecified
        {
            get
            {
                return this.assignToPdiFieldSpecified;
            }
            set
            {
                this.assignToPdiFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class EtherCATInfoDescriptions
    {

        private EtherCATInfoDescriptionsGroup[] groupsField;

        private EtherCATInfoDescriptionsDevice[] devicesField;

        private EtherCATInfoDescriptionsModule[] modulesField;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Group", IsNullable = false)]
        public EtherCATInfoDescriptionsGroup[] Groups
        {
            get
            {
                return this.groupsField;
            }
            set
            {
                this.groupsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Device", IsNullable = false)]
        public EtherCATInfoDescriptionsDevice[] Devices
        {
            get
            {
                return this.devicesField;
            }
            set
            {
                this.devicesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Module", IsNullable = false)]
        public EtherCATInfoDescriptionsModule[] Modules
        {
            get
            {
                return this.modulesField;
            }
            set
            {
                this.modulesField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class EtherCATInfoDescriptionsGroup : GroupType
    {

        private int sortOrderField;

        private bool sortOrderFieldSpecified;

        private string parentGroupField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int SortOrder
        {
            get
            {
                return this.sortOrderField;
            }
            set
            {
                this.sortOrderField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SortOrderSpecified
        {
            get
            {
                return this.sortOrderFieldSpecified;
            }
            set
            {
                this.sortOrderFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ParentGroup
        {
            get
            {
                return this.parentGroupField;
            }
            set
            {
                this.parentGroupField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class EtherCATInfoDescriptionsDevice : DeviceType
    {

        private bool invisibleField;

        private bool invisibleFieldSpecified;

        private string physicsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Invisible
        {
            get
            {
                return this.invisibleField;
            }
            set
            {
                this.invisibleField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InvisibleSpecified
        {
            get
            {
                return this.invisibleFieldSpecified;
            }
            set
            {
                this.invisibleFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Physics
        {
            get
            {
                return this.physicsField;
            }
            set
            {
                this.physicsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class EtherCATInfoDescriptionsModule : ModuleType
    {

        private string crc32Field;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Crc32
        {
            get
            {
                return this.crc32Field;
            }
            set
            {
                this.crc32Field = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class DeviceTypeESC
    {

        private string reg0108Field;

        private string reg0400Field;

        private string reg0410Field;

        private string reg0420Field;

        private VendorSpecificType vendorSpecificField;

        /// <remarks/>
        public string Reg0108
        {
            get
            {
                return this.reg0108Field;
            }
            set
            {
                this.reg0108Field = value;
            }
        }

        /// <remarks/>
        public string Reg0400
        {
            get
            {
                return this.reg0400Field;
            }
            set
            {
                this.reg0400Field = value;
            }
        }

        /// <remarks/>
        public string Reg0410
        {
            get
            {
                return this.reg0410Field;
            }
            set
            {
                this.reg0410Field = value;
            }
        }

        /// <remarks/>
        public string Reg0420
        {
            get
            {
                return this.reg0420Field;
            }
            set
            {
                this.reg0420Field = value;
            }
        }

        /// <remarks/>
        public VendorSpecificType VendorSpecific
        {
            get
            {
                return this.vendorSpecificField;
            }
            set
            {
                this.vendorSpecificField = value;
            }
        }
    }
}
