/*
 * Event data that copies a null-terminated ANSI string from native memory into a managed string
 * once, at construction, and exposes it read-only.
 */
using System;
using System.Runtime.InteropServices;

namespace GLVisualizerNET
{
    public unsafe class EventStringArgs : EventArgs
    {
        private string m_msg;
        public EventStringArgs(sbyte* arg)
        {

            IntPtr msgPtr = (IntPtr)arg;
            this.m_msg = Marshal.PtrToStringAnsi(msgPtr);
        }
        public string HMIMessage
        {
            get { return this.m_msg; }
        }
    }
}
