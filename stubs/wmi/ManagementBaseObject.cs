// Stand-in for System.Management.ManagementBaseObject, PropertyDataCollection and PropertyData
// (WMI objects of the .NET Framework, "not implemented" under Mono). An object is its class name
// and a bag of named values; names are matched without regard to case, as WMI does. A property
// that the object does not hold reads as null.
using System.Collections.Generic;

namespace System.Management
{
    public class ManagementBaseObject
    {
        internal string ClassName;
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal ManagementBaseObject(string className)
        {
            ClassName = className;
        }

        public PropertyDataCollection Properties
        {
            get { return new PropertyDataCollection(this); }
        }

        public object this[string propertyName]
        {
            get { return GetPropertyValue(propertyName); }
            set { SetPropertyValue(propertyName, value); }
        }

        public object GetPropertyValue(string propertyName)
        {
            object value;
            return Values.TryGetValue(propertyName, out value) ? value : null;
        }

        public void SetPropertyValue(string propertyName, object propertyValue)
        {
            Values[propertyName] = propertyValue;
        }
    }

    public class PropertyDataCollection
    {
        readonly ManagementBaseObject owner;

        internal PropertyDataCollection(ManagementBaseObject owner)
        {
            this.owner = owner;
        }

        public PropertyData this[string propertyName]
        {
            get { return new PropertyData(owner, propertyName); }
        }
    }

    public class PropertyData
    {
        readonly ManagementBaseObject owner;

        internal PropertyData(ManagementBaseObject owner, string name)
        {
            this.owner = owner;
            Name = name;
        }

        public string Name { get; private set; }

        public object Value
        {
            get { return owner.GetPropertyValue(Name); }
            set { owner.SetPropertyValue(Name, value); }
        }
    }
}
