/*
 * Event data carrying one selection index, fixed at construction and read through SelectionIndex.
 */
using System;
namespace GLVisualizerNET
{
    public unsafe class SelectEventArgs : EventArgs
    {
        private int m_selected_idx;
        public SelectEventArgs(int arg)
        {
            this.m_selected_idx = arg;
        }
        public int SelectionIndex
        {
            get { return this.m_selected_idx; }
        }
    }
}
