/*
 * Defines a pattern type whose points come from a feature chosen in a combo box over DXF geometry.
 * It has no inputs of its own: SetFeatureList hands in the feature list, the full graph-object
 * list, the DXF control, the combo and the origin point. SetFeatureList must be called before
 * CalculatePoints, which relies on those stored references. CalculatePoints resolves the selected
 * feature through CalcGrapObj, gathers the feature's graph objects by id, and asks CalcGrapObj for
 * the feature's centre points. No selected feature gives an empty list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TelmeDor;
using static TelmeDor.DxfConverter;
using SELRADOR.Forms;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using SELRADOR.SubOpData.DXFPanelInputListItem;
using System.Linq;
using WelvoNia;

namespace SELRADOR.SubOpData.Patterns
{
    internal class Features : PatternBase
    {
        /// <summary>
        /// Set only by SetFeatureList; searched by CalcGrapObj to find the combo's selected
        /// feature.
        /// </summary>
        private FeatureDataList FeatureList;
        /// <summary>
        /// Indexed by GraObjId in GetThisGraphList and passed whole to the centre-point
        /// calculation.
        /// </summary>
        private List<GraphObject> FullGraphList;
        private FDXFcontrol dxfControl;
        private InputDataComboBox FeatureCombo;
        /// <summary>
        /// Origin words handed to every CalcGrapObj this class creates.
        /// </summary>
        private CNCWord[] OrigoPoint;

        /// <summary>
        /// Shall be unic for every SDFpanel Type!
        /// </summary>
        public override string TypeId
        {
            get { return "Features"; }
        }

        public Features()
        {
        }       

        /// <summary>
        /// Left empty on purpose of the type: the only input, the feature combo, is added by
        /// SetFeatureList instead.
        /// </summary>
        public override void AddIds(string firstAxis, string secondAxis, string firstRotaryAxis, string secondRotaryAxis)
        {

        }

        public void SetFeatureList(ref FeatureDataList iFeatureList, ref List<GraphObject> iFullGraphList, ref FDXFcontrol idxfcontrol, ref InputDataComboBox iFeatureCombo, ref CNCWord[] iOrigoPoint)
        {
            // The fields keep the same object references the caller passed; the ref parameters do
            // not bind the fields to the caller's variables after this call returns.
            FeatureList = iFeatureList;
            FullGraphList = iFullGraphList;
            dxfControl = idxfcontrol;
            // Each call appends the combo to the input list again.
            InputDataList.Add(iFeatureCombo);

            FeatureCombo = iFeatureCombo;

            OrigoPoint = iOrigoPoint;
        }

        /// <summary>
        /// get The selected feature
        /// </summary>
        /// <param name="iFirstAxis"></param>
        /// <param name="iSecondAxis"></param>
        /// <param name="errText"></param>
        /// <returns></returns>
        private InputDataFeature GetSelectedFeature(string iFirstAxis, string iSecondAxis, ref string errText)
        {
            // A new calculator is built for every call, from the current axes and the stored
            // origin.
            DXFPanelInputListItem.CalcGrapObj myDXFCalcDist = new CalcGrapObj(iFirstAxis, iSecondAxis, OrigoPoint);
            return  myDXFCalcDist.GetSelectedFeature(FeatureCombo, FeatureList, ref errText);
        }

        /// <summary>
        /// points are being calculated by the selected features
        /// </summary>
        /// <param name="inputwords"></param>
        /// <param name="iSecondAxis"></param>
        /// <param name="isRotating"></param>
        /// <returns></returns>
        public override List<PatternPositions> CalculatePoints(List<CNCWord> inputwords, string iFirstAxis, string iSecondAxis, bool isRotating, SortedList<string, Axis> AxList, ref string errMsg)
        {
            InputDataFeature selectedFeature = GetSelectedFeature(iFirstAxis, iSecondAxis, ref errMsg);

            List<PatternPositions> resultList = new List<PatternPositions>();
            if (selectedFeature != null)
            {
                // Graph objects of the selected feature are gathered from its geometry ids before
                // the points are computed.
                List<GraphObject> TempFullGraphList = GetThisGraphList(selectedFeature.GeometryList);
                resultList = GetPointsFromGraphObjectList(TempFullGraphList, iFirstAxis, iSecondAxis, selectedFeature, ref errMsg);
            }
            return resultList;
        }

        /// <summary>
        /// collects the graph objects of the feature geometry from the full graph list
        /// </summary>
        /// <param name="geometryList"></param>
        /// <returns></returns>
        private List<GraphObject> GetThisGraphList(List<DXFGraphObjData> geometryList)
        {
            List<GraphObject> graphList = new List<GraphObject>();
            // A null geometry list gives an empty list; every GraObjId must be a valid index into
            // FullGraphList, or the indexer throws.
            if (geometryList != null)
            {
                for (int i = 0; i < geometryList.Count; i++)
                {
                    graphList.Add(FullGraphList[geometryList[i].GraObjId]);
                }
            }
            return graphList;
        }

        /// <summary>
        /// the ctr points are calculated only dependet from the grassshopper selected features
        /// </summary>
        /// <param name="graphGeometryList"></param>
        /// <param name="firstAxis"></param>
        /// <param name="secondAxis"></param>
        private List<PatternPositions> GetPointsFromGraphObjectList(List<GraphObject> graphGeometryList, string firstAxis, string secondAxis, InputDataFeature iSelected, ref string errText)
        {
            DXFPanelInputListItem.CalcGrapObj myDXFCalcDist = new CalcGrapObj(firstAxis, secondAxis, OrigoPoint);
            // Centre points are computed from the selected feature against the whole
            // FullGraphList; an error text comes back through errText.
            return myDXFCalcDist.GetFeatureCenterPoints(iSelected, FullGraphList, ref errText);
        }

    }
}
