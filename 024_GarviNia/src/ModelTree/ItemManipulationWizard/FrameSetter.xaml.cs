/*
 * Lets the user edit one frame, either the reference frame or the measurement frame, through
 * position boxes (X, Y, Z), rotation boxes (A, B, C) and one corner combo box per axis. Init must
 * run first, because it sets FColl, picks which frame is edited and fills the controls. Show reads
 * that frame's matrix and corners from FColl.Ask and puts them into the controls. Each user edit
 * goes to FColl.Do.pMoveFrame and is followed by Show, so the controls always reflect what is
 * stored. Validate reports whether the controls still match the stored frame.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using GLVisualizerNET;
using GarviNia.ModelTree.DataHandling;
using static GarviNia.ModelTree.DataHandling.EditorData;
using GarviNia.ModelTree.ItemManipulation;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.ItemManipulation.Panels;

namespace GarviNia.ModelTree.ItemManipulationWizard
{
    public partial class FrameSetter : UserControl, INormalItem
    {
        #region Private variables
        private EditorMethods FColl;
        /// <summary>
        /// Set by Init; it decides whether every read and move uses the reference matrix and
        /// corners or the measurement frame and corners.
        /// </summary>
        private bool IsRefFrame = false;
        #endregion

        /// <summary>
        /// Dependency property allowing for the
        /// change of this panel's font size.
        /// </summary>
        public static readonly DependencyProperty FontSizeMProperty =
            DependencyProperty.Register("FontSizeM", typeof(double), typeof(FrameSetter), new PropertyMetadata(12.0));

        #region Interface implementation
        /// <summary>
        /// Interface property that prevents the window's
        /// refreshment when the progress status is changed.
        /// </summary>
        public object ProgressStatus { get; set; } = new ProgressData("", eProgressState.Inactive);
        #endregion

        #region Constructor
        public FrameSetter()
        {
            InitializeComponent();
        }
        #endregion

        #region Interface implementation

        public int ID { get; private set; }
        public string ItemName { get; private set; }

        /// <summary>
        /// Property holding references to the predecessor, object
        /// that called the visibility of either of the panels, 
        /// <see cref="NormalMenuItem"/> or <see cref="ExternalMenuItem"/>.
        /// </summary>
        public object ParentItem { get; set; }

        /// <summary>
        /// Property holding references to the subscriber, object
        /// that needs to be called before UI refreshment.
        /// </summary>
        public object ChildItem { get; set; }
        
        /// <summary>
        /// Interface property providing the possibility of changing
        /// the font size for this panel only.
        /// </summary>
        public double FontSizeM
        {
            get { return (double)GetValue(FontSizeMProperty); }
            set { this.SetValue(FontSizeMProperty, value); }
        }

        public bool Subscribed { get; set; }

        public event EventHandler OpRequest;

        public void Init(int iID, string iName, EditorMethods functions)
        {
            ID = iID;
            ItemName = iName;
            FColl = functions;
            // Only ID 6 edits the reference frame; every other ID edits the measurement frame.
            IsRefFrame = ID == 6;
            xyzTBox.Init(eAxis.X, eAxis.Y, eAxis.Z);
            abcTBox.Init(eAxis.A, eAxis.B, eAxis.C);
            // Each axis list starts with its "original" entry, followed by minus, middle and plus;
            // the three lists are passed in X, Y, Z order.
            cBox.Init(new System.Collections.ObjectModel.ObservableCollection<CornerCBox>(
                                        new System.Collections.Generic.List<CornerCBox>()
                                        {new CornerCBox(eCorner.XOrig),
                                            new CornerCBox(eCorner.XM),
                                            new CornerCBox(eCorner.X0),
                                            new CornerCBox(eCorner.XP)}),
                      new System.Collections.ObjectModel.ObservableCollection<CornerCBox>(
                                        new System.Collections.Generic.List<CornerCBox>()
                                        { new CornerCBox(eCorner.YOrig),
                                            new CornerCBox(eCorner.YM),
                                            new CornerCBox(eCorner.Y0),
                                            new CornerCBox(eCorner.YP)}),
                      new System.Collections.ObjectModel.ObservableCollection<CornerCBox>(
                                        new System.Collections.Generic.List<CornerCBox>()
                                        { new CornerCBox(eCorner.ZOrig),
                                            new CornerCBox(eCorner.ZM),
                                            new CornerCBox(eCorner.Z0),
                                            new CornerCBox(eCorner.ZP)}));
        }

        public void Show()
        {
            matH4 mx = IsRefFrame ? FColl.Ask.pGetRefMatrix() : FColl.Ask.pGetMeasFrame();
            // The corner array is read by position as X, Y, Z (indexes 0 to 2), so it must hold at
            // least three entries.
            eCorner[] corner = IsRefFrame ? FColl.Ask.pGetRefCorner() : FColl.Ask.pGetMeasCorner();

            SetTargetValues(mx);
            SetTargetSelection(corner);
        }

        public bool Validate()
        {
            var enteredValues = GetTargetValues();
            // The stored matrix goes through the same MatrToRpy conversion as in SetTargetValues,
            // so both sides are in the same position-and-angles form before comparing.
            var storedValues = IsRefFrame ? TransformCalc.MatrToRpy(FColl.Ask.pGetRefMatrix()) :
                                    TransformCalc.MatrToRpy(FColl.Ask.pGetMeasFrame());
            var enteredCorners = GetTargetSelection();
            var storedCorners = IsRefFrame ? FColl.Ask.pGetRefCorner() : FColl.Ask.pGetMeasCorner();

            // Returns true only when the entered values equal the stored ones (compared with ==)
            // and all three corner selections equal the stored corners at positions 0, 1 and 2.
            return enteredValues == storedValues && enteredCorners[0] == storedCorners[0] && enteredCorners[1] == storedCorners[1] && enteredCorners[2] == storedCorners[2];
        }

        public bool CheckValidity()
        {
            // The step counts as valid as soon as the frame being edited has a matrix, whatever
            // its values.
            return IsRefFrame ? FColl.Ask.pGetRefMatrix() != null : FColl.Ask.pGetMeasFrame() != null;
        }
        #endregion

        public void Retreat()
        {
        }

        #region UI
        private void CoordView_ValueChanged(ChangedValue iChanged)
        {
            // A null change skips the move, but Show still runs, so the boxes fall back to the
            // stored values.
            if (iChanged != null) FColl.Do.pMoveFrame(IsRefFrame, eCorner.None, iChanged);
            Show();
        }

        private void CoordSelect_ComboSelected(CornerCBox iSelected)
        {
            // A corner change is sent with a null value, the reverse of the value handler, which
            // sends eCorner.None; Show then displays the corners as stored after the move.
            if (iSelected != null) FColl.Do.pMoveFrame(IsRefFrame, iSelected.SelectedCorner, null);
            Show();
        }
        #endregion

        #region Local methods
        private TransformCalc GetTargetValues()
        {
            var tmp_xyz = xyzTBox.GetValues();
            var tmp_abc = abcTBox.GetValues();

            // The six box readings are combined in X, Y, Z, A, B, C order into one TransformCalc
            // for comparison with the stored frame.
            return new TransformCalc(tmp_xyz.X, tmp_xyz.Y, tmp_xyz.Z, tmp_abc.A, tmp_abc.B, tmp_abc.C);
        }

        private void SetTargetValues(matH4 mx)
        {
            // The matrix is converted once, and the same result is handed to both groups of boxes.
            var rpy = TransformCalc.MatrToRpy(mx);
            xyzTBox.SetValues(rpy);
            abcTBox.SetValues(rpy);
        }
        private eCorner[] GetTargetSelection()
        {
            // The returned array must list the selections in X, Y, Z order to match the stored
            // corner array in Validate.
            return cBox.GetSelectedItems();
        }
        private void SetTargetSelection(eCorner[] corner)
        {
            cBox.SetSelectedItems(corner);
        }

        /// <summary>
        /// Identifier method that returns string containing the name
        /// of the item as it is set up now.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return ItemName;
        }

        private void OnOperationRequest(OpEventArgs e)
        {
            OpRequest?.Invoke(this, e);
        }
        #endregion
    }
}
