/*
 * Turns a pocket outline and an optional island outline into sampled boundary geometry with
 * inscribed-disk data for pocket machining. GenerateContour filters loosely typed object lists
 * into NC_input lists and hands them to xGenerateContour. xGenerateContour runs fixed stages in
 * order: reading, orientation (pocket CCW, island CW), per-element processing, sampling with
 * normals, splicing the island samples into the pocket sequence at the closest approach,
 * inscribed-disk radii and start-point choice. Many lists run in parallel, indexed either per
 * element or per sample, and xpoint_source_list links each sample to its element. Each stage
 * announces its Errors.Errorcodes value through ProgressEvent, and the final GeometryData is
 * handed back through a ref parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO;
using System.Diagnostics;
using System.Globalization;

/*
  Input:
    pocketContour:
      Type: List<NC_input>
      explanation: Every NC_input object is one piece of geometry.
    islandContour:
      Type: List<List<NC_input>>
      explanation: Similar to the pocketContour, but it is a List of Lists because we can add more than one islands. Although we can only support one island at the moment.
 */
namespace RALNERIO
{
    /// <summary>
    /// Holds only static methods and keeps no state between calls. All intermediate data lives in
    /// locals of xGenerateContour.
    /// </summary>
    public class GenerateContourCalc
    {
        /// <summary>
        /// Entry point for callers holding untyped data. An iGeomData that is not a GeometryData,
        /// or an iAx that is not Axes, becomes null. Pocket items that are not NC_input are skipped
        /// without any signal. Only the first island list is read. The result code comes from
        /// xGenerateContour, except that a missing Axes gives ContDataConversion.
        /// </summary>
        public static Errors.Errorcodes GenerateContour(List<Object> pocketContour, List<List<Object>> islandContour,
            double tooldiameter, double allowance, ref Object iGeomData, Object iAx)
        {
            // Stays null unless the caller passed a GeometryData. It is then handed to
            // xGenerateContour, which replaces it only when the whole calculation succeeds.
            GeometryData geomData = null;
            Axes Ax = null;

            if(iGeomData is GeometryData)
                geomData = (GeometryData)iGeomData;
            if(iAx is Axes)
                Ax = (Axes)iAx;

            List<NC_input> pocketCont = new List<NC_input>();
            // A null or empty pocketContour leaves pocketCont empty, and it is still passed on to
            // the calculation.
            if(pocketContour != null && pocketContour.Count > 0)
            {
                foreach(Object oo in pocketContour)
                {
                    if(oo is NC_input)
                    {
                        pocketCont.Add((NC_input)oo);
                    }
                    else
                    {
                        // Problém, mert ezt az objektumot nem sikerül NC_input típusúra castolni.
                    }
                }
            }

            // Exactly one inner island list always exists, so islandContour[0] in xGenerateContour
            // is always valid on this path. When no island is given the inner list stays empty,
            // and that empty list is what marks the no-island case downstream.
            List<List<NC_input>> iislandCont = new List<List<NC_input>>();
            List<NC_input> islandCont = new List<NC_input>();
            iislandCont.Add(islandCont);
            if(islandContour != null && islandContour.Count > 0)
            {
                // Only index 0 is read, so any further islands in the outer list are ignored.
                foreach (Object oo in islandContour[0])
                {
                    if (oo is NC_input)
                    {
                        iislandCont[0].Add((NC_input)oo);
                    }
                    else
                    {
                        // Problém, mert ezt az objektumot nem sikerül NC_input típusúra castolni.
                    }
                }
            }

            // This runs after both conversions but before any progress event, so a missing Axes is
            // reported without any stage notification.
            if(Ax == null)
                return Errors.Errorcodes.ContDataConversion;

            // geomData goes by reference. After a failure it still holds the converted input
            // value, which is null if the caller passed no GeometryData.
            Errors.Errorcodes calc_error = xGenerateContour(pocketCont, iislandCont, tooldiameter, allowance, ref geomData, Ax);

            // Written back whatever the outcome, so after a failure the caller sees either the
            // original object or null.
            iGeomData = (Object)geomData;

            return calc_error;
        }

