/*
 * A file stream that keeps the CRC-32 (IEEE 802.3) of the bytes read through it, so that a reader
 * can check a file's trailing CRC against CRCforRead.
 */
using System.IO;

namespace TelmeDor
{
    public class NCTFileStream : FileStream
    {
        private static readonly uint[] table = MakeTable();
        private uint crc = 0xFFFFFFFF;

        public NCTFileStream(string path, FileMode mode, FileAccess access) : base(path, mode, access)
        {
        }

        public NCTFileStream(string path, FileMode mode, FileAccess access, FileShare share) : base(path, mode, access, share)
        {
        }

        /// <summary>The CRC-32 of the bytes read so far.</summary>
        public uint CRCforRead
        {
            get { return ~crc; }
        }

        public override int Read(byte[] array, int offset, int count)
        {
            int n = base.Read(array, offset, count);
            for (int i = offset; i < offset + n; i++)
                crc = table[(crc ^ array[i]) & 0xFF] ^ (crc >> 8);
            return n;
        }

        public override int ReadByte()
        {
            int b = base.ReadByte();
            if (b >= 0)
                crc = table[(crc ^ (uint)b) & 0xFF] ^ (crc >> 8);
            return b;
        }

        private static uint[] MakeTable()
        {
            uint[] t = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                t[i] = c;
            }
            return t;
        }
    }
}
