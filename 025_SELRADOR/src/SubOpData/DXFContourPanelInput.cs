/*
 * Panel that lists the contours of a selected feature, stored as G-code lines, and converts them
 * to ContourLine lists. Changing the feature combo or toggling the switch fires
 * ContourChangedEventFire with freshly converted contours, the plane list, the negated IsIsland
 * flag and IsOpened. Both conversion methods copy the geometries from
 * GetSelectedFeatureContourGCodes, drop empty items through Reader, pass each contour through
 * ConvertNCCodeToDXF with a shared append list, and return null if any error text was produced.
 * AddControls subscribes to the combo's change event and RemoveFeatureInputCTRLEvents unsubscribes
 * from it, so the two must be called as a pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using SELRADOR.MainCtrls;
using SELRADOR.SubOpData.ContourPanelInputlistItem;

namespace SELRADOR.SubOpData
{
    /// <summary>
    /// Contour input that takes its geometry from a feature selection instead of typed NC code.
    /// </summary>
    public class DXFContourPanelInput : ContourPanelInputlistItem.ContourPanelInputBase
    {
        public override string SubOperationId { get; set; } = "DXFContourPanel";
        public DXFContourPanelInput(SubPanelCtor iSpCtor, int iTurnContourCounter, bool iTurningCycle, bool iIsIsland)
            : base(iSpCtor, iTurnContourCounter, iTurningCycle, iIsIsland)
        {

        }


        /// <summary>
        /// When the switch is off, no conversion runs and the event is fired with a null contour
        /// list.
        /// </summary>
        protected override void SwitchCtrl_SwitchCtrlValue(object sender, EventArgs e)
        {
            String errorMsg = "";

            List<List<ContourPanelInputlistItem.ContourLine>> contourLines = null;
            if (switchData.Checked)
                contourLines = ConvertNCCodeForDXFANDContourRoughingSplineContourPoints(ref errorMsg);
            ContourChangedEventFire(this, new EventArgs(), contourLines, GetPlanes(), !IsIsland, IsOpened);
        }



        /// <summary>
        /// The combo returned by FeatureInputCtrl(true) is added and subscribed to before the base
        /// controls are built.
        /// </summary>
        public override void AddControls(bool iEnabled = false)
        {
            InputDataComboBox FeatureInputCtrl = this.FeatureInputCtrl(true);
            AddInputControl(FeatureInputCtrl);

            FeatureInputCtrl.InputChangeValue += FeatureCombo_SelectedItemChanged;
            base.AddControls(iEnabled);
        }


        /// <summary>
        /// The error text from the conversion is discarded here; the result, which may be null, is
        /// passed on to listeners.
        /// </summary>
        private void FeatureCombo_SelectedItemChanged(object sender, EventArgs e)
        {
            String asa = "";
            ContourChangedEventFire(sender, e, ConvertNCCodeForDXFANDContourRoughingSplineContourPoints(ref asa), GetPlanes(), !IsIsland, IsOpened);
        }

        /// <summary>
        /// Used for contour roughing
        /// </summary>
        public override List<List<ContourPanelInputlistItem.ContourLine>> ConvertNCCodeForDXFANDContourRoughing(ref String errorText, ref List<bool> contourContDouble)
        {
            // Roughing variant: it reads the geometries with argument true and then also strips
            // ContourLine entries whose CurrentContour is empty. The result is an empty list when
            // nothing is selected. It is null when errorText is non-empty after conversion, which
            // includes a caller passing in a non-empty text. The contourContDouble argument is not
            // touched.
            List<List<ContourPanelInputlistItem.ContourLine>> allSelectedContours = new List<List<ContourPanelInputlistItem.ContourLine>>();

            try
            {

                List<List<String>> selectedContoursGCode = null;
                List<List<String>> geometries = GetSelectedFeatureContourGCodes(true);
                // A null or empty geometry list leaves selectedContoursGCode null, so count is 0
                // and no conversion runs.
                if ((geometries?.Count ?? 0) > 0)
                {
                    selectedContoursGCode = new List<List<String>>();
                    for (int i = 0; i < geometries.Count; i++)
                    {
                        selectedContoursGCode.Add(geometries[i]);
                    }
                    selectedContoursGCode = Reader.RemoveEmptyItems(selectedContoursGCode);
                }

                List<bool> myContourAppend = new List<bool>();

                int count = selectedContoursGCode?.Count ?? 0;
                for (int i1 = 0; i1 < count; i1++)
                {
                    // myContourAppend is one list shared by reference across all calls in this
                    // loop, so each conversion sees what the earlier ones added.
                    var convert = ConvertNCCodeToDXF(selectedContoursGCode[i1], ref errorText, ref myContourAppend);
                    allSelectedContours.Add(convert);                        
                  }

                if (errorText != "")
                {
                    allSelectedContours = null;
                }

                foreach (var lc in allSelectedContours ?? Enumerable.Empty<List<ContourPanelInputlistItem.ContourLine>>())
                {
                    // Walks each contour in place and removes entries with no points.
                    for (int i = 0; i < lc.Count; i++)
                    {
                        if (lc[i].CurrentContour.Count < 1)
                        {
                            // Stepping i back after RemoveAt keeps the following entry from being
                            // skipped. Example: [empty, b] removes index 0, i goes to -1 and then
                            // back to 0, and b is checked.
                            lc.RemoveAt(i);
                            i--;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // On an exception a message box is raised and whatever list exists at that point
                // is returned, which can be partly filled or null.
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, "Calculating contour error");
            }

            return allSelectedContours;
        }


        /// <summary>
        /// Spline-point variant: it reads the geometries with argument false and does not strip
        /// empty contour lines. The empty-list, null-on-error and exception rules match the
        /// roughing variant.
        /// </summary>
        public override List<List<ContourPanelInputlistItem.ContourLine>> ConvertNCCodeForDXFANDContourRoughingSplineContourPoints(ref String errorText)
        {
            List<List<ContourPanelInputlistItem.ContourLine>> selectedContours = new List<List<ContourPanelInputlistItem.ContourLine>>();
            List<ContourPanelInputlistItem.ContourLine> selectedContour = new List<ContourPanelInputlistItem.ContourLine>();
            try
            {


                List<List<String>> selectedContoursGCode = null;
                List<List<String>> geometries = GetSelectedFeatureContourGCodes(false);
                if ((geometries?.Count ?? 0) > 0)
                {
                    selectedContoursGCode = new List<List<String>>();
                    for (int i = 0; i < geometries.Count; i++)
                        selectedContoursGCode.Add(geometries[i]);
                    selectedContoursGCode = Reader.RemoveEmptyItems(selectedContoursGCode);

                    List<bool> myContourAppend = new List<bool>();

                    int count = selectedContoursGCode.Count;
                    for (int i = 0; i < count; i++)
                    {
                        var convert = ConvertNCCodeToDXF(selectedContoursGCode[i], ref errorText, ref myContourAppend);
                        selectedContours.Add(convert);                        
                   }
                }

                if (errorText != "")
                {
                    selectedContours = null;
                }

            }
            catch (Exception)
            {
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, "Calculating contour error");
            }

            return selectedContours;
        }


        /// <summary>
        /// Parses every stored line separately into a ContourLine, giving one list per feature
        /// contour. Parse errors are sent through SendErrMsg per line without stopping the loop,
        /// and a null feature list yields an empty result.
        /// </summary>
        public override List<List<ContourPanelInputlistItem.ContourLine>> GetSortedOperationNCCode()
        {
            List<ContourPanelInputlistItem.ContourLine> selectedContour = new List<ContourPanelInputlistItem.ContourLine>();
            List<List<ContourPanelInputlistItem.ContourLine>> selectedContours = new List<List<ContourPanelInputlistItem.ContourLine>>();

            var features = GetSelectedFeatureContourGCodes(true);
            if (features != null)
            {
                for (int i = 0; i < features.Count; i++)
                {
                    for (int j = 0; j < features[i].Count; j++)
                    {
                        string errorText = "";
                        var cncWords = Reader.BuildNCWordList(features[i][j], ref errorText);
                        SendErrMsg(errorText);
                        ContourPanelInputlistItem.ContourLine line = Reader.GetNCWordsContourLine(cncWords);
                        selectedContour.Add(line);
                    }

                    selectedContours.Add(selectedContour);
                    // A fresh list after each feature stops all contours from sharing the same
                    // list instance.
                    selectedContour = new List<ContourPanelInputlistItem.ContourLine>();
                }
            }

            return selectedContours;
        }




        /// <summary>
        /// Joins every line of every contour with CRLF and adds no separator between contours.
        /// Example: [["G1 X1","G1 X2"],["G1 Y1"]] gives "G1 X1\r\nG1 X2\r\nG1 Y1\r\n".
        /// </summary>
        public override String GetOperationNCCode()
        {
            string mycode = "";

            List<List<String>> selectedContourGCodes = GetSelectedFeatureContourGCodes(true);
            if (selectedContourGCodes != null)
            {
                for (int i = 0; i < selectedContourGCodes.Count; i++)
                    for (int j = 0; j < selectedContourGCodes[i].Count; j++)
                    {
                        var words = selectedContourGCodes[i][j] + "\r\n";
                        mycode += words;
                    }
            }

            return mycode;
        }

        public override void SetWindowInputs(List<String> nCCode, int startLineId, int endlineId, string iFileName)
        {
            base.SetWindowInputs(nCCode, startLineId, endlineId, iFileName);
        }


        /// <summary>
        /// Always reports a selection, whatever the combo shows.
        /// </summary>
        public override bool IsFeatureSelected()
        {
            return true;
        }


        /// <summary>
        /// Returns null when the selected feature has no separated geometries. A null feature
        /// throws at the property access.
        /// </summary>
        public override List<String> GetSingleMarkerCodeForKEKOForAllContours()
        {
            SELRADOR.InputData.InputDataFeature features = GetSelectedFeature();
            List<String> MarkerCodes = null;
            if (features.SeparatedGeometries != null)
            {
                int MarkerStartIndex = GetMarkerStartIndex();

                MarkerCodes = new List<String>();
                if (GetSingleMarkerMode())
                {
                    for (int i = 0; i < features.SeparatedGeometries.Count; i++)
                    {
                        // In single-marker mode the indices continue after the start index, one
                        // per geometry. Example: start 4 with three geometries gives 5, 6 and 7.
                        int MarkerIndex = MarkerStartIndex + i + 1;
                        string MarkerCodeForKEKO = GetSingleMarkerCodeForKEKO(MarkerIndex);
                        MarkerCodes.Add(MarkerCodeForKEKO);
                    }
                }
                else
                {
                    // Otherwise exactly one marker code is returned, whatever the geometry count.
                    string MarkerCodeForKEKO = GetMarkerCodeForKEKO();
                    MarkerCodes.Add(MarkerCodeForKEKO);
                }
            }
            return MarkerCodes;
        }



        public override void RemoveFeatureInputCTRLEvents()
        {
            InputDataComboBox FeatureInputCtrl = this.FeatureInputCtrl(false);
            // FeatureInputCtrl(false) may return null here, so the unsubscribe only runs when the
            // combo exists.
            if (FeatureInputCtrl != null)
            {
                FeatureInputCtrl.InputChangeValue -= FeatureCombo_SelectedItemChanged;
            }
            base.RemoveFeatureInputCTRLEvents();
        }

        /// <summary>
        /// Each time the panel becomes visible, after the base handling, the selected feature is
        /// shown again.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible)
            {
                ShowSelectedFeature();
            }
        }
    }
}
