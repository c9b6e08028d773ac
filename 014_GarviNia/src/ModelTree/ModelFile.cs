/*
 * Wraps file existence checks, stream opening and thumbnail loading, and derives a Fixture
 * directory from a Mach file path in the nested Mach class. Each stream and existence helper
 * branches on use_NTFS_ADS_file. When it is false, as set here, System.IO.File is used. When it is
 * true, kernel32 GetFileAttributes or CreateFile is called and the handle is wrapped in a
 * FileStream, with null returned for an invalid handle. GetImgFromPath combines FileExists and
 * GetStreamRead, and GetXmlThumbnailImgPath derives the png path that sits next to an xml file.
 */
using System;
using Wm = System.Windows.Media;
using Wmi = System.Windows.Media.Imaging;
using Ms = Microsoft.Win32;
using IO = System.IO;
using System.Runtime.InteropServices;
using System.Linq;

namespace GarviNia.ModelTree
{
    /// <summary>
    /// Class for maintaining data model and file structure.
    /// </summary>
    public class ModelFile
    {
        /// <summary>
        /// The values of these enums are cast to uint and passed straight to CreateFile as access,
        /// share, disposition and attribute arguments.
        /// </summary>
        [Flags]
        private enum EFileAccess : uint
        {
            GenericRead = 0x80000000,
            GenericWrite = 0x40000000,
            GenericExecute = 0x20000000,
            GenericAll = 0x10000000
        }

        [Flags]
        private enum EFileShare : uint
        {
            None = 0x00000000,
            Read = 0x00000001,
            Write = 0x00000002,
            Delete = 0x00000004
        }

        private enum ECreationDisposition : uint
        {
            New = 1,
            CreateAlways = 2,
            OpenExisting = 3,
            OpenAlways = 4,
            TruncateExisting = 5
        }

        [Flags]
        private enum EFileAttributes : uint
        {
            Normal = 0x00000080
        }

        /// <summary>
        /// Returns -1 when the file cannot be found or read. FileExists tests for that value.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int GetFileAttributes(string lpFileName);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern Microsoft.Win32.SafeHandles.SafeFileHandle CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);


        /// <summary>
        /// While this is false, every helper below takes the System.IO branch.
        /// </summary>
        private static readonly bool use_NTFS_ADS_file = false;

        /// <summary>
        /// Class that encapsulates the data model.
        /// </summary>
        public class Mach
        {
            /// <summary>
            /// Path of Mach.xml file.
            /// </summary>
            public string MachFileName { get; private set; } = "";

            /// <summary>
            /// Path of Standard.msxml file.
            /// </summary>
            public string[] EditSubtreeFile { get; set; } = null;

            /// <summary>
            /// Path of ActiveStandard.msxml.
            /// </summary>
            public string[] ActiveSubtreeFile { get; set; } = null;

            /// <summary>
            /// Path of Fixture directory in data model.
            /// </summary>
            public string UserDirectory { get; private set; } = "";

