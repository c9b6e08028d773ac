/*
 * Holds the optional working frame, the optional reference frame and the reference container for
 * one tree node, and reports -1 as the ID of any that is absent. The copy constructor shares the
 * same frame and container objects instead of creating new ones, so a change made through either
 * copy shows in both. NewRefTrafo keeps the reference frame's previous matrix in PrevRefTrafo. The
 * Drop methods and Clear set the parts back to null.
 */
using GLVisualizerNET;
using GarviNia.ModelTree.TreeViewModel;
using System;

namespace GarviNia.ModelTree.DataHandling
{
    public class TemporaryNodeData
    {
        public bool HasRefFrame { get { return RefFrame != null; } }
        public bool HasFrame { get { return Frame != null; } }
        public TempFrameData Frame { get; private set; } = null;
        public TempFrameData RefFrame { get; private set; } = null;
        public int IDFrame { get { return HasFrame ? Frame.ID : -1; } }
        public int IDRefFrame { get { return HasRefFrame ? RefFrame.ID : -1; } }
        public object RefContainerNode { get; private set; } = null; //base object or Tool object
        /// <summary>
        /// Both properties cast to NodeView, and they rely on SetRefContainer storing only NodeView
        /// instances.
        /// </summary>
        public int IDRefContainerNode { get { return RefContainerNode != null ? ((NodeView)RefContainerNode).CustomID : -1; } }
        public bool RefContainerIsTool { get { return RefContainerNode != null ? ((NodeView)RefContainerNode).NType == eNodeType.Tool : false; } }
        public matH4 PrevRefTrafo { get; private set; } = null;

        //*********Constructors and Inits*********
        public TemporaryNodeData() { }
        public TemporaryNodeData(TemporaryNodeData tnd)
        {
            this.Frame = tnd.Frame;
            this.RefFrame = tnd.RefFrame;
            this.RefContainerNode = tnd.RefContainerNode;
            this.PrevRefTrafo = tnd.PrevRefTrafo;
        }


        /// <summary>
        /// RefFrame must exist; the old matrix is saved before the new one is stored, so the
        /// previous placement stays available.
        /// </summary>
        public void NewRefTrafo(matH4 newMx)
        {
            PrevRefTrafo = new matH4(RefFrame.FrameTrafo);
            RefFrame.SetFrameTrafo(newMx);
        }
        
        public void SetRefContainer(Object newNodeBase)
        {
            // Any other object is ignored, and the current container stays in place.
            if (newNodeBase is NodeView)
                RefContainerNode = newNodeBase;
        }
        public void CreateFrame(int tNodeID)
        {
            Frame = new TempFrameData(tNodeID);
        }
        public void CreateRefFrame(int tNodeID)
        {
            RefFrame = new TempFrameData(tNodeID);
        }
        public void DropFrame()
        {
            Frame = null;
        }
        public void DropRefFrame()
        {
            RefFrame = null; 
            // PrevRefTrafo belongs to the reference frame, so it is discarded with it.
            PrevRefTrafo = null; 
        }
        public void DropRefContainerNode()
        {
            RefContainerNode = null;
        }
        public void Clear()
        {
            DropFrame();
            DropRefFrame();
            DropRefContainerNode();
        }

    } //end class TemporaryNodeData
}
