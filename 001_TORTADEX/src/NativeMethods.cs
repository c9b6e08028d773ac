/*
 * Wraps two user32 calls: a window message registered by name in the static initializer, and
 * PostMessage, which can post it, for example to the broadcast handle.
 */
using System;
using System.Runtime.InteropServices;

namespace TORTADEX
{
    internal class NativeMethods
    {
        public static readonly int WM_SHOWME = NativeMethods.RegisterWindowMessage("WM_SHOWME");
        public const int HWND_BROADCAST = 65535;
        [DllImport("user32", EntryPoint = "PostMessage")]
        public static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);
        [DllImport("user32", EntryPoint = "RegisterWindowMessage")]
        public static extern int RegisterWindowMessage(string message);
    }
}