            /// <summary>
            /// Constructor that initializes paths, for example UserDirectory.
            /// </summary>
            /// <param name="iMachFileName">Path of Mach.xml file.</param>
            public Mach(string iMachFileName)
            {
                // UserDirectory is set only when the file exists, sits in a folder named Machine,
                // and that folder's parent is named MachData. The name checks use case-sensitive
                // string equality. For example, X\MachData\Machine\Mach.xml gives
                // X\MachData\Fixture, which is created if missing. In every other case
                // UserDirectory stays "".
                MachFileName = iMachFileName;

                if (MachFileName != null && MachFileName != "")
                {
                    IO.FileInfo fi = new IO.FileInfo(MachFileName);
                    if (fi.Exists)
                    {
                        IO.DirectoryInfo dir1 = fi.Directory;
                        if (dir1.Name == "Machine")
                        {
                            IO.DirectoryInfo dir2 = dir1.Parent;
                            if (dir2.Name == "MachData")
                            {
                                IO.DirectoryInfo dirUser = new IO.DirectoryInfo(dir2.FullName + @"\Fixture");
                                if (!dirUser.Exists)
                                    dirUser = dir2.CreateSubdirectory("Fixture");

                                UserDirectory = dirUser.FullName;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Function changes file directory for temporary file use.
            /// </summary>
            /// <param name="iEditSubtreeFile"></param>
            /// <returns></returns>
            public string GetTempFileName(string iEditSubtreeFile)
            {
                string res = "";

                // This is an exact match against the array. If EditSubtreeFile is still null, the
                // LINQ Contains call throws ArgumentNullException. A path that is not in the array
                // returns "".
                if (EditSubtreeFile.Contains(iEditSubtreeFile))
                    res = iEditSubtreeFile.Replace(Properties.Resources.CustomSubtreeFileName, "temp");

                return res;
            }
        }

        /// <summary>
        /// Function checks if a file exists.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool FileExists(string filePath)
        {
            if (use_NTFS_ADS_file)
            {
                int rc = GetFileAttributes(filePath);
                return (rc != -1);
            }
            else
                return IO.File.Exists(filePath);
        }

        /// <summary>
        /// Function opens a file stream to read.
        /// </summary>
        /// <param name="iPath"></param>
        /// <returns></returns>
        public static IO.FileStream GetStreamRead(string iPath)
        {
            if (use_NTFS_ADS_file)
            {
                // The handle is opened for reading with read sharing only, and only for an
                // existing file. A missing file gives an invalid handle, so the method returns
                // null and callers must check for it.
                Microsoft.Win32.SafeHandles.SafeFileHandle handle = CreateFile(iPath, (uint)EFileAccess.GenericRead
                                                                       , (uint)EFileShare.Read
                                                                       , IntPtr.Zero
                                                                       , (uint)ECreationDisposition.OpenExisting
                                                                       , (uint)EFileAttributes.Normal
                                                                       , IntPtr.Zero);

                if (handle.IsInvalid)
                    return null;
                else
                    return new System.IO.FileStream(handle, System.IO.FileAccess.Read);
            }
            else
                return IO.File.OpenRead(iPath);
        }

        /// <summary>
        /// Function opens a file stream to write.
        /// </summary>
        /// <param name="iPath"></param>
        /// <returns></returns>
        public static IO.FileStream GetStreamWrite(string iPath)
        {
            if (use_NTFS_ADS_file)
            {
                // OpenExisting means this branch returns null for a missing file, whereas
                // File.OpenWrite below creates the file. In both branches existing content is not
                // truncated, so bytes beyond the written length remain.
                Microsoft.Win32.SafeHandles.SafeFileHandle handle = CreateFile(iPath, (uint)EFileAccess.GenericWrite
                                                                   , (uint)EFileShare.Write
                                                                   , IntPtr.Zero
                                                                   , (uint)ECreationDisposition.OpenExisting
                                                                   , (uint)EFileAttributes.Normal
                                                                   , IntPtr.Zero);

                if (handle.IsInvalid)
                    return null;
                else
                    return new System.IO.FileStream(handle, System.IO.FileAccess.Write);
            }
            else
                return IO.File.OpenWrite(iPath);
        }

        /// <summary>
        /// Function creates a new file stream for writing.
        /// </summary>
        /// <param name="iPath"></param>
        /// <returns></returns>
        public static IO.FileStream CreateFileStream(string iPath)
        {
            if (use_NTFS_ADS_file)
            {
                // CreateAlways creates the file or overwrites an existing one, which matches
                // File.Create below.
                Microsoft.Win32.SafeHandles.SafeFileHandle handle = CreateFile(iPath, (uint)EFileAccess.GenericWrite
                                                                          , (uint)EFileShare.Write
                                                                          , IntPtr.Zero
                                                                          , (uint)ECreationDisposition.CreateAlways
                                                                          , (uint)EFileAttributes.Normal
                                                                          , IntPtr.Zero);

                if (handle.IsInvalid)
                    return null;
                else
                    return new System.IO.FileStream(handle, System.IO.FileAccess.Write);
            }
            else
                return IO.File.Create(iPath);
        }

        /// <summary>
        /// Function gets an image file into memory from file path.
        /// </summary>
        /// <param name="iPath"></param>
        /// <returns></returns>
        public static Wmi.BitmapSource GetImgFromPath(string iPath)
        {
            Wmi.BitmapImage im = null;
            // A missing file, or a null stream, returns null instead of an image.
            if (FileExists(iPath))
            {
                IO.FileStream stream = GetStreamRead(iPath);
                if (stream == null)
                    return im;
                try
                {
                    im = new Wmi.BitmapImage();
                    im.BeginInit();
                    // OnLoad decodes the whole image during EndInit, which allows the finally
                    // block to close the stream. Freeze then makes the bitmap read-only so it can
                    // be used from other threads.
                    im.CacheOption = Wmi.BitmapCacheOption.OnLoad;
                    im.StreamSource = stream;
                    im.EndInit();

                    im.Freeze();
                }
                finally
                {
                    stream.Close();
                    stream.Dispose();
                }
            }
            return im;
        }

        public static string GetXmlThumbnailImgPath(string iXmlPath)
        {
            // The text after the last dot is replaced by png: dir\model.xml becomes dir\model.png.
            // A path with no dot gives -1, and Substring then throws ArgumentOutOfRangeException.
            int ind = iXmlPath.LastIndexOf('.');
            string res = iXmlPath.Substring(0, ind);
            res += ".png";
            return res;
        }
    }
}
