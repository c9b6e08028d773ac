using System;
using System.Text;

namespace ScreenCleaning
{
    /// <summary>
    /// Base of the IP_* records: a native structure held as bytes (data), read and written
    /// field by field at byte offsets counted from baseOffset. A record made on a slice of
    /// another record's buffer shares that buffer.
    /// </summary>
    public class SelfMarshalledStruct
    {
        protected byte[] data;
        protected int baseOffset;

        public SelfMarshalledStruct(int size)
        {
            data = new byte[size];
            baseOffset = 0;
        }

        public SelfMarshalledStruct(byte[] data, int offset)
        {
            this.data = data;
            baseOffset = offset;
        }

        public int GetInt32(int offset)
        {
            return BitConverter.ToInt32(data, baseOffset + offset);
        }

        public long GetInt64(int offset)
        {
            return BitConverter.ToInt64(data, baseOffset + offset);
        }

        public uint GetUInt32(int offset)
        {
            return BitConverter.ToUInt32(data, baseOffset + offset);
        }

        /// <summary>
        /// A zero-terminated ASCII string in a field of length bytes.
        /// </summary>
        public string GetStringAscii(int offset, int length)
        {
            string s = Encoding.ASCII.GetString(data, baseOffset + offset, length);
            int end = s.IndexOf('\0');
            return end < 0 ? s : s.Substring(0, end);
        }

        public byte[] GetSlice(int offset, int length)
        {
            byte[] slice = new byte[length];
            Buffer.BlockCopy(data, baseOffset + offset, slice, 0, length);
            return slice;
        }

        /// <summary>
        /// Writes value as type t (Int32, UInt32, or string as zero-terminated ASCII) at offset.
        /// </summary>
        public void Set(Type t, int offset, object value)
        {
            byte[] bytes;
            if (t == typeof(string))
                bytes = Encoding.ASCII.GetBytes((string)value + "\0");
            else if (t == typeof(UInt32))
                bytes = BitConverter.GetBytes((uint)value);
            else
                bytes = BitConverter.GetBytes((int)value);
            Buffer.BlockCopy(bytes, 0, data, baseOffset + offset, bytes.Length);
        }
    }
}