        /// <summary>
        /// Runs the stages in order, each firing its code before it starts: ContCalcStarted,
        /// ContReading, ContProcessing, ContSamplepoints, ContCalcIsland, ContCalcDisk,
        /// ContWriteRawfiles, ContReady. On success it returns ContReady. An exception returns the
        /// code of the stage that was running. The early returns for tool diameter, large elements
        /// and unhit normals return a code, and only the tool diameter check also fires an event
        /// for it.
        /// </summary>
        public static Errors.Errorcodes xGenerateContour(List<NC_input> pocketContour, List<List<NC_input>> islandContour,
            double tooldiameter, double allowance, ref GeometryData geomData, Axes Ax)
        {
            // Variables.

            // Contour errors of the calculation to detect runtime errors.
            Errors.Errorcodes error = Errors.Errorcodes.ContCalcStarted;

            // Hungarian culture settings; the caller's culture is restored when this method returns.
            System.Globalization.CultureInfo savedCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // With this culture, ToString writes decimals with a comma. That is why each debug
            // file swaps "," for "." before writing, and why the console output in this method
            // also shows commas.
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture("hu-HU");
            
            // The finally block restores the caller's culture on every exit path, including early
            // returns and caught exceptions.
            try
            {
                // Selecting the axis.
                string firstaxisname = Ax.FirstAxis;
                // Axis and vector names are used only to label coordinates in the debug text
                // files.
                string secondaxisname = Ax.SecondAxis;
                string thirdaxisname = Ax.ThirdAxis;
                string firstvectorname = Ax.FirstVector;
                string secondvectorname = Ax.SecondVector;
                
                // Filled only while writing the debug circle file, and never passed into the
                // result.
                List<double> starting_point = new List<double>();

                // A local constant switch. When true, the blocks guarded by it write text files
                // into the current working directory, overwriting files of the same name.
                bool debug = false;

                // fill out the error
                ProgressEvent.ProgressEventFire(error);


                // Checking the tooldiameter.
                if(tooldiameter < 0.1 || tooldiameter > 1000)
                {                
                    // The accepted range is 0.1 to 1000 inclusive. Outside it the method reports
                    // and returns before any geometry is read.
                    error = Errors.Errorcodes.TooldiameterError;
                    ProgressEvent.ProgressEventFire(error);
                    return error;
                }

                // Definitions.
                double discretization_tolerance = tooldiameter / 100;
                // With tolerance = d/100 this is always 2·(d/100)/d = 0.02. For example, d = 10
                // gives a tolerance of 0.1 and an epsilon of 0.02.
                double arcdiscretization_epsilon = 2 * discretization_tolerance / tooldiameter;
                // A positive allowance enlarges the denominator and so lowers epsilon. For
                // example, d = 10 and allowance = 1 give 0.2/12 ≈ 0.0167. A zero or negative
                // allowance leaves 0.02.
                if (2 * discretization_tolerance / (tooldiameter + 2 * allowance) < arcdiscretization_epsilon)
                    arcdiscretization_epsilon = 2 * discretization_tolerance / (tooldiameter + 2 * allowance);
                // Equals the tool radius. It is the spacing limit handed to sampling and the
                // distance by which samples are pushed along their normals to form offset points.
                double max_distance = (tooldiameter / 2);


                // Processing contour data.
                error = Errors.Errorcodes.ContReading;
                // From here on, an exception inside contour_reading is reported as ContReading.
                ProgressEvent.ProgressEventFire(error);


                // Timer.
                Stopwatch stopwatch = Stopwatch.StartNew();

                // Returns three parallel lists. Entry 0 of the point list is the start point.
                // Entry i (i ≥ 1) describes the element that runs from point i-1 to point i, and
                // for arcs the origin list holds that element's centre. The debug writer below
                // relies on this layout.
                Functions.rawcontourdata my_rawcontourdata = Functions.contour_reading(pocketContour);
                // These are shallow copies. The lists can be reversed below without touching the
                // returned structure, but the inner coordinate lists stay shared.
                List<int> xinterpolationlist = new List<int>(my_rawcontourdata.xinterpolationlist); // type of the element: 1-straight element, 2-CW arc, 3-CCW arc
                List<List<double>> xcontourpointlist = new List<List<double>>(my_rawcontourdata.xcontourpointlist); // start- and endpoint of the elements
                List<List<double>> xorigolist = new List<List<double>>(my_rawcontourdata.xorigolist); // origo of the elements (if arc)

                // Processing island data.
                if (islandContour.Count == 0)
                {
                    // Reached only by direct callers that pass an empty outer list. It adds an
                    // empty inner list to the caller's list so that index 0 can be read.
                    List<NC_input> islandContourNull = new List<NC_input>();
                    islandContour.Add(islandContourNull);
                }
                Functions.rawcontourdata iMy_rawcontourdata = Functions.contour_reading(islandContour[0]);
                List<int> iInterpolationlist = new List<int>(iMy_rawcontourdata.xinterpolationlist);
                List<List<double>> iContourpointlist = new List<List<double>>(iMy_rawcontourdata.xcontourpointlist);
                List<List<double>> iOrigolist = new List<List<double>>(iMy_rawcontourdata.xorigolist);
                bool islandq;
                // The island counts as present only if reading produced at least one entry.
                // Everything island-related below is skipped otherwise.
                if (iInterpolationlist.Count == 0)
                    islandq = false;
                else
                    islandq = true;

                // Writes the pocket input as G-code-like lines. Entry 0 and straight elements
                // become G1 moves. Arcs become G2 or G3 with I/J set to the centre minus the
                // element's start point, which is the previous entry.
                if(debug)
                {
                    // Debug.
                    string debug_txt_name1 = "nc_pocketinput.txt";
                    System.Text.StringBuilder debug_sb1 = new System.Text.StringBuilder();
                    StreamWriter debug_sw1 = new StreamWriter(debug_txt_name1, false, System.Text.Encoding.Default);

                    for (int i = 0; i < xinterpolationlist.Count; i++)
                    {
                        // The i == 0 test comes first, so the arc branch never reads index -1.
                        if (i == 0 || xinterpolationlist[i] == 1)
                            debug_sb1.Append("G1 " + firstaxisname + xcontourpointlist[i][0].ToString("00.0000") + " " + secondaxisname + xcontourpointlist[i][1].ToString("00.0000") + Environment.NewLine);
                        else
                            debug_sb1.Append("G" + xinterpolationlist[i].ToString() + " " + firstaxisname + xcontourpointlist[i][0].ToString("00.0000") + " " + secondaxisname + xcontourpointlist[i][1].ToString("00.0000") + " I" + (Functions.vectorminus(xorigolist[i], xcontourpointlist[i - 1]))[0].ToString("00.0000") + " J" + (Functions.vectorminus(xorigolist[i], xcontourpointlist[i - 1]))[1].ToString("00.0000") + Environment.NewLine);
                    }

                    // Undoes the comma decimal separator produced under the hu-HU culture, so the
                    // file uses points.
                    debug_sb1 = debug_sb1.Replace(",", ".");
                    debug_sw1.WriteLine(debug_sb1);
                    debug_sw1.Close();


                    // Debug.
                    string debug_txt_name2 = "nc_islandinput.txt";
                    System.Text.StringBuilder debug_sb2 = new System.Text.StringBuilder();
                    StreamWriter debug_sw2 = new StreamWriter(debug_txt_name2, false, System.Text.Encoding.Default);

                    // Same layout as the pocket dump, written for the island data.
                    for (int i = 0; i < iInterpolationlist.Count; i++)
                    {
                        if (i == 0 || iInterpolationlist[i] == 1)
                            debug_sb2.Append("G1 " + firstaxisname + iContourpointlist[i][0].ToString("00.0000") + " " + secondaxisname + iContourpointlist[i][1].ToString("00.0000") + Environment.NewLine);
                        else
                            debug_sb2.Append("G" + iInterpolationlist[i].ToString() + " " + firstaxisname + iContourpointlist[i][0].ToString("00.0000") + " " + secondaxisname + iContourpointlist[i][1].ToString("00.0000") + " I" + (Functions.vectorminus(iOrigolist[i], iContourpointlist[i - 1]))[0].ToString("00.0000") + " J" + (Functions.vectorminus(iOrigolist[i], iContourpointlist[i - 1]))[1].ToString("00.0000") + Environment.NewLine);
                    }

                    debug_sb2 = debug_sb2.Replace(",", ".");
                    debug_sw2.WriteLine(debug_sb2);
                    debug_sw2.Close();
                }

                // Timer.
                stopwatch.Stop();
                // Console timing only; it has no effect on the result.
                Console.WriteLine("Contour reading: {0}ms", stopwatch.ElapsedMilliseconds);



                // Processing contour.
                error = Errors.Errorcodes.ContProcessing;
                // Orientation, reversal and per-element processing all report failures as
                // ContProcessing.
                ProgressEvent.ProgressEventFire(error);



                // Timer.
                stopwatch = Stopwatch.StartNew();


                // Calculating the contour orientation using the slope of the normalvectors in the starting point.
                double orientation_value;
                // Sums the angle between each pair of consecutive chord vectors. A negative total
                // is treated below as clockwise. This needs at least two points, because Count - 2
                // is indexed right after the loop.
                orientation_value = 0;
                for (int i = 1; i < xcontourpointlist.Count - 1; i++)
                {
                    orientation_value += Functions.anglebetweenvectors(Functions.vectorminus(xcontourpointlist[i], xcontourpointlist[i - 1]), Functions.vectorminus(xcontourpointlist[i + 1], xcontourpointlist[i]));
                }
                // The closing term pairs the last chord (point n-2 to n-1) with the first chord
                // (point 0 to 1). This closes the turn sum around the loop.
                orientation_value += Functions.anglebetweenvectors(Functions.vectorminus(xcontourpointlist[xcontourpointlist.Count - 1], xcontourpointlist[xcontourpointlist.Count - 2]), Functions.vectorminus(xcontourpointlist[1], xcontourpointlist[0]));
                // With exactly two input objects the chord sum is discarded, and the sign is taken
                // from the type of element 1. Type 2 (CW arc) gives -1, and anything else gives
                // +1.
                if(pocketContour.Count==2)
                {
                    if(xinterpolationlist[1]==2)
                        orientation_value = -1;
                    else
                        orientation_value = 1;
                }

                // Enforcing the right contour orientation.
                string contour_orientation;
                // Clockwise pockets are rewritten as CCW so every later stage sees one
                // orientation.
                if (orientation_value < 0)
                {
                    contour_orientation = "CW"; // Modifying the type of the arcs and reversing the right elements.

                    // Entry 0 carries no element, so only entries 1..n-1 of types and origins are
                    // reversed, while the whole point list is reversed. For example, points P0..P3
                    // with types [t0,t1,t2,t3] become P3,P2,P1,P0 with [t0,t3,t2,t1]. The element
                    // now running P3→P2 is old element 3 walked backwards.
                    xinterpolationlist.Reverse(1, xinterpolationlist.Count - 1);
                    xcontourpointlist.Reverse();
                    xorigolist.Reverse(1, xorigolist.Count - 1);
                    // Walking an arc backwards flips its turning sense, so types 2 and 3 are
                    // swapped. Straight type 1 stays as it is.
                    for (int i = 0; i < xinterpolationlist.Count; i++)
                    {
                        if (xinterpolationlist[i] == 2)
                            xinterpolationlist[i] = 3;
                        else if (xinterpolationlist[i] == 3)
                            xinterpolationlist[i] = 2;
                    }
                }
                else
                {
                    contour_orientation = "CCW";
                }

                // Calculating the island orientation using the slope of the normalvectors in the starting point.
                orientation_value = 0;
                // The island is held to the opposite orientation (CW), so its turn sum is checked
                // the same way. A positive result triggers the same reversal and arc-type swap.
                if (islandq)
                {
                    for (int i = 1; i < iContourpointlist.Count - 1; i++)
                    {
                        orientation_value += Functions.anglebetweenvectors(Functions.vectorminus(iContourpointlist[i], iContourpointlist[i - 1]), Functions.vectorminus(iContourpointlist[i + 1], iContourpointlist[i]));
                    }
                    orientation_value += Functions.anglebetweenvectors(Functions.vectorminus(iContourpointlist[iContourpointlist.Count - 1], iContourpointlist[iContourpointlist.Count - 2]), Functions.vectorminus(iContourpointlist[1], iContourpointlist[0]));
                    // Counts the objects in the island input, mirroring the two-object rule used
                    // for the pocket.
                    if (islandContour[0].Count == 2)
                    {
                        if (iInterpolationlist[1] == 2)
                            orientation_value = -1;
                        else
                            orientation_value = 1;
                    }

                    // Enforcing the right contour orientation.
                    string icontour_orientation;
                    if (orientation_value < 0)
                    {
                        icontour_orientation = "CW";
                    }
                    else
                    {
                        icontour_orientation = "CCW"; // Modifying the type of the arcs and reversing the right elements.

                        iInterpolationlist.Reverse(1, iInterpolationlist.Count - 1);
                        iContourpointlist.Reverse();
                        iOrigolist.Reverse(1, iOrigolist.Count - 1);
                        for (int i = 0; i < iInterpolationlist.Count; i++)
                        {
                            if (iInterpolationlist[i] == 3)
                                iInterpolationlist[i] = 2;
                            else if (iInterpolationlist[i] == 2)
                                iInterpolationlist[i] = 3;
                        }
                    }

                    // Debug.
                    System.Console.WriteLine("Island orientation: {0}", icontour_orientation);
                }
                // Logs the orientation detected before any reversal. The data itself is CCW from
                // here on.
                System.Console.WriteLine("Contour orientation: {0}", contour_orientation);
                

                // Builds per-element start and end points, centres, tangents and radii from the
                // now-oriented point lists. It must run after the reversal, or the tangents would
                // follow the old direction.
                Functions.contourdata my_contourdata = Functions.contour_processing(
                    xinterpolationlist, xcontourpointlist, xorigolist);
                List<int> xelement_type_list = new List<int>(my_contourdata.xelement_type_list);
                List<List<double>> xelement_startpoint_list = new List<List<double>>(my_contourdata.xelement_startpoint_list);
                List<List<double>> xelement_endpoint_list = new List<List<double>>(my_contourdata.xelement_endpoint_list);
                List<List<double>> xelement_origopoint_list = new List<List<double>>(my_contourdata.xelement_origopoint_list);
                List<List<double>> xelement_starttangent_list = new List<List<double>>(my_contourdata.xelement_starttangent_list); // tangent of the start and end point on the element
                List<List<double>> xelement_endtangent_list = new List<List<double>>(my_contourdata.xelement_endtangent_list);
                List<double> xelement_radius_list = new List<double>(my_contourdata.xelement_radius_list); // 0, if line

                // Processing island data.
                Functions.contourdata iMy_contourdata = Functions.contour_processing(
                    iInterpolationlist, iContourpointlist, iOrigolist);

                // Creating lists for the island.
                List<int> ielement_type_list = new List<int>();
                // These default to empty, so every later loop over island elements does nothing
                // when there is no island.
                List<List<double>> ielement_startpoint_list = new List<List<double>>();
                List<List<double>> ielement_endpoint_list = new List<List<double>>();
                List<List<double>> ielement_origopoint_list = new List<List<double>>();
                List<List<double>> ielement_starttangent_list = new List<List<double>>(); // tangent of the start and end point on the element
                List<List<double>> ielement_endtangent_list = new List<List<double>>();
                List<double> ielement_radius_list = new List<double>(); // 0, if line

                // Filling the lists.
                if (islandq)
                {
                    // Copied only when an island exists. The processing call above runs even on
                    // empty island data.
                    ielement_type_list = new List<int>(iMy_contourdata.xelement_type_list);
                    ielement_startpoint_list = new List<List<double>>(iMy_contourdata.xelement_startpoint_list);
                    ielement_endpoint_list = new List<List<double>>(iMy_contourdata.xelement_endpoint_list);
                    ielement_origopoint_list = new List<List<double>>(iMy_contourdata.xelement_origopoint_list);
                    ielement_starttangent_list = new List<List<double>>(iMy_contourdata.xelement_starttangent_list);
                    ielement_endtangent_list = new List<List<double>>(iMy_contourdata.xelement_endtangent_list);
                    ielement_radius_list = new List<double>(iMy_contourdata.xelement_radius_list);
                }


                // Timer.
                stopwatch.Stop();
                // Console timing only; it has no effect on the result.
                Console.WriteLine("Contour processing: {0}ms", stopwatch.ElapsedMilliseconds);



                // Sample points.
                error = Errors.Errorcodes.ContSamplepoints;
                // Sampling, the large-element checks and the offset points all fall under
                // ContSamplepoints.
                ProgressEvent.ProgressEventFire(error);



                // Timer.
                stopwatch = Stopwatch.StartNew();


                // Checking for infinite elements.
                for (int i = 0; i < xelement_type_list.Count; i++)
                    if (Functions.point_point_distance(xelement_startpoint_list[i], xelement_endpoint_list[i]) > (1000000))
                        return Errors.Errorcodes.ContLargeElement;

                // Any pocket or island element whose start-to-end distance exceeds 1,000,000
                // aborts with ContLargeElement, with no progress event. For arcs only this chord
                // is measured.
                for (int i = 0; i < ielement_type_list.Count; i++)
                    if (Functions.point_point_distance(ielement_startpoint_list[i], ielement_endpoint_list[i]) > (1000000))
                        return Errors.Errorcodes.ContLargeElement;

                // Returns sample points, their normals and, for each sample, the index of the
                // element it lies on. The tool radius limits the spacing, and the discretization
                // tolerance bounds the deviation. The disk centres below are sample + r·normal, so
                // the normals point to the side where the inscribed disks lie.
                Functions.samplepointsdata my_samplepointsdata = Functions.
                    calculate_samplepoints(true, xelement_type_list, xelement_startpoint_list, xelement_endpoint_list,
                    xelement_starttangent_list, xelement_endtangent_list, xelement_origopoint_list,
                    xelement_radius_list, max_distance, discretization_tolerance);
                List<List<double>> xsample_point_list = new List<List<double>>(my_samplepointsdata.xsample_point_list);
                // Pocket samples pushed along their normals by the tool radius. These points are
                // only used to pick the pocket linking point, and they are not updated when the
                // island is spliced in.
                List<List<double>> offset_point_list = new List<List<double>>();
                List<List<double>> xnormal_vector_list = new List<List<double>>(my_samplepointsdata.xnormal_vector_list);
                List<int> xpoint_source_list = new List<int>(my_samplepointsdata.xpoint_source_list);

                // Creating the magnified contour for the visualization.
                for (int i = 0; i < xsample_point_list.Count; i++)
                {
                    // Index i here matches index i of xsample_point_list before the island
                    // insertion.
                    offset_point_list.Add(Functions.vectorplus(xsample_point_list[i], Functions.vectormultiplication(max_distance, xnormal_vector_list[i])));
                }

                // Processing island data.              
                List<List<double>> islandsample_point_list = new List<List<double>>();
                List<List<double>> iislandsample_point_list = new List<List<double>>();
                List<List<double>> islandnormal_vector_list = new List<List<double>>(); ;
                List<int> islandpoint_source_list = new List<int>();

                // Sample points for island.
                if (islandq)
                {
                    // Sampled with the same spacing and tolerance as the pocket. The point sources
                    // are still island-local indices at this point.
                    Functions.samplepointsdata imy_samplepointsdata = Functions.
                        calculate_samplepoints(true, ielement_type_list, ielement_startpoint_list, ielement_endpoint_list,
                        ielement_starttangent_list, ielement_endtangent_list, ielement_origopoint_list,
                        ielement_radius_list, max_distance, discretization_tolerance);
                    iislandsample_point_list = new List<List<double>>(imy_samplepointsdata.xsample_point_list);
                    islandnormal_vector_list = new List<List<double>>(imy_samplepointsdata.xnormal_vector_list);
                    islandpoint_source_list = new List<int>(imy_samplepointsdata.xpoint_source_list);

                    for (int i = 0; i < iislandsample_point_list.Count; i++)
                    {
                        islandsample_point_list.Add(Functions.vectorplus(iislandsample_point_list[i], Functions.vectormultiplication(max_distance, islandnormal_vector_list[i])));
                    }
                }

                // Timer.
                stopwatch.Stop();
                Console.WriteLine("Calculating the sample points: {0}ms", stopwatch.ElapsedMilliseconds);



                // Checking for intersection island-pocket.
                error = Errors.Errorcodes.ContCalcIsland;
                // Both linking-point searches and the splice report failures as ContCalcIsland.
                ProgressEvent.ProgressEventFire(error);



                // Timer.
                stopwatch = Stopwatch.StartNew();

                // Finding the point on the island-side closest to the pocket contour.
                // At this point the distance between the island offset points and the pocket elements is minimum.
                int island_minimumdistanceindex = 0;
                // Both indices stay 0 when there is no island. The start-point exclusion below
                // applies only with an island, so these zeros do no harm there.
                int pocket_minimumdistanceindex = 0;
                if (islandq == true)
                {
                    // Calculate the shortest distance.
                    double islands_pocketsample_distance = 10000000000;
                    double dtp_distance;
                    // The first and last island offset points are skipped. A candidate must share
                    // its source element with both neighbours, so points at element joints are
                    // never chosen. Every pocket element is measured, and the single smallest
                    // distance over all pairs fixes the island index.
                    for (int i = 1; i < islandsample_point_list.Count - 1; i++)
                    {
                        if (islandpoint_source_list[i - 1] == islandpoint_source_list[i] && islandpoint_source_list[i] == islandpoint_source_list[i + 1])
                        {
                            for (int j = 0; j < xelement_type_list.Count; j++)
                            {
                                if (xelement_type_list[j] == 1)
                                {
                                    // Straight pocket elements use point-to-segment distance. Arcs
                                    // use point_arc_distance with their type, centre and radius.
                                    dtp_distance = Functions.point_line_distance(islandsample_point_list[i], xelement_startpoint_list[j], xelement_endpoint_list[j]);
                                }
                                else
                                {
                                    dtp_distance = Functions.point_arc_distance(islandsample_point_list[i],
                                        xelement_type_list[j], xelement_startpoint_list[j], xelement_endpoint_list[j],
                                        xelement_origopoint_list[j], xelement_radius_list[j]);
                                }
                                // Only the island index is kept. The pocket element that produced
                                // the minimum is not recorded.
                                if (dtp_distance < islands_pocketsample_distance)
                                {
                                    island_minimumdistanceindex = i;
                                    islands_pocketsample_distance = dtp_distance;
                                }
                            }
                        }
                    }
                }


                // Finding the pocket offset point closest to the island linking point.
                if (islandq)
                {
                    // 10^10 acts as "not yet found". The nearest pocket offset point by plain
                    // point distance then becomes the pocket linking index.
                    double separatingdistance = 10000000000; // Distance between the island and pocket minimumdistancepoint.
                    double iseparatedistance;
                    for (int i = 0; i < offset_point_list.Count; i++)
                    {
                        iseparatedistance = Functions.point_point_distance(islandsample_point_list[island_minimumdistanceindex], offset_point_list[i]);
                        if (iseparatedistance < separatingdistance)
                        {
                            pocket_minimumdistanceindex = i;
                            separatingdistance = iseparatedistance;
                        }
                    }
                }

                // The raw island sample and its offset point at the linking index are logged.
                if (islandq)
                    System.Console.WriteLine("Island linking point: X{0} Y{1}", iislandsample_point_list[island_minimumdistanceindex][0].ToString("0.000"), iislandsample_point_list[island_minimumdistanceindex][1].ToString("0.000"));
                if(islandq)
                    System.Console.WriteLine("Island linking offsetpoint: X{0} Y{1}", islandsample_point_list[island_minimumdistanceindex][0].ToString("0.000"), islandsample_point_list[island_minimumdistanceindex][1].ToString("0.000"));
                

                // Stays 0 without an island. With an island it becomes the last index of the
                // inserted island run.
                int bridge_pockettransition_index = 0;


                // Adding the island to the pocket.
                int bridge_islandsource_index = 0;
                // Island source indices are shifted by the pocket element count so they point into
                // the combined element lists. For example, with 5 pocket elements, island element
                // 0 becomes 5. This must run before the AddRange calls, because after them Count
                // includes the island elements.
                if (islandq)
                {
                    for (int i = 0; i < islandpoint_source_list.Count; i++)
                    {
                        islandpoint_source_list[i] = islandpoint_source_list[i] + xelement_type_list.Count;
                    }

                    // Island elements are appended after the pocket elements in every
                    // element-indexed list, keeping them parallel.
                    xelement_type_list.AddRange(ielement_type_list);
                    xelement_startpoint_list.AddRange(ielement_startpoint_list);
                    xelement_endpoint_list.AddRange(ielement_endpoint_list);
                    xelement_starttangent_list.AddRange(ielement_starttangent_list);
                    xelement_endtangent_list.AddRange(ielement_endtangent_list);
                    xelement_origopoint_list.AddRange(ielement_origopoint_list);
                    xelement_radius_list.AddRange(ielement_radius_list);
                    // Duplicates the pocket linking sample (with its normal and source), so the
                    // sequence comes back to the same pocket point after the island loop.
                    xsample_point_list.Insert(pocket_minimumdistanceindex + 1, xsample_point_list[pocket_minimumdistanceindex]);
                    xnormal_vector_list.Insert(pocket_minimumdistanceindex + 1, xnormal_vector_list[pocket_minimumdistanceindex]);
                    xpoint_source_list.Insert(pocket_minimumdistanceindex + 1, xpoint_source_list[pocket_minimumdistanceindex]);

                    bridge_islandsource_index = island_minimumdistanceindex;
                    // Inserts one entry per island sample, always at pocket index + 1. Each insert
                    // pushes the earlier ones down, so the one inserted first ends up last. The
                    // source index starts at the island linking index and is stepped by
                    // index_minus, bounded by the island count minus one.
                    for (int i = iislandsample_point_list.Count - 1; i >= 0; i--)
                    {
                        xsample_point_list.Insert(pocket_minimumdistanceindex + 1, iislandsample_point_list[bridge_islandsource_index]);
                        xnormal_vector_list.Insert(pocket_minimumdistanceindex + 1, islandnormal_vector_list[bridge_islandsource_index]);
                        xpoint_source_list.Insert(pocket_minimumdistanceindex + 1, islandpoint_source_list[bridge_islandsource_index]);
                        bridge_islandsource_index = Functions.index_minus(bridge_islandsource_index, iislandsample_point_list.Count - 1);
                    }

                    // Puts the island linking sample once more at the head of the run. For
                    // example, with pocket index 10 and 20 island samples: 10 is the pocket point,
                    // 11 is the link sample, 12..31 are the looped samples (31 is the link again),
                    // and 32 is the duplicate pocket point.
                    xsample_point_list.Insert(pocket_minimumdistanceindex + 1, iislandsample_point_list[island_minimumdistanceindex]);
                    xnormal_vector_list.Insert(pocket_minimumdistanceindex + 1, islandnormal_vector_list[island_minimumdistanceindex]);
                    xpoint_source_list.Insert(pocket_minimumdistanceindex + 1, islandpoint_source_list[island_minimumdistanceindex]);

                    // Matches the example above: 10 + 20 + 1 = 31, the last island sample before
                    // the duplicate pocket point.
                    bridge_pockettransition_index = pocket_minimumdistanceindex + iislandsample_point_list.Count + 1;
                }



                // Timer.
                stopwatch.Stop();
                Console.WriteLine("Processing the island contour: {0}ms", stopwatch.ElapsedMilliseconds);



                // Calculate diskradius.
                error = Errors.Errorcodes.ContCalcDisk;
                // Every failure in the disk loop, including the unhit-normal return, reports
                // ContCalcDisk.
                ProgressEvent.ProgressEventFire(error);



                // Timer.
                stopwatch = Stopwatch.StartNew();


                // Calculate the maximum radius of the physically inscribed circles and find the maximum by calculating the physical distance of the medial axis points from the contour.
                List<List<double>> medialaxis_point_list = new List<List<double>>(); // The origo of the circle in which radius is max.
                // Parallel to the combined sample list, with one radius per sample including the
                // spliced island samples.
                List<double> medialaxis_radius_list = new List<double>(); // The radius of the physically inscribed circles.
                double medialaxis_radius;
                List<double> maxcircle_origo_list = new List<double>();
                // For each sample, the radius is the smallest distance along its normal to any
                // other element, as computed by the inscribedradius helpers. The element the
                // sample lies on is skipped. The disk centre is then sample + radius·normal.
                for (int i = 0; i < xsample_point_list.Count; i++)
                {
                    medialaxis_radius = 10000000000;
                    // The distance of the line given by 2 points and a point.
                    // The distance of the arc given by 2 points and an origo and a point.

                    double inscribedradius = 0;
                    bool noselfintersectionboolean;
                    // Applies only when the sample's own element is type 2 with radius 0. In that
                    // case, elements that pass within 1e-8 of the sample are skipped too, so they
                    // cannot give a zero radius.
                    if (xelement_type_list[xpoint_source_list[i]] == 2 && xelement_radius_list[xpoint_source_list[i]] == 0)
                        noselfintersectionboolean = true;
                    else
                        noselfintersectionboolean = false;

                    for (int j = 0; j < xelement_type_list.Count; j++)
                    {
                        if (xpoint_source_list[i] == j)
                            continue;

                        if (xelement_type_list[j] == 1)
                        {
                            // A norloapvektor elsô ütközési pontja a szakasszal.
                            if (noselfintersectionboolean == true)
                            {
                                if (Functions.point_line_distance(xsample_point_list[i],
                                xelement_startpoint_list[j], xelement_endpoint_list[j]) < 0.00000001)
                                    continue;
                            }
                            inscribedradius = Functions.point_line_inscribedradius(xsample_point_list[i], xnormal_vector_list[i],
                                xelement_startpoint_list[j], xelement_endpoint_list[j]);
                        }
                        else
                        {
                            // A normálvektor elsô ütközési pontja a körívvel.
                            if (noselfintersectionboolean == true)
                            {
                                if (Functions.point_arc_distance(xsample_point_list[i],
                                xelement_type_list[j], xelement_startpoint_list[j], xelement_endpoint_list[j],
                                xelement_origopoint_list[j], xelement_radius_list[j]) < 0.00000001)
                                    continue;
                            }
                            inscribedradius = Functions.point_arc_inscribedradius(xsample_point_list[i], xnormal_vector_list[i],
                                xelement_type_list[j], xelement_startpoint_list[j], xelement_endpoint_list[j],
                                xelement_origopoint_list[j], xelement_radius_list[j]);
                        }


                        // The minimum over all elements keeps the nearest hit.
                        if (inscribedradius < medialaxis_radius)
                        {
                            // Find the minimum.
                            medialaxis_radius = inscribedradius;
                        }
                    }

                    // A value still above 10^9 means no element was hit from the 10^10 start. The
                    // method returns ContCalcDisk without a progress event, and geomData is left
                    // unchanged.
                    if (medialaxis_radius > 1000000000)
                    {
                        return error;
                    }

                    medialaxis_radius_list.Add(medialaxis_radius);
                    // The centre lies one radius along the normal. With radius 3 and normal (0,1)
                    // at sample (5,0), the centre is (5,3).
                    medialaxis_point_list.Add(Functions.vectorplus(xsample_point_list[i], Functions.vectormultiplication(medialaxis_radius, xnormal_vector_list[i])));
                }




                // Timer.
                stopwatch.Stop();
                Console.WriteLine("Calculating the inscribed disks: {0}ms", stopwatch.ElapsedMilliseconds);


                // Find the right start point.
                stopwatch = Stopwatch.StartNew();

                // Calculate the maximum radius of the inscribed circles.
                var max = Functions.max(medialaxis_radius_list);

                // Search the element of the list with the maximum radius.
                int maximum_pointer = 0;
                // The search starts below any radius. Because the comparison is >=, a
                // later sample wins a tie.
                double maxradius = double.MinValue;
                // With an island, indices from the pocket linking point through the last island
                // sample are excluded, so the start lies on the pocket part or on the duplicated
                // pocket point. An empty radius list would leave index 0 invalid; the exception is
                // then caught and ContCalcDisk returned.
                for (int i = 0; i < medialaxis_radius_list.Count; i++)
                {
                    // We can not switch on the first island parts.
                    if (islandq == true && i >= pocket_minimumdistanceindex && i <= bridge_pockettransition_index)
                        continue;

                    // We maximise the radius and set the start point index.
                    if (medialaxis_radius_list[i] >= maxradius)
                    {
                        maxradius = medialaxis_radius_list[i];
                        maximum_pointer = i;
                    }
                }

                // This can be smaller than the overall maximum when the largest disk falls in the
                // excluded bridge range.
                max = medialaxis_radius_list[maximum_pointer];

                // Copied centre of the chosen disk. It becomes GeometryData.starting_point.
                maxcircle_origo_list = new List<double>(medialaxis_point_list[maximum_pointer]);

                stopwatch.Stop();
                Console.WriteLine("Calculating the start point: {0}ms", stopwatch.ElapsedMilliseconds);



                // Write the inscribed circles.
                error = Errors.Errorcodes.ContWriteRawfiles;
                // Fired even when debug is off. With debug off, no files are written in this
                // stage.
                ProgressEvent.ProgressEventFire(error);

                if(debug)
                {
                    // One G1 line per disk centre, numbered from N0001.
                    string debug_txt_name3 = "nc_medialaxis.txt";
                    System.Text.StringBuilder debug_sb3 = new System.Text.StringBuilder();
                    StreamWriter debug_sw3 = new StreamWriter(debug_txt_name3, false, System.Text.Encoding.Default);

                    for (int i = 0; i < xsample_point_list.Count; i++)
                    {
                        debug_sb3.Append("N" + (i + 1).ToString("0000") + " G1 " + firstaxisname + medialaxis_point_list[i][0].ToString("00.0000") + " " + secondaxisname + medialaxis_point_list[i][1].ToString("00.0000") + Environment.NewLine);
                    }

                    debug_sb3 = debug_sb3.Replace(",", ".");
                    debug_sw3.WriteLine(debug_sb3);
                    debug_sw3.Close();


                    // Sample plus its unscaled normal, so each point sits one normal length from
                    // the contour.
                    string debug_txt_name4 = "nc_rawoffset.txt";
                    System.Text.StringBuilder debug_sb4 = new System.Text.StringBuilder();
                    StreamWriter debug_sw4 = new StreamWriter(debug_txt_name4, false, System.Text.Encoding.Default);

                    for (int i = 0; i < xsample_point_list.Count; i++)
                    {
                        List<double> offset_vector = new List<double>(Functions.vectorplus(xsample_point_list[i], xnormal_vector_list[i]));
                        debug_sb4.Append("N" + (i + 1).ToString("0000") + " G1 " + firstaxisname + offset_vector[0].ToString("00.0000") + " " + secondaxisname + offset_vector[1].ToString("00.0000") + Environment.NewLine);
                    }

                    debug_sb4 = debug_sb4.Replace(",", ".");
                    debug_sw4.WriteLine(debug_sb4);
                    debug_sw4.Close();


                    string debug_txt_name5 = "nc_offset.txt";
                    System.Text.StringBuilder debug_sb5 = new System.Text.StringBuilder();
                    StreamWriter debug_sw5 = new StreamWriter(debug_txt_name5, false, System.Text.Encoding.Default);

                    // Offset at tool radius plus allowance. Samples whose disk is smaller are left
                    // out. These lines are numbered with i instead of i + 1.
                    double minimumradius = ((tooldiameter / 2) + allowance);
                    for (int i = 0; i < xsample_point_list.Count; i++)
                    {
                        if (medialaxis_radius_list[i] < minimumradius)
                            continue;
                        List<double> offset_vector = new List<double>(Functions.vectorplus(xsample_point_list[i], Functions.vectormultiplication(minimumradius, xnormal_vector_list[i])));

                        debug_sb5.Append("N" + i.ToString("0000") + " G1 " + firstaxisname + offset_vector[0].ToString("00.0000") + " " + secondaxisname + offset_vector[1].ToString("00.0000") + Environment.NewLine);
                    }

                    debug_sb5 = debug_sb5.Replace(",", ".");
                    debug_sw5.WriteLine(debug_sb5);
                    debug_sw5.Close();


                    // Dumps the combined pocket and island samples in spliced order.
                    string debug_txt_name6 = "nc_pocketsamplepoints.txt";
                    System.Text.StringBuilder debug_sb6 = new System.Text.StringBuilder();
                    StreamWriter debug_sw6 = new StreamWriter(debug_txt_name6, false, System.Text.Encoding.Default);

                    for (int i = 0; i < xsample_point_list.Count; i++)
                    {
                        debug_sb6.Append("N" + (i + 1).ToString("0000") + " G1 " + firstaxisname + xsample_point_list[i][0].ToString("00.0000") + " " + secondaxisname + xsample_point_list[i][1].ToString("00.0000") + Environment.NewLine);
                    }

                    debug_sb6 = debug_sb6.Replace(",", ".");
                    debug_sw6.WriteLine(debug_sb6);
                    debug_sw6.Close();


                    // Dumps only the raw island samples, in their own order.
                    string debug_txt_name7 = "nc_islandsamplepoints.txt";
                    System.Text.StringBuilder debug_sb7 = new System.Text.StringBuilder();
                    StreamWriter debug_sw7 = new StreamWriter(debug_txt_name7, false, System.Text.Encoding.Default);

                    for (int i = 0; i < iislandsample_point_list.Count; i++)
                    {
                        debug_sb7.Append("N" + (i + 1).ToString("0000") + " G1 " + firstaxisname + iislandsample_point_list[i][0].ToString("00.0000") + " " + secondaxisname + iislandsample_point_list[i][1].ToString("00.0000") + Environment.NewLine);
                    }

                    debug_sb7 = debug_sb7.Replace(",", ".");
                    debug_sw7.WriteLine(debug_sb7);
                    debug_sw7.Close();


                    // For each sample, a G0 to the sample and then a G3 whose centre offset is
                    // disk centre minus sample. That describes a full circle starting and ending
                    // at the sample.
                    string debug_txt_name8 = "nc_inscribedcircles.txt";
                    System.Text.StringBuilder debug_sb8 = new System.Text.StringBuilder();
                    StreamWriter debug_sw8 = new StreamWriter(debug_txt_name8, false, System.Text.Encoding.Default);
                    
                    for (int i = 0; i < xsample_point_list.Count; i++)
                    {
                        starting_point = new List<double>(Functions.vectorminus(medialaxis_point_list[i], xsample_point_list[i]));
                        debug_sb8.Append("N" + (i + 1).ToString("0000") + " G0 " + firstaxisname + xsample_point_list[i][0].ToString("00.0000") + " " + secondaxisname + xsample_point_list[i][1].ToString("00.0000") + Environment.NewLine);
                        debug_sb8.Append("N" + (i + 1).ToString("0000") + " G3 " + firstvectorname + starting_point[0].ToString("00.0000") + " " + secondvectorname + starting_point[1].ToString("00.0000") + Environment.NewLine);
                    }

                    debug_sb8 = debug_sb8.Replace(",", ".");
                    debug_sw8.WriteLine(debug_sb8);
                    debug_sw8.Close();
                }


                // OffsetContour receives one NC_input built from fixed literal numbers, not from
                // the computed geometry.
                List<List<NC_input>> offsetcontour = new List<List<NC_input>>();
                List<NC_input> offsetnc_input = new List<NC_input>();
                offsetnc_input.Add(new NC_input(1, 2.5, 3.4, 4.5, 4));
                offsetcontour.Add(offsetnc_input);

                // Argument order maps names as follows: radii become maxcircle_radius_list, disk
                // centres become maxcircle_origo_list, the pocket linking index becomes
                // bridge_pocket_index, the island transition index becomes bridge_island_index,
                // and the chosen centre becomes starting_point. End tangents are not passed.
                geomData = new GeometryData(medialaxis_radius_list, islandq, pocket_minimumdistanceindex,
                bridge_pockettransition_index,
                medialaxis_point_list, xsample_point_list, xpoint_source_list, xelement_type_list,
                xelement_startpoint_list, xelement_endpoint_list, xelement_origopoint_list, xelement_starttangent_list,
                xelement_radius_list, xnormal_vector_list, offsetcontour, maxcircle_origo_list);

                // It turned out.
                error = Errors.Errorcodes.ContReady;
                // The success code is both reported and returned after the finally block restores
                // the culture.
                ProgressEvent.ProgressEventFire(error);
            }
            catch (Exception)
            {
                // Unknown problem.
                ProgressEvent.ProgressEventFire(error);
                // The stage code is fired a second time and returned. geomData keeps whatever it
                // held on entry.
                return error;
            }
            finally
            {
                // Runs on every exit, so the caller's thread never keeps the hu-HU culture.
                System.Threading.Thread.CurrentThread.CurrentCulture = savedCulture;
            }
            // Reached only after a complete run, when error is ContReady.
            return error;
        }
    }

