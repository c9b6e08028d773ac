using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using AlnoTo.Properties;
using VELRETOR.Managers;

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
