using ClipperLib;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace RALNERIO
{
    // This class contains the functions for calculating the tool path
    public class FCM_GenerateToolPathCalc
    {
        // This function does a first filtering and converting the contour and technology datas
        // to usable formats
        // It calls the main toolpath generating function
        public static FCM_Errors.Errorcodes GenerateToolpath(
                //input parameters
                List<Object> externalContour, List<List<Object>> internalContour, //Inputs contour
                Object itechdata, //Inputs techdata
                Object iAx, //Axes data

                //output parameters
                ref List<NC_output> ioContour) //Outputs toolpath
        {

            // ------------------------------
            // ------------------------------
            //Formatting datas
            // ------------------------------
            // ------------------------------

            // Input data, this VARIABLES contain the datas which are sent to the toolpath calculation
            FCM_TechData techdata = null;
            Axes Ax = null;

            List<NC_input> ex_Cont = new List<NC_input>();
            List<List<NC_input>> in_cont;
            List<NC_input> in_Cont_local;


            // Declaration and initialisation of the variables of external contour
            if (externalContour != null && externalContour.Count > 0)
            {
                // Elements that are not NC_input are skipped without an error, so a mixed list
                // yields a shorter contour.
                foreach (Object a in externalContour)
                {
                    if (a is NC_input)
                        ex_Cont.Add((NC_input)a);
                }
            }


            // Declaration and initialisation of the internal contour
            in_cont = new List<List<NC_input>>();

            // Initialise in_Cont_local here and add to it the elements from internalContour
            // which are of type NC_input
            in_Cont_local = new List<NC_input>();

            // Add this contour to the output
            in_cont.Add(in_Cont_local);

            //Only one internal contour is available
            if (internalContour != null && internalContour.Count > 0)
            {
                // Only internalContour[0] is read. When internalContour is null or empty, in_cont
                // still holds one empty list, so the index [0] used later always exists.
                foreach (Object a in internalContour[0])
                {
                    if (a is NC_input)
                        in_cont[0].Add((NC_input)a);
                }
            }

            // Declaration and conversion of the technology datas
            if (itechdata is FCM_TechData) techdata = (FCM_TechData)itechdata;

            // Declaration and conversion of the axes datas
            if (iAx is Axes) Ax = (Axes)iAx;



            if (techdata == null || Ax == null)
            {
                    // Nothing has been calculated or reported through the progress event yet; the
                    // caller only gets the error code, and ioContour is left unchanged.
                    return (FCM_Errors.Errorcodes.PathDataConversion);
            }

            // Only the first internal contour reaches the calculation, so further islands in
            // internalContour are dropped here.
            var ret = xGenerateToolpath(
                //input parameters
                ex_Cont, in_cont, //Inputs contour
                    techdata, //Inputs techdata
                    Ax, //Inputs Axes
                    //output parameters
                    ref ioContour); //Outputs toolpath


            return ret;

        }

        // This function calculates the tool path for the pocketing
        //
        // Input:   - externalContour [NC_input]    - The points of the outer contour and attributes
        //          - internalContour [NC_input]    - The points of the inner contours and attributes
        //          - techdata        [FCM_TechData]- Technology data
        //          - Ax              [Axes]        - Axes data
        //
        // Output:  - oContour        [NC_output]   - The points of the tool path
        public static FCM_Errors.Errorcodes xGenerateToolpath(
                        //input parameters
                        List<NC_input> externalContour, List<List<NC_input>> internalContour, //Inputs contour
                        FCM_TechData techdata, //Inputs techdata
                        Axes Ax, //Inputs axes
                
                        //output parameters
                        ref List<NC_output> oContour) //Outputs toolpath
        {
            FCM_Errors.Errorcodes OpenCNCFeedback = FCM_Errors.Errorcodes.PathCalcStarted;
            StreamWriter s = null;

            try
            {

                // ------------------------------
                // ------------------------------
                //Data checking
                // ------------------------------
                // ------------------------------
                // Converting technology data to useable format
                // Error catching from technology data
                //
                // Initialisation of variables from technology datas:
                //  FCM_TechData contains the following:
                //      iTooldiameter / mm, double
                //      iStepover / mm, double
                //      iHelicalradius / mm, double
                //      iStartingradius / mm, double
                //      iAlfa / rad, double
                //      iZmin / mm, double
                //      iZmax / mm, double
                //      iZbizt / mm, double
                //      iZhelical / mm, double
                //      iAp / mm, double
                //      iRounding_radius / mm, double
                //      iAllowance / mm, double
                //      iHelicalfeed / mm/min, double
                //      iCuttingfeed / mm/min, double
                //      iRapidfeed / mm/min, double
                // ------------------------------
                // ------------------------------
                double tooldiameter = techdata.Tooldiameter;
                double Stepover = techdata.Stepover;
                double Helicalradius = techdata.Helicalradius;
                double Startingradius = techdata.Startingradius;
                double Alfa = techdata.Alfa;
                double Zmin = techdata.Zmin;
                double Zmax = techdata.Zmax;

                double Z_bizt = techdata.Z_bizt;
                double Z_helical = techdata.Z_helical;
                double Ap = techdata.Ap;
                double rounding_radius = techdata.Rounding_radius;
                double radius_limit = techdata.Radius_limit;

                double Allowance = techdata.Allowance;
                double helicalfeed = techdata.Helicalfeed;
                double cuttingfeed = techdata.Cuttingfeed;
                double rapidfeed = techdata.Rapidfeed;
                bool ExtractionRetraction = techdata.Extraction;

                //Axes
                string AxisX = Ax.FirstAxis;
                string AxisY = Ax.SecondAxis;
                string AxisZ = Ax.ThirdAxis;
                string VectorX = Ax.FirstVector;
                string VectorY = Ax.SecondVector;

                //tool diameter checking
                if (tooldiameter < 0.1 || tooldiameter > 1000)
                {
                    OpenCNCFeedback = FCM_Errors.Errorcodes.TooldiameterError;
                    FCM_ProgressEvent.ProgressEventFire(OpenCNCFeedback);
                    return OpenCNCFeedback;
                }

                //overlap checking
                if (Stepover < 0.05 || Stepover > 1)
                {
                    OpenCNCFeedback = FCM_Errors.Errorcodes.StepoverError;
                    FCM_ProgressEvent.ProgressEventFire(OpenCNCFeedback);
                    return OpenCNCFeedback;
                }

                //occuling radius checking
                if (Helicalradius < 0.001)
                {
                    OpenCNCFeedback = FCM_Errors.Errorcodes.HelicalradiusError;
                    FCM_ProgressEvent.ProgressEventFire(OpenCNCFeedback);
                    return OpenCNCFeedback;
                }

                //Alfa checking
                if (Alfa < 0.001)
                {
                    OpenCNCFeedback = FCM_Errors.Errorcodes.AlfaError;
                    FCM_ProgressEvent.ProgressEventFire(OpenCNCFeedback);
                    return OpenCNCFeedback;
                }

                //Z position checking
                if ((Zmax <= Zmin))
                {
                    OpenCNCFeedback = FCM_Errors.Errorcodes.ZError;
                    FCM_ProgressEvent.ProgressEventFire(OpenCNCFeedback);
                    return OpenCNCFeedback;
                }
                // The safety height Z_bizt must lie strictly above Zmax, which in turn must lie
                // strictly above Zmin.
                if ((Z_bizt <= Zmax))
                {
                    OpenCNCFeedback = FCM_Errors.Errorcodes.ZbiztError;
                    FCM_ProgressEvent.ProgressEventFire(OpenCNCFeedback);
                    return OpenCNCFeedback;
                }

                //Ap checking
                if (Ap < 0.001)
                {
                    OpenCNCFeedback = FCM_Errors.Errorcodes.ApError;
                    FCM_ProgressEvent.ProgressEventFire(OpenCNCFeedback);
                    return OpenCNCFeedback;
                }

                //rounding radius checking
                if (rounding_radius < 0.001)
                {
                    OpenCNCFeedback = FCM_Errors.Errorcodes.RoundingradiusError;
                    FCM_ProgressEvent.ProgressEventFire(OpenCNCFeedback);
                    return OpenCNCFeedback;
                }


                
                // -------------------------
                // -------------------------
                // Additional calculations
                // -------------------------
                // -------------------------

                double toolRadius = tooldiameter / 2;   // external radius of the tool

                double Deltap_radius = tooldiameter * Stepover;    // offset radius 

                // Phi is 1 - 2*Stepover, because Deltap_radius / tooldiameter equals Stepover.
                // Stepover is limited to 0.05..1, so Phi stays in -1..0.9 and Math.Acos never
                // returns NaN. For Stepover 0.4, Phi = 0.2 and phi is about 1.369 rad.
                double Phi = 1 - 2 * Deltap_radius / tooldiameter;

                double phi = Math.Acos(Phi);
                double gamma = 5 * Math.PI / 180;
                // For a 10 mm tool with Stepover 0.4: Deltap_radius = 4, phi - gamma is about
                // 1.282, cos is about 0.285, and the result is 4 - 10*0.715/2, about 0.43.
                double Delta_p_corrected = Deltap_radius - (tooldiameter * (1 - Math.Cos(phi - gamma))) / 2;


                // The segment count is inversely proportional to the diameter. 10 mm gives
                // ceil(6.4) = 7 and rrr_angle is about 0.143. A diameter below 64 mm gives at
                // least 2.
                double rrr = Math.Ceiling(64 / tooldiameter);     //nr of needed segments for part circle
                double rrr_angle = 1 / rrr;                                 //the segments  angle

                double StockOffset = toolRadius + Allowance;

                //----------------------------------------------------------------------------
                //----------------------------------------------------------------------------
                // --------------------------------------------------------------
                // End of calc, then clipper offsetting
                // --------------------------------------------------------------
                // --------------------------------------------------------------

                int jump = 2;                       // Planning the jump  

                
                
                int MUVELET_NR = 1;                 // Count the number of specific commands 

                // Every coordinate is multiplied by 100 before Clipper and divided by 100 when
                // written out, so the geometry resolves to 0.01 mm.
                int jumppercorr = 100;              // Scale factor, Clipper needs integers
                // for pockets with island(s) this calculation order is:
                // First check if there is island(s), than check the outer and inner contours
                // 
                
                OpenCNCFeedback = FCM_Errors.Errorcodes.ContReading;
                FCM_ProgressEvent.ProgressEventFire(OpenCNCFeedback);

                Stopwatch stopwatch = Stopwatch.StartNew();
                // -------------------------------------------------------------
                // External contour reading
                // -------------------------------------------------------------
                List<IntPoint> External_contour_ = new List<IntPoint>(FCM_Functions.NCinput_to_polygon(externalContour, jumppercorr));


                // ---------------------------------------
                // Internal contour reading
                // ---------------------------------------
                List<IntPoint> Internal_contour_ = new List<IntPoint>(FCM_Functions.NCinput_to_polygon(internalContour[0], jumppercorr));


                // ----------------------------------------
                // Frame reading for intersecting 
                // ----------------------------------------
                List<List<IntPoint>> Internal_contours = new List<List<IntPoint>>();    // declaration of internal_contour in hole
                List<List<IntPoint>> External_contours = new List<List<IntPoint>>();    // declaration of external_contour

                Internal_contours.Add(Internal_contour_);     // concenating Internal_contour variable to Internal_contour


                External_contours.Add(External_contour_);     // External_contour is added to External_contours
                // The outer contour is offset by the tool radius plus 2 mm, in Clipper units. For
                // a 10 mm tool that is 7 * 100 = 700. Only the first resulting polygon is kept.
                External_contour_ = FCM_Functions.curve_offset(External_contours, (tooldiameter / 2 + 2) * jumppercorr, JoinType.jtRound)[0];
                List<List<IntPoint>> helicalframepoints = FCM_Functions.CreateFrame(External_contour_, 2);

                // CreateFrame must give at least two polygons, because helicalframepoints[0] and
                // [1] are used as a ring both in the loop and in the NC output.
                if (helicalframepoints.Count < 2)   //Hiba, túlságosan kicsi kontúr
                {
                    OpenCNCFeedback = FCM_Errors.Errorcodes.ContCalcStarted;
                    FCM_ProgressEvent.ProgressEventFire(OpenCNCFeedback);
                    return OpenCNCFeedback;
                }

                stopwatch.Stop();
                Console.WriteLine("Contour reading: {0}ms", stopwatch.ElapsedMilliseconds);

                stopwatch = Stopwatch.StartNew();
                //*************************
                // Stock calculation
                //*************************
                stopwatch.Stop();
                Console.WriteLine("Stock calculation: {0}ms", stopwatch.ElapsedMilliseconds);


                //*********************************************************
                //  Offset tool path calculating  
                //*********************************************************
                stopwatch = Stopwatch.StartNew();
                List<List<List<IntPoint>>> All_Pocket_tootpath_segments = new List<List<List<IntPoint>>>();
                List<List<IntPoint>> toolpath_in_one_operation = new List<List<IntPoint>>() { External_contour_ };
                // mm grows by one Deltap_radius per ring, in scaled units. The upper limit of 1000
                // rings only caps the loop. The normal exit is the empty-intersection break.
                for (double mm = Deltap_radius * jumppercorr; mm < 1000 * Deltap_radius * jumppercorr; // overlap
                    mm = mm + Deltap_radius * jumppercorr)
                {
                    // ----------------------------------
                    // Offset the toolpaths (for ring)
                    // ----------------------------------
                    List<List<IntPoint>> first_offset_toolpaths = FCM_Functions.curve_offset(Internal_contours, mm, JoinType.jtRound);
                    // create_offsetband(…, 2) is used only for the stop test. The clipping below
                    // uses first_offset_toolpaths.
                    List<List<IntPoint>> toolpath_frames = new List<List<IntPoint>>(FCM_Functions.create_offsetband(first_offset_toolpaths, 2));

                    if (FCM_Functions.IsIntersectionEmpty(toolpath_frames, External_contour_))      //Stop condition
                    {
                        Console.WriteLine("STOP: {0}mm", mm / jumppercorr);
                        break;
                    }

                    Clipper c = new Clipper(0);


                    c.AddPaths(first_offset_toolpaths, PolyType.ptSubject, true);
                    // The clip set always holds only the enlarged outer contour. Each ring is the
                    // island offset intersected with it.
                    c.AddPaths(toolpath_in_one_operation, PolyType.ptClip, true);
                    List<List<IntPoint>> solution = new List<List<IntPoint>>();
                    c.Execute(ClipType.ctIntersection, solution, PolyFillType.pftNonZero, PolyFillType.pftNonZero);

                    // This is reached only when the stop test found a non-empty band but the
                    // intersection is empty. It returns ContCalcStarted as an error code, and no
                    // file is written.
                    if (solution.Count == 0)
                    {
                        OpenCNCFeedback = FCM_Errors.Errorcodes.ContCalcStarted;
                        FCM_ProgressEvent.ProgressEventFire(OpenCNCFeedback);
                        return OpenCNCFeedback;
                    }

                    // The closing point is appended to every solution polygon, and all of them
                    // are passed on below.
                    foreach (List<IntPoint> poly in solution) poly.Add(poly[0]);      // close the gap
                    //*********************
                    // remove inner part
                    //*********************
                    List<List<IntPoint>> path_after_remove = new List<List<IntPoint>>();
                    foreach (List<IntPoint> poly in solution) path_after_remove.AddRange(FCM_Functions.RemoveSegmentsInsideRing(poly, helicalframepoints[0], helicalframepoints[1]));
                    // Both the order of the pieces and the points within each piece are reversed,
                    // so every ring is traversed backwards.
                    path_after_remove.Reverse();

                    // reverse list
                    foreach (List<IntPoint> reverse in path_after_remove)
                    {
                        reverse.Reverse();
                    }
                    All_Pocket_tootpath_segments.Add(path_after_remove);
                }
                stopwatch.Stop();
                Console.WriteLine("Path generation: {0}ms", stopwatch.ElapsedMilliseconds);


                // -------------------------------------------------------------  
                // try NC code generation
                // -------------------------------------------------------------  
                stopwatch = Stopwatch.StartNew();
                List<NC_output> ncpock = new List<NC_output>();
                StringBuilder ncc = new StringBuilder();        // Variable for storing generated nc commands 

                // This is a relative path, so the file lands in the process's current working
                // directory and overwrites any earlier run.
                string fajlnev5 = @"tool_path.txt";


                //FILE WRITING
                s = new StreamWriter(fajlnev5, false, Encoding.Default);

                MUVELET_NR = 1;


                // Main contour, final offsetting (with allowance)
                helicalframepoints = FCM_Functions.CreateFrame(External_contour_, 10);


                // This is an early return after the StreamWriter has been opened, so the file is
                // created empty and closed here.
                if (All_Pocket_tootpath_segments.Count == 0)
                {
                    s.Close();
                    OpenCNCFeedback = FCM_Errors.Errorcodes.ContCalcStarted;
                    FCM_ProgressEvent.ProgressEventFire(OpenCNCFeedback);
                    return OpenCNCFeedback;
                }
                // End of calc, then NC code writing
                double x = (double)(All_Pocket_tootpath_segments[All_Pocket_tootpath_segments.Count - 1][0][0].X) / (double)jumppercorr;
                double y = (double)(All_Pocket_tootpath_segments[All_Pocket_tootpath_segments.Count - 1][0][0].Y) / (double)jumppercorr;

                ncc.Append("N" + MUVELET_NR.ToString("0") + " G0 " + AxisX + (x).ToString("0.000") + " " + AxisY + (y).ToString("0.000") + Environment.NewLine);          // first line
                ncpock.Add(new NC_output(0, x, y, 0, 0, 0, 0, rapidfeed));
                MUVELET_NR = MUVELET_NR + 1;
                // Rings are emitted from the outermost offset inward toward the island.
                for (int i = All_Pocket_tootpath_segments.Count - 1; i >= 0; i--)
                {
                    for (int j = 0; j < All_Pocket_tootpath_segments[i].Count; j++)
                    {
                        x = (double)(All_Pocket_tootpath_segments[i][j][0].X) / (double)jumppercorr;
                        y = (double)(All_Pocket_tootpath_segments[i][j][0].Y) / (double)jumppercorr;
                        // The point is taken in Clipper units for the ring test.
                        IntPoint currentpoint = All_Pocket_tootpath_segments[i][j][0];

                        // island(s) checking, NOTE the first tool path is always on the outer contour,
                        // with the query we can detect if there is (are) island(s)
                        if (FCM_Functions.IsPointInRingPolygon(currentpoint, helicalframepoints[0], helicalframepoints[1]))
                        {
                            ncc.Append("N" + MUVELET_NR.ToString("0") + " G0 " + AxisZ + (Z_bizt).ToString("0.000") + Environment.NewLine);
                            // The retract keeps the last X and Y, so ncpock must already hold the
                            // initial rapid entry.
                            ncpock.Add(new NC_output(0, ncpock[ncpock.Count - 1].X, ncpock[ncpock.Count - 1].Y, Z_bizt, 0, 0, 0, rapidfeed));
                            MUVELET_NR++;

                            ncc.Append("N" + MUVELET_NR.ToString("0") + " G0 " + AxisX + (x).ToString("0.000") + " " + AxisY + (y).ToString("0.000") + Environment.NewLine);
                            ncpock.Add(new NC_output(0, x, y, Z_bizt, 0, 0, 0, rapidfeed));
                            MUVELET_NR++;

                            //for junpping between the islands    1
                            ncc.Append("N" + MUVELET_NR.ToString("0") + " G1 " + AxisZ + (Zmin).ToString("0.000") + " F" + cuttingfeed.ToString("0.####") + Environment.NewLine);
                            ncpock.Add(new NC_output(1, x, y, Zmin, 0, 0, 0, cuttingfeed));
                            MUVELET_NR++;
                        }
                        // A one-point segment produces only the positioning moves above, not a
                        // cut.
                        if (All_Pocket_tootpath_segments[i][j].Count == 1)
                        {
                            // no move for one point
                        }
                        else
                        {
                            for (int a = 1; a < All_Pocket_tootpath_segments[i][j].Count; a++)
                            {

                                x = (double)(All_Pocket_tootpath_segments[i][j][a].X) / (double)jumppercorr;
                                y = (double)(All_Pocket_tootpath_segments[i][j][a].Y) / (double)jumppercorr;

                                ncc.Append("N" + MUVELET_NR.ToString("0") + " G1 " + AxisX + (x).ToString("0.000") + " " + AxisY + (y).ToString("0.000") + " F" + cuttingfeed.ToString("0.####") + Environment.NewLine);
                                ncpock.Add(new NC_output(1, x, y, Zmin, 0, 0, 0, cuttingfeed));
                                MUVELET_NR++;
                            }
                        }
                    }
                }

                //RETRACTION FROM CUTTINGPOSITION   1
                ncc.Append("N" + MUVELET_NR.ToString("0") + " G0 " + AxisZ + (Z_bizt).ToString("0.000") + Environment.NewLine);
                ncpock.Add(new NC_output(0, ncpock[ncpock.Count - 1].X, ncpock[ncpock.Count - 1].Y, Z_bizt, 0, 0, 0, rapidfeed));
                MUVELET_NR++;

                //RETRACTION FROM CUTTINGPOSITION                    
                ncc = ncc.Replace(",", ".");
                string tool_path = ncc.ToString();

                // WriteLine(StringBuilder) writes the builder's text plus one more newline after
                // the last block.
                s.WriteLine(ncc);
                s.Close();

                oContour = ncpock;

                stopwatch.Stop();
                Console.WriteLine("NC code writing: {0}ms", stopwatch.ElapsedMilliseconds);
                OpenCNCFeedback = FCM_Errors.Errorcodes.PathReady;
                FCM_ProgressEvent.ProgressEventFire(OpenCNCFeedback);
                return OpenCNCFeedback;
            }
            catch (Exception)
            {
                if (s != null) s.Close();
                FCM_ProgressEvent.ProgressEventFire(OpenCNCFeedback);
                return OpenCNCFeedback;
            }
        }
    }
}