    /// <summary>
    /// Carries the calculation result. The setters are private, but the lists are the same objects
    /// the calculation built, and their contents can still be changed. Sample-indexed lists are
    /// maxcircle_radius_list, maxcircle_origo_list, sample_point_list, point_source_list and
    /// normal_vector_list. Element-indexed lists cover pocket elements followed by island elements.
    /// </summary>
    public class GeometryData
    {
        /// <summary>
        /// Inscribed-disk radius for each sample, in the same order as sample_point_list.
        /// </summary>
        public List<double> maxcircle_radius_list { get; private set; }
        public bool islandq { get; private set; }
        /// <summary>
        /// Pocket sample index where the island run is spliced in; 0 without an island.
        /// </summary>
        public int bridge_pocket_index { get; private set; }
        /// <summary>
        /// Index of the last inserted island sample; 0 without an island. Together with
        /// bridge_pocket_index it bounds the range excluded from the start-point choice.
        /// </summary>
        public int bridge_island_index { get; private set; }
        public List<List<double>> maxcircle_origo_list { get; private set; }
        public List<List<double>> sample_point_list { get; private set; }
        /// <summary>
        /// Each value is an index into the element lists. Island samples already carry the shifted
        /// indices.
        /// </summary>
        public List<int> point_source_list { get; private set; }
        public List<int> element_type_list { get; private set; }
        public List<List<double>> element_startpoint_list { get; private set; }
        public List<List<double>> element_endpoint_list { get; private set; }
        public List<List<double>> element_origopoint_list { get; private set; }
        /// <summary>
        /// Only start tangents are stored, because the constructor takes no end-tangent list.
        /// </summary>
        public List<List<double>> element_starttangent_list { get; private set; }
        public List<double> element_radius_list { get; private set; }
        public List<List<double>> normal_vector_list { get; private set; }
        /// <summary>
        /// Holds one fixed NC_input as filled by xGenerateContour.
        /// </summary>
        public List<List<NC_input>> OffsetContour { get; private set; }
        /// <summary>
        /// Centre of the disk chosen as the start, as an (x, y) list.
        /// </summary>
        public List<double> starting_point { get; private set; }

