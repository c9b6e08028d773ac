using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace CalvoLio
{
    /// <summary>
    /// Enum for indication of what effect that change a parameter.
    /// </summary>
    public enum writeEffect
    {
        Allways = 0,
        OnlyStart = 1,
        Never = 2
    }
}
