/*
 * Computes a left- or right-hand offset of a 2D contour made of line and arc moves, and returns it
 * both as NC move objects and as G-code text written to nc_offsetcurve.txt. GenerateOffset filters
 * the caller's mixed object list down to NC_input moves and hands them to xGenerateOffset. That
 * method runs a fixed pipeline through Functions: contour reading, element processing,
 * sample-point generation, shifting each sample along its normal, rejecting shifted points too
 * close to other elements, and bisecting for the points where validity switches. Surviving points
 * are collapsed to one move per run of points from the same source element and emitted as G1, G2
 * or G3, with a status code stored before each phase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;

namespace RALNERIO
{
    public class NC_output : NC_input
    {
        public double R { get; private set; }
        public double F { get; private set; }
        public double Z { get; private set; }

        /// <summary>
        /// iZ, iR and iF are stored only here; the other five arguments go to the base in the order
        /// G, X, Y, I, J, which differs from this constructor's parameter order.
        /// </summary>
        public NC_output(int iG, double iX, double iY, double iZ, double iI, double iJ, double iR, double iF) : base(iG, iX, iY, iI, iJ)
        {
            Z = iZ;
            R = iR;
            F = iF;
        }
    }
    
    public class NC_input
    {
        public int G { get; protected set; }
        public double X { get; protected set; }
        public double Y { get; protected set; }
        public double I { get; protected set; }
        public double J { get; protected set; }

        /// <summary>
        /// Leaves every property at its default of 0, so G is 0 rather than one of the move codes 1
        /// to 3.
        /// </summary>
        public NC_input()
        {

        }
        public NC_input(int iG, double iX, double iY, double iI, double iJ)
        {
            G = iG;
            X = iX;
            Y = iY;
            I = iI;
            J = iJ;
        }
    }
    public class OffsetCalc
    {
        /// <summary>
        /// Adapter for callers holding untyped lists: a null or empty Contour becomes an empty
        /// element list rather than an error. The result is appended to offsetContour, so its
        /// existing entries are kept, and the returned code comes straight from xGenerateOffset.
        /// </summary>
        public static Errors.Errorcodes GenerateOffset(List<object> Contour, double distance, double tolerance, bool isLeft, ref List<object> offsetContour)
        {
            List<NC_input> xContour = new List<NC_input>();

            if (Contour != null)
            {
                if (Contour.Count > 0)
                {
                    foreach(object element in Contour)
                    {
                        // Elements of any other type, and nulls, are skipped; NC_output instances
                        // pass this test because they derive from NC_input.
                        if(element is NC_input)
                        {
                            xContour.Add(element as NC_input);
                        }
                    }
                }
            }

            // A fresh list is passed so that xGenerateOffset appends only the new moves; they are
            // copied to the caller's list even when an error code comes back.
            List<NC_input> xOffsetContour = new List<NC_input>();

            Errors.Errorcodes error = xGenerateOffset(xContour, distance, tolerance, isLeft, ref xOffsetContour);

            offsetContour.AddRange(xOffsetContour);

            return error;
        }

        /// <summary>
        /// Computes the offset in phases, storing each phase's status code in error before the
        /// phase starts; on an exception the catch block fires the progress event with that code
        /// and returns it, so the value tells which phase failed, and only a full run returns
        /// OffsetReady. Moves are appended to offsetContour as they are emitted, so a failure while
        /// writing leaves the moves emitted so far in it. Timings go to the console and the NC text
        /// overwrites nc_offsetcurve.txt in the current directory.
        /// </summary>
        public static Errors.Errorcodes xGenerateOffset(List<NC_input> Contour, double distance, double tolerance, bool isLeft, ref List<NC_input> offsetContour)
        {
            Errors.Errorcodes error = Errors.Errorcodes.OffsetCalcStarted;

            // hu-HU formats decimals with a comma, so the NC text is converted with Replace(",",
            // ".") before writing. The caller's culture is restored when this method returns.
            System.Globalization.CultureInfo savedCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture("hu-HU");
            // Declared outside the try so the finally block can dispose the writer if an exception
            // occurs after it is opened.
            System.IO.StreamWriter file2 = null;
            try
            {
                //boolean
                bool testing = false;

                //fixed valuable
                distance = System.Math.Abs(distance);
                List<double> considered_points = new List<double>();
                // epsilon is the caller's tolerance; it is passed to sample-point generation and
                // also bounds the allowed jump between consecutive accepted points (3 × epsilon).
                double epsilon = tolerance;
                double normed_tolerance = epsilon / distance;
                bool testflag = false;
                // Sign that picks the offset side: +1 shifts along the normal for a left offset,
                // −1 against it for a right offset; distance itself was made non-negative above.
                int correction_direction = 1;
                if (!isLeft) { correction_direction = -1; }

                ////////////////////////////////////////////////////////////////
                //contour reading
                ///////////////////////////////////////////////////////////////
                error = Errors.Errorcodes.OffsetContReading;

                Stopwatch sw = Stopwatch.StartNew();
                // contour_reading turns the NC moves into parallel lists of interpolation types,
                // contour points and arc centers; the outer lists are copied before use.
                Functions.rawcontourdata rawcontour = Functions.contour_reading(Contour);
                List<int> interpolation_list = new List<int>(rawcontour.xinterpolationlist);
                List<List<double>> point_list = new List<List<double>>(rawcontour.xcontourpointlist);
                List<List<double>> origo_list = new List<List<double>>(rawcontour.xorigolist);
                sw.Stop();
                Console.WriteLine("Contour reading: {0}ms", sw.ElapsedMilliseconds);

                ////////////////////////////////////////////////////////////////
                //contour processing
                ///////////////////////////////////////////////////////////////
                error = Errors.Errorcodes.OffsetContProcessing;

                sw = Stopwatch.StartNew();
                // Converts the raw points into seven parallel lists indexed by element number:
                // type (1 is treated as a line everywhere below, any other value as an arc), start
                // and end points, center, start and end tangents, and radius. Every later step
                // indexes these lists with the same element number, so they must stay the same
                // length.
                Functions.contourdata cont = Functions.offset_contour_processing(interpolation_list, point_list, origo_list);
                List<int> all_element_type_list = new List<int>(cont.xelement_type_list);
                List<List<double>> all_element_startpoint_list = new List<List<double>>(cont.xelement_startpoint_list);
                List<List<double>> all_element_endpoint_list = new List<List<double>>(cont.xelement_endpoint_list);
                List<List<double>> all_element_origopoint_list = new List<List<double>>(cont.xelement_origopoint_list);
                List<List<double>> all_element_starttangent_list = new List<List<double>>(cont.xelement_starttangent_list);
                List<List<double>> all_element_endtangent_list = new List<List<double>>(cont.xelement_endtangent_list);
                List<double> all_element_radius_list = new List<double>(cont.xelement_radius_list);

                // Open-contour check: when the first element's start and the last element's end
                // lie more than 0.00001 apart, a trailing arc-type element with zero radius is
                // dropped from all seven lists together, keeping them aligned; a closed contour
                // keeps every element.
                if (Functions.point_point_distance(all_element_startpoint_list[0], all_element_endpoint_list[all_element_endpoint_list.Count - 1]) > 0.00001)
                {
                    if (all_element_type_list[all_element_type_list.Count - 1] > 1 && all_element_radius_list[all_element_radius_list.Count - 1] == 0)
                    {
                        all_element_type_list.RemoveAt(all_element_type_list.Count - 1);
                        all_element_startpoint_list.RemoveAt(all_element_startpoint_list.Count - 1);
                        all_element_endpoint_list.RemoveAt(all_element_endpoint_list.Count - 1);
                        all_element_origopoint_list.RemoveAt(all_element_origopoint_list.Count - 1);
                        all_element_starttangent_list.RemoveAt(all_element_starttangent_list.Count - 1);
                        all_element_endtangent_list.RemoveAt(all_element_endtangent_list.Count - 1);
                        all_element_radius_list.RemoveAt(all_element_radius_list.Count - 1);
                    }
                }
                sw.Stop();
                Console.WriteLine("Contour processing: {0}ms", sw.ElapsedMilliseconds);

                ////////////////////////////////////////////////////////////////
                //calculate the offset contour
                ///////////////////////////////////////////////////////////////
                error = Errors.Errorcodes.OffsetSamplepoints;

                /////////////////////calculate the sample points
                sw = Stopwatch.StartNew();
                // Returns sample points along the elements, a normal vector at each, and the index
                // of the element each point came from; these three lists run in step.
                Functions.samplepointsdata spd = Functions.calculate_samplepoints(isLeft, all_element_type_list, all_element_startpoint_list, all_element_endpoint_list, all_element_starttangent_list, all_element_endtangent_list, all_element_origopoint_list, all_element_radius_list, distance, epsilon);
                List<List<double>> sample_point_list = new List<List<double>>(spd.xsample_point_list);
                // Filled in the loop below with one shifted point per sample, so it shares the
                // sample list's indexing.
                List<List<double>> offset_point_list = new List<List<double>>();
                List<List<double>> normal_vector_list = new List<List<double>>(spd.xnormal_vector_list);
                List<int> point_source_list = new List<int>(spd.xpoint_source_list);
                // The first element's start point is prepended as an extra sample so the offset
                // begins at the contour start; its normal is the start tangent passed through
                // pointrotation with π/2, and it borrows the source index of the first returned
                // sample, which must exist.
                sample_point_list.Insert(0, all_element_startpoint_list[0]);
                normal_vector_list.Insert(0, (Functions.pointrotation(all_element_starttangent_list[0], 1.5707963267948966)));
                point_source_list.Insert(0, point_source_list[0]);

                //calculate the shifted offset_points
                for (int k = 0; k < sample_point_list.Count; k++)
                {
                    // Offset point = sample + correction_direction × distance × normal; e.g.
                    // sample (10, 0), normal (0, 1), distance 2 on the right side gives (10, −2).
                    offset_point_list.Add(Functions.vectorplus(sample_point_list[k], Functions.vectormultiplication(correction_direction * distance, normal_vector_list[k])));
                }
                sw.Stop();
                Console.WriteLine("Calculating the sample points: {0}ms", sw.ElapsedMilliseconds);

                ///////////////////////calculate the offset contour
                error = Errors.Errorcodes.OffsetCalc;
                sw = Stopwatch.StartNew();
                List<double> considered_offset_point = new List<double>();
                List<bool> cons_offset_points_onelist = new List<bool>();
                double min_distance = 0; //as distance
                testflag = false;
                // last_point holds the most recent accepted point; testflag turns true once any
                // point has been accepted, which enables the jump check below.
                List<double> last_point = new List<double>() { 0, 0 };
                // The fin_ lists run in step and hold accepted points in order: source element
                // type, x, y, two center placeholders that stay 0, and source element index.
                List<int> fin_reading_list = new List<int>();
                List<double> fin_read_list_x = new List<double>();
                List<double> fin_read_list_y = new List<double>();
                List<double> fin_read_list_dummyx = new List<double>();
                List<double> fin_read_list_dummyy = new List<double>();
                List<int> fin_point_source_list = new List<int>();
                List<double> fin_read_list_center_x = new List<double>();
                List<double> fin_read_list_center_y = new List<double>();

                // Each shifted point is tested against every element except its own source and
                // rejected when it comes closer than distance to any of them.
                for (int act_index = 0; act_index < sample_point_list.Count; act_index++)
                {
                    //finding out if its ok or not
                    bool isok = true;
                    for (int ctr_index = 0; ctr_index < all_element_type_list.Count; ctr_index++)
                    {
                        if (point_source_list[act_index] == ctr_index)
                        {
                        }
                        else
                        {
                            if (all_element_type_list[ctr_index] == 1)
                            {
                                min_distance = Functions.point_line_distance(offset_point_list[act_index], all_element_startpoint_list[ctr_index], all_element_endpoint_list[ctr_index]);
                            }
                            else
                            {
                                min_distance = Functions.point_arc_distance(offset_point_list[act_index], all_element_type_list[ctr_index], all_element_startpoint_list[ctr_index], all_element_endpoint_list[ctr_index], all_element_origopoint_list[ctr_index], all_element_radius_list[ctr_index]);
                            }

                            //if offsetpoint to contour section is less than offset than its false
                            if (min_distance + 0.0001 < distance)
                            {
                                isok = false;
                            }
                        }
                    }

                    // A valid point is still rejected when it jumps more than 3 × epsilon from the
                    // last accepted point, e.g. over 0.03 with a tolerance of 0.01; before the
                    // first acceptance this check is skipped.
                    if (isok && testflag && Functions.point_point_distance(last_point, offset_point_list[act_index]) > (epsilon * 3))
                    {
                        isok = false;
                    }

                    //last point real point
                    if (act_index > 0 && point_source_list[act_index] == point_source_list[act_index - 1])
                    {
                        // cons_offset_points_onelist holds one validity flag per earlier sample; a
                        // change between the previous and current sample of the same source
                        // element means the boundary lies between them, while at a change of
                        // source element no boundary search is done.
                        if (cons_offset_points_onelist[act_index - 1] != isok)             //change
                        {
                            //if ISOK changed than we have to look for the switch point, with half-step searching
                            int cut_res = isok ? 2 : 1;
                            // cut_res is 1 when leaving the valid region (a valid, b invalid) and
                            // 2 when entering it (a invalid, b valid). Each pass moves whichever
                            // end has the midpoint's validity onto the midpoint, so the interval
                            // halves until a and b are within 0.0001.
                            List<double> a = offset_point_list[act_index - 1];
                            List<double> b = offset_point_list[act_index];
                            List<double> half = new List<double>();
                            // Line sources are bisected along the straight segment between the two
                            // offset points using line_half.
                            if (all_element_type_list[point_source_list[act_index]] == 1)
                            {
                                while (Functions.point_point_distance(a, b) > 0.0001)
                                {
                                    half = Functions.line_half(a, b);
                                    // The midpoint gets only the distance test against other
                                    // elements; the jump check is not applied during bisection.
                                    bool halptst = true;

                                    //check halp again
                                    for (int ctr_index = 0; ctr_index < all_element_type_list.Count; ctr_index++)
                                    {
                                        if (point_source_list[act_index] == ctr_index)
                                        {
                                        }
                                        else
                                        {
                                            if (all_element_type_list[ctr_index] == 1)
                                            {
                                                min_distance = Functions.point_line_distance(half, all_element_startpoint_list[ctr_index], all_element_endpoint_list[ctr_index]);
                                            }
                                            else
                                            {
                                                min_distance = Functions.point_arc_distance(half, all_element_type_list[ctr_index], all_element_startpoint_list[ctr_index], all_element_endpoint_list[ctr_index], all_element_origopoint_list[ctr_index], all_element_radius_list[ctr_index]);
                                            }

                                            if (min_distance + 0.0001 < distance)
                                            {
                                                halptst = false;
                                            }
                                        }
                                    }
                                    // Example leaving the valid region (cut_res 1): a valid
                                    // midpoint moves a up to it, an invalid one moves b back to
                                    // it, so a stays valid and b invalid.
                                    if ((halptst && cut_res == 1) || (!halptst && cut_res == 2)) { a = half; } else { b = half; }
                                }
                            }
                            else
                            {
                                while (Functions.point_point_distance(a, b) > 0.0001)
                                {
                                    // Same bisection for arc sources, with the midpoint taken by
                                    // arc_half from the source arc's type and center.
                                    half = Functions.arc_half(all_element_type_list[point_source_list[act_index]], a, b, all_element_origopoint_list[point_source_list[act_index]]);
                                    bool halptst = true;

                                    //check halp again
                                    for (int ctr_index = 0; ctr_index < all_element_type_list.Count; ctr_index++)
                                    {
                                        if (point_source_list[act_index] == ctr_index)
                                        {
                                        }
                                        else
                                        {
                                            if (all_element_type_list[ctr_index] == 1)
                                            {
                                                min_distance = Functions.point_line_distance(half, all_element_startpoint_list[ctr_index], all_element_endpoint_list[ctr_index]);
                                            }
                                            else
                                            {
                                                min_distance = Functions.point_arc_distance(half, all_element_type_list[ctr_index], all_element_startpoint_list[ctr_index], all_element_endpoint_list[ctr_index], all_element_origopoint_list[ctr_index], all_element_radius_list[ctr_index]);
                                            }

                                            if (min_distance + 0.0001 < distance)
                                            {
                                                halptst = false;
                                            }
                                        }
                                    }
                                    if ((halptst && cut_res == 1) || (!halptst && cut_res == 2)) { a = half; } else { b = half; }
                                }
                            }

                            // The boundary point counts as accepted, so the next jump check
                            // measures from it.
                            testflag = true;

                            List<double> selected = new List<double>();
                            // Keeps the valid end: a when leaving the valid region, b when
                            // entering it.
                            selected = cut_res == 1 ? a : b;

                            //set as final point
                            fin_reading_list.Add(all_element_type_list[point_source_list[act_index]]);
                            // The boundary point is stored even when the current sample is
                            // rejected, so a valid stretch ends where validity is lost.
                            fin_read_list_x.Add(selected[0]);
                            fin_read_list_y.Add(selected[1]);
                            fin_read_list_dummyx.Add(0);
                            fin_read_list_dummyy.Add(0);
                            fin_point_source_list.Add(point_source_list[act_index]);
                            last_point = selected;
                        }
                    }

                    //isok List point
                    cons_offset_points_onelist.Add(isok);

                    //set as final point if its ok
                    if (isok)
                    {
                        testflag = true;
                        // Accepted samples are appended after any boundary point found above,
                        // keeping the final list in contour order.
                        List<double> selected = offset_point_list[act_index];
                        fin_reading_list.Add(all_element_type_list[point_source_list[act_index]]);
                        fin_read_list_x.Add(selected[0]);
                        fin_read_list_y.Add(selected[1]);
                        fin_read_list_dummyx.Add(0);
                        fin_read_list_dummyy.Add(0);
                        fin_point_source_list.Add(point_source_list[act_index]);
                        last_point = selected;
                    }
                }
                sw.Stop();
                Console.WriteLine("Calculating the offset contour: {0}ms", sw.ElapsedMilliseconds);

                ////////////////////////////////////////////////////////////////
                //writing out to file
                ///////////////////////////////////////////////////////////////

                /////////////////////writing the raw files

                if (testing)
                {
                    sw = Stopwatch.StartNew();
                    string filename_raw = @"nc_offset_test.txt";
                    StringBuilder content_raw = new StringBuilder();
                    System.IO.StreamWriter file = new System.IO.StreamWriter(filename_raw, false, System.Text.Encoding.Default);
                    double distance_raw = distance;
                    for (int k = 0; k < sample_point_list.Count; k++)
                    {
                        string isOk = cons_offset_points_onelist[k] ? "1" : "0";

                        List<double> point = new List<double>(Functions.vectorplus(sample_point_list[k], Functions.vectormultiplication(correction_direction * distance_raw, normal_vector_list[k])));

                        content_raw.Append("N" + k.ToString("0000") + " G1 X" + point[0].ToString("00.0000") + " Y" + point[1].ToString("00.0000") + " (" + isOk + ")" + Environment.NewLine);
                    }

                    content_raw = content_raw.Replace(",", ".");

                    file.WriteLine(content_raw);

                    file.Close();
                    Console.WriteLine("Writing raw files: {0}ms", sw.ElapsedMilliseconds);
                }

                /////////////////////writing the NC code for the offset
                sw = Stopwatch.StartNew();
                // The file is overwritten on each run and uses the system default encoding; rows
                // are numbered from N1 in the order moves are emitted.
                string filename = @"nc_offsetcurve.txt";
                StringBuilder content = new StringBuilder();
                file2 = new System.IO.StreamWriter(filename, false, System.Text.Encoding.Default);
                NC_input ncdata = null;
                var rowNo = 1;
                // The first accepted point becomes a G1 move; with no accepted point the index 0
                // access throws and the method returns the OffsetCalc code.
                content.Append("N" + rowNo.ToString("0") + " G1 X" + fin_read_list_x[0].ToString("0.000") + " Y" + fin_read_list_y[0].ToString("0.000") + Environment.NewLine);
                ncdata = new NC_input(1, fin_read_list_x[0], fin_read_list_y[0], 0, 0);
                offsetContour.Add(ncdata);
                rowNo++;
                last_point[0] = fin_read_list_x[0];
                last_point[1] = fin_read_list_y[0];
                // Only the last point of each run from the same source element becomes a move,
                // since a line or arc move needs just its end point.
                for (int k = 1; k < fin_reading_list.Count; k++)
                {
                    List<double> destin = new List<double>() { fin_read_list_x[k], fin_read_list_y[k] };
                    List<double> source = new List<double>() { last_point[0], last_point[1] };
                    List<double> center = new List<double>() { fin_read_list_dummyx[k], fin_read_list_dummyy[k] };
                    List<double> tmp = new List<double>();
                    List<double> comp_center = new List<double>() { 0, 0 };

                    tmp = Functions.vectorplus(source, center);
                    int k_minus = Functions.index_minus(k, (fin_reading_list.Count - 1));
                    int k_plus = Functions.index_plus(k, (fin_reading_list.Count - 1));
                    // A point is skipped while the point at index_plus(k, count − 1) has the same
                    // source element. With a single-element contour every point shares that
                    // source, so the final index is exempted to make sure a closing move is still
                    // written.
                    if (fin_point_source_list[k] == fin_point_source_list[k_plus] && !(all_element_type_list.Count == 1 && k == fin_reading_list.Count - 1))
                    {
                        continue;
                    }
                    // Points within 0.001 of the last written point in both X and Y are dropped,
                    // avoiding zero-length moves.
                    if (Math.Abs(last_point[0] - fin_read_list_x[k]) <= 0.001 && Math.Abs(last_point[1] - fin_read_list_y[k]) <= 0.001) { continue; }

                    // The move code comes from the source element's type: 1 gives G1, 2 gives G2,
                    // any other value G3.
                    if (all_element_type_list[fin_point_source_list[k]] == 1)
                    {
                        content.Append("N" + rowNo.ToString("0") + " G1 X" + fin_read_list_x[k].ToString("0.000") + " Y" + fin_read_list_y[k].ToString("0.000") + Environment.NewLine);
                        ncdata = new NC_input(1, fin_read_list_x[k], fin_read_list_y[k], 0, 0);
                        offsetContour.Add(ncdata);
                        rowNo++;
                        last_point[0] = fin_read_list_x[k];
                        last_point[1] = fin_read_list_y[k];
                    }
                    else if (all_element_type_list[fin_point_source_list[k]] == 2)
                    {
                        List<double> source_tmp = new List<double>();
                        source_tmp.Add(last_point[0]);
                        source_tmp.Add(last_point[1]);
                        comp_center = Functions.vectorminus(all_element_origopoint_list[fin_point_source_list[k]], source_tmp);
                        // Format 0.000 rounds to three decimals: 12.3456 prints as 12,346 under
                        // hu-HU and becomes 12.346 after the comma replacement.
                        content.Append("N" + rowNo.ToString("0") + " G2 X" + fin_read_list_x[k].ToString("0.000") + " Y" + fin_read_list_y[k].ToString("0.000") + " I" + comp_center[0].ToString("0.000") + " J" + comp_center[1].ToString("0.000") + Environment.NewLine);
                        ncdata = new NC_input(2, fin_read_list_x[k], fin_read_list_y[k], comp_center[0], comp_center[1]);
                        offsetContour.Add(ncdata);
                        rowNo++;
                        last_point[0] = fin_read_list_x[k];
                        last_point[1] = fin_read_list_y[k];
                    }
                    else
                    {
                        List<double> source_tmp = new List<double>();
                        source_tmp.Add(last_point[0]);
                        source_tmp.Add(last_point[1]);
                        // Same center offset as the G2 branch, emitted with code G3.
                        comp_center = Functions.vectorminus(all_element_origopoint_list[fin_point_source_list[k]], source_tmp);
                        content.Append("N" + rowNo.ToString("0") + " G3 X" + fin_read_list_x[k].ToString("0.000") + " Y" + fin_read_list_y[k].ToString("0.000") + " I" + comp_center[0].ToString("0.000") + " J" + comp_center[1].ToString("0.000") + Environment.NewLine);
                        ncdata = new NC_input(3, fin_read_list_x[k], fin_read_list_y[k], comp_center[0], comp_center[1]);
                        offsetContour.Add(ncdata);
                        rowNo++;
                        last_point[0] = fin_read_list_x[k];
                        last_point[1] = fin_read_list_y[k];
                    }
                }

                // These number formats have no grouping separators, so every comma in the text is
                // a decimal separator.
                content = content.Replace(",", ".");

                file2.WriteLine(content);

                file2.Close();
                sw.Stop();
                Console.WriteLine("NC code writing: {0}ms", sw.ElapsedMilliseconds);

                // Reached only after every phase succeeds; the progress event and return value
                // both carry OffsetReady.
                error = Errors.Errorcodes.OffsetReady;
                ProgressEvent.ProgressEventFire(error);
                return error;
            }
            catch (Exception)
            {
                // Reports the code of the phase running when the exception occurred; the exception
                // itself is discarded.
                ProgressEvent.ProgressEventFire(error);
                return error;
            }
            finally
            {
                // Runs on success and failure alike: disposes the NC writer if it was opened and
                // puts back the thread culture saved at entry.
                if (file2 != null) { file2.Dispose(); }
                System.Threading.Thread.CurrentThread.CurrentCulture = savedCulture;
            }
        }
    }
}