        /// <summary>
        /// Stores the given references without copying, so changes made to the passed lists
        /// afterwards show through the properties.
        /// </summary>
        public GeometryData(List<double> imaxcircle_radius_list, bool iislandq,
        int ibridge_pocket_index, int ibridge_island_index,
        List<List<double>> imaxcircle_origo_list, List<List<double>> isample_point_list, List<int> ipoint_source_list, List<int> ielement_type_list,
        List<List<double>> ielement_startpoint_list, List<List<double>> ielement_endpoint_list, List<List<double>> ielement_origopoint_list,
        List<List<double>> ielement_starttangent_list, List<double> ielement_radius_list, List<List<double>> inormal_vector_list,
        List<List<NC_input>> iOffsetContour, List<double> istarting_point)
        {
            maxcircle_radius_list = imaxcircle_radius_list;
            islandq = iislandq;
            bridge_pocket_index = ibridge_pocket_index;
            bridge_island_index = ibridge_island_index;
            maxcircle_origo_list = imaxcircle_origo_list;
            sample_point_list = isample_point_list;
            point_source_list = ipoint_source_list;
            element_type_list = ielement_type_list;
            element_startpoint_list = ielement_startpoint_list;
            element_endpoint_list = ielement_endpoint_list;
            element_origopoint_list = ielement_origopoint_list;
            element_starttangent_list = ielement_starttangent_list;
            element_radius_list = ielement_radius_list;
            normal_vector_list = inormal_vector_list;
            OffsetContour = iOffsetContour;
            starting_point = istarting_point;
        }
    }
}
