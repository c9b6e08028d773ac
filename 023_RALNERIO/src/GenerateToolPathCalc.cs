/*
 * Turns pocket geometry, axis names and technology values into a list of NC_output moves. After
 * checking the technology values it takes the widest inscribed circle as the start and spirals
 * outward from its centre to that circle's radius. It then walks the sampled contour, adding
 * contour, circle and rounded-detour rows to parallel lists. A second pass turns each row into a
 * record by its marker, tracking the last emitted point because arc centre offsets are relative to
 * it. A third pass writes the same path as G-code text to a file. err carries the current stage,
 * is reported through ProgressEvent and is returned if an exception is caught.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace RALNERIO
{
    /// <summary>
    /// Has only static members, so it is used without an instance: GenerateToolpath is the loosely
    /// typed entry point and xGenerateToolpath does the work.
    /// </summary>
    public class GenerateToolPathCalc
    {
		/// <summary>
		/// Takes its three inputs as object and checks each one with is before casting. A null or
		/// wrongly typed argument returns PathDataConversion with no calculation and no progress
		/// event. Otherwise the result of xGenerateToolpath is passed back unchanged, and ioContour
		/// is whatever that call left in it.
		/// </summary>
		public static Errors.Errorcodes GenerateToolpath(object iGeomData,  object iAx,   ref List<NC_output> ioContour, object iTechData)
		{
			GeometryData geomData = null;
			Axes ax = null;
			TechnologyData techData = null;

			if (iGeomData is GeometryData) geomData = iGeomData as GeometryData;
			if (iAx is Axes) ax = iAx as Axes;
			if (iTechData is TechnologyData) techData = iTechData as TechnologyData;
			
			if (geomData == null || ax == null || techData == null)
			{
				return Errors.Errorcodes.PathDataConversion;
			}
			else
			{
				var err = xGenerateToolpath(geomData, ax, ref ioContour, techData);
				return err;
			}
		}

        /// <summary>
        /// Works in three stages that share the parallel row lists declared below. Point
        /// calculation fills them, NC conversion reads them by the same index, and the test writer
        /// reads them again. oContour is replaced only after conversion finishes, so every early
        /// error return leaves the caller's list as it was. Returns PathReady on success, a
        /// specific code on bad input, or the current stage code if an exception is caught.
        /// </summary>
        public static Errors.Errorcodes xGenerateToolpath(GeometryData geomData, Axes ax,   ref List<NC_output> oContour, TechnologyData techData)
        {
            // err also serves as the stage marker. It is reassigned at each stage and reported
            // through ProgressEvent, and the catch block returns whatever value it holds. For
            // example, it returns PathStartpoint if maxcircle_radius_list is empty and indexing it
            // throws.
            Errors.Errorcodes err = Errors.Errorcodes.PathCalcStarted;
            // Set to true here, so the test file below is written on each run that reaches it,
            // after oContour has been set.
            bool testcode_write = true;

            try
            {
                //
                //geometriai és technológiai adatok beolvasása

                //TechnológiaAdatok
                double tool_diameter = techData.Tooldiameter;
                // The technology values are read once into locals. Only some of them are
                // range-checked below, so r_limit, offset and the feed values reach the
                // calculation as given.
                double step_over = techData.Stepover;
                double helical_r = techData.Helicalradius;
                double starting_r = techData.Startingradius;
                double alfa = techData.Alfa;
                double Zsurface = techData.Zmin;
                double Zpocket = techData.Zmax;
                double Zagressive_profile = techData.Z_bizt;
                double Zhelical = techData.Z_helical;
                double ap = techData.Ap;
                double rounding_r = techData.Rounding_radius;
                double r_limit = techData.Radius_limit;
                double offset = techData.Allowance;
                double f_helical = techData.Helicalfeed;
                double f_cutting = techData.Cuttingfeed;
                double f_rapid = techData.Rapidfeed;
                bool extraction = techData.Extraction;

                //ellenőrzés
                if (tool_diameter < 0.1 || tool_diameter > 1000)
                {
                    // Each check fires its own code through ProgressEvent and returns at once, so
                    // only the first failing value is reported and the order of the checks decides
                    // which one that is. The tool diameter must lie between 0.1 and 1000
                    // inclusive.
                    err = Errors.Errorcodes.TooldiameterError;
                    ProgressEvent.ProgressEventFire(err);
                    return err;
                }
                if (step_over < 0.05 || step_over > 1)
                {
                    // Stepover is a fraction of the tool diameter. The range 0.05 to 1 keeps
                    // costheta = 1 - 2*step_over between 0.9 and -1, inside the domain of
                    // Math.Acos. For example, 1 gives costheta -1 and max_teta π.
                    err = Errors.Errorcodes.StepoverError;
                    ProgressEvent.ProgressEventFire(err);
                    return err;
                }
                if (helical_r < 0.001)
                {
                    // Helical radius, alfa, ap and rounding radius only need to be at least 0.001,
                    // and no upper limit is checked here. The helical radius is still tested later
                    // against rmax, the room inside the start circle.
                    err = Errors.Errorcodes.HelicalradiusError;
                    ProgressEvent.ProgressEventFire(err);
                    return err;
                }
                if (alfa < 0.001)
                {
                    err = Errors.Errorcodes.AlfaError;
                    ProgressEvent.ProgressEventFire(err);
                    return err;
                }
                // Zpocket, read from Zmax, must be strictly greater than Zsurface, read from Zmin;
                // equal values are rejected.
                if (Zpocket <= Zsurface)
                {
                    err = Errors.Errorcodes.ZError;
                    ProgressEvent.ProgressEventFire(err);
                    return err;
                }
                // The two Z clearances may be zero but not negative. Zagressive_profile is later
                // added to Zpocket for the final lift line of the test file.
                if (Zagressive_profile < 0)
                {
                    err = Errors.Errorcodes.ZbiztError;
                    ProgressEvent.ProgressEventFire(err);
                    return err;
                }
                if (Zhelical < 0)  
                {
                    err = Errors.Errorcodes.ZHelicalError;
                    ProgressEvent.ProgressEventFire(err);
                    return err;
                }
                if (ap < 0.001)
                {
                    err = Errors.Errorcodes.ApError;
                    ProgressEvent.ProgressEventFire(err);
                    return err;
                }
                if (rounding_r < 0.001)  
                {
                    err = Errors.Errorcodes.RoundingradiusError;
                    ProgressEvent.ProgressEventFire(err);
                    return err;
                }

                //Geometriai adatok
                List<double> maxcircle_radius_list_d = geomData.maxcircle_radius_list;
                // The geometry lists are indexed in two ways. The per-sample lists (circle radius,
                // circle origin, sample point, point source, normal vector) share the sample
                // index, and the element lists share the element index. point_source_list maps a
                // sample to its element. Every per-sample list must be at least as long as
                // sample_point_list, which bounds the walk below.
                bool island = geomData.islandq;
                int bridge_pocket_index = geomData.bridge_pocket_index;
                int bridge_island_index = geomData.bridge_island_index;
                List<List<double>> maxcircle_origo_list_d = geomData.maxcircle_origo_list;
                List<List<double>> sample_point_list_d = geomData.sample_point_list;
                List<int> point_source_list_d = geomData.point_source_list;
                List<int> element_type_list_d = geomData.element_type_list;
                List<List<double>> element_startpoint_list_d = geomData.element_startpoint_list;
                List<List<double>> element_endpoint_list_d = geomData.element_endpoint_list;
                List<List<double>> element_origopoint_list_d = geomData.element_origopoint_list;
                List<List<double>> element_starttangent_list_d = geomData.element_starttangent_list;
                List<double> element_radius_list_d = geomData.element_radius_list;
                List <List<double>> normal_vector_list = geomData.normal_vector_list;

                //OrientációVektorok
                string first_axis = ax.FirstAxis;
                // The axis strings are used only as address prefixes in the test file lines, for
                // example first_axis before each x value.
                string second_axis = ax.SecondAxis;
                string third_axis = ax.ThirdAxis;
                string first_vec = ax.FirstVector;
                string second_vec = ax.SecondVector;

                //ÁtmérőSzámítása;
                double r_tool = tool_diameter / 2;
                // delta is one hundredth of the tool diameter and scales the re-entry distance
                // after a narrow stretch. nu is a fixed 0.001 tolerance used in radius
                // comparisons.
                double delta = tool_diameter / 100;  
                double nu = 0.001;
                // fi is the stepover in length units, and max_teta is the engagement angle it
                // gives. With diameter 10 and stepover 0.3: fi = 3, costheta = 1 - 6/10 = 0.4, and
                // max_teta = acos(0.4) ≈ 1.159 rad. max_teta is the threshold used when accepting
                // a new circle further down.
                double fi = tool_diameter * step_over;
                double costheta = 1 - 2*fi/tool_diameter;
                double max_teta = Math.Acos(costheta);
                // alfa arrives in degrees and is converted to radians here, so 45 becomes about
                // 0.785.
                alfa = alfa/180*Math.PI;
                List<double> azk = null;

                // Each stage code is fired before its stage starts, so a listener sees which stage
                // is running.
                err = Errors.Errorcodes.PathStartpoint;
                ProgressEvent.ProgressEventFire(err);

                //Startpont
                System.Diagnostics.Stopwatch runTime1 = System.Diagnostics.Stopwatch.StartNew(); //Code-Run-Time
                // Picks the start circle as the largest radius, skipping samples in the bridge
                // range when island is set. Because the comparison is >=, the last of several
                // equal radii wins: radii 4, 7, 7, 3 give imax 2. ermax starts from element 0, so
                // index 0 stays chosen only if no later candidate is at least as large. The hmax
                // from max is then replaced by the radius at imax.
                double hmax = Functions.max(maxcircle_radius_list_d);
                int imax = 0;
                double ermax = maxcircle_radius_list_d[0];
                for (var i = 0;i < maxcircle_radius_list_d.Count; i++)   
                {
                    // With island set, samples from bridge_pocket_index to bridge_island_index
                    // inclusive are not start candidates. Without island, every sample is a
                    // candidate.
                    if (!(((island) && (i >= bridge_pocket_index && i <= bridge_island_index))))
                    {
                        if (maxcircle_radius_list_d[i] >= ermax)
                        {
                            ermax = maxcircle_radius_list_d[i];
                            imax = i;
                        }
                    }
                }
                hmax = maxcircle_radius_list_d[imax];
                // azk is a new list built from the chosen circle origin, so later changes to it do
                // not reach the geometry data.
                azk = new List<double>(maxcircle_origo_list_d[imax]);

                runTime1.Stop();
                Console.WriteLine("Calculating the start point: {0}ms", runTime1.ElapsedMilliseconds);

                err = Errors.Errorcodes.PathCalcpoints;
                ProgressEvent.ProgressEventFire(err);

                //PontokSzámítása

                System.Diagnostics.Stopwatch runTime3 = System.Diagnostics.Stopwatch.StartNew();

                // These lists form one row per index: code, end point, arc offset (dx, dy),
                // radius, feed and a marker. Every branch below must add to all of them together,
                // because the conversion loop reads them by a shared index. The marker is -1 for
                // spiral points, other negative values for generated arcs and moves, and otherwise
                // the index of the contour element the point came from.
                List<int> code_list = new List<int>();
                List<double> x_list1 = new List<double>();
				List<double> y_list1 = new List<double>();
				List<double> dx_list = new List<double>();
                List<double> dy_list = new List<double>();
				List<double> r_list1 = new List<double>();
				List<double> f_list = new List<double>();
                List<int> helical_quadrant_list = new List<int>();
				// i_list records the sample indices of circles already cut, starting with the
				// start circle, and the trimming check walks it from newest to oldest. ci_list,
				// cx_list and helical_origos_list hold angle ranges and centres appended together
				// with i_list entries.
				List<int> i_list = new List<int>();
				List<double> ci_list = new List<double>();
                List<double> cx_list = new List<double>();
                List<List<double>> helical_origos_list = new List<List<double>>();

				// The spiral starts at the helical radius plus the tool radius and must end at
				// rmax, the start circle radius less the allowance. For example, helical 2, tool
				// radius 5, circle 30 and allowance 0.5 give radius 7 and rmax 29.5.
				double radius = helical_r + r_tool;
				double rmax = hmax - offset; 
				// n_cir samples make one turn, so tanszoB is the angle step between spiral
				// samples, π/4.
				int n_cir = 8;     
                double tanszoB = 2 * Math.PI / n_cir;
				List<double> az = new List<double>(azk);
                // start_teta is the direction from the circle centre to the sample point of the
                // start circle. The spiral is rotated below so that it ends in this direction.
                double start_teta = Functions.vectorangle(Functions.vectorminus(sample_point_list_d[imax], az));

                // Returns this code, without a progress event, when the helical radius plus the
                // tool radius does not fit inside rmax.
                if (radius >= rmax) { return Errors.Errorcodes.PathLargeHelicalradius; }
                double r1 = radius;
                // The pitch of the first turn comes from modified_stepover at the start radius. It
                // is clipped so the first turn cannot pass rmax: radius 7, rmax 8 and S0 3 give S0
                // 1.
                double S0 = Functions.modified_stepover(r_tool, r1, costheta);
                if (radius + S0 > rmax) { S0 = rmax - radius; }
                List<double> teta_list = new List<double>();
				List<double> r_list2 = new List<double>();
				double spiraX = 0.0;
				double spiraR = 0.0;
				double rn = 0.0;
                
				// The first turn is a linear ramp. Sample i lies at angle i·π/4 and radius radius
				// + i·S0/8 for i = 0..8, so sample 8 is one full turn and one S0 further out.
				// Stored radii have r_tool subtracted.
				for (var i = 0;i <= n_cir; i++)
                {
					spiraX = i * (2 * Math.PI) / n_cir;
                    spiraR = radius + i * S0 / n_cir;

                    teta_list.Add(spiraX);
                    r_list2.Add(spiraR - r_tool);   
                }
				// Start circles whose reduced radius exceeds 1000 are rejected before the spiral
				// is grown.
				if (rmax > 1000) { return Errors.Errorcodes.PathLargeCircle; }
                // Each further sample takes the radius eight entries back, which is the same angle
                // one turn earlier, adds r_tool back and grows it by modified_stepover at that
                // radius. With nine entries, the first pass reads entry 1 (radius 7 + S0/8) and
                // writes at angle 2π + π/4. The last radius is clamped to rmax, which ends the
                // loop.
                while (spiraR < rmax)
                {
                    spiraX += tanszoB;
                    rn =r_list2[r_list2.Count - n_cir] + r_tool;
                    spiraR = rn + Functions.modified_stepover(r_tool, rn, costheta);
					if (spiraR > rmax)  {
						spiraR = rmax;
					}
                    teta_list.Add(spiraX);
                    r_list2.Add(spiraR - r_tool);   
                }
				// explem shifts every angle so that the last sample, at angle spiraX, lands on
				// start_teta, since spiraX - explem = start_teta.
				double explem = spiraX - start_teta; 
                List<List<double>> helical_points_list = new List<List<double>>();
                for (var i = 0;i < teta_list.Count; i++)
                {
                    // Spiral points are placed around az. Their rows carry code 3, zero offsets,
                    // the stored radius and marker -1, and the conversion writes them as arcs
                    // given by radius.
                    double x__ = az[0] + r_list2[i] * Math.Cos(teta_list[i] - explem);
                    double y__ = az[1] + r_list2[i] * Math.Sin(teta_list[i] - explem);
                    List<double> temp = new List<double>() { x__, y__ };
                    helical_points_list.Add(temp);
                    code_list.Add(3);
                    x_list1.Add(x__);
					y_list1.Add(y__);
					dx_list.Add(0);
					dy_list.Add(0);
					r_list1.Add(r_list2[i]);
					f_list.Add(f_cutting);
					helical_quadrant_list.Add(-1);
				}
                // A closing row repeats the last spiral point as its end point and stores az minus
                // that point as its offset. The resulting marker -2 arc therefore returns to its
                // own start around az with radius rmax. The start circle is then recorded as the
                // first cut circle, with range 0 to 2π.
                code_list.Add(30);
				x_list1.Add(x_list1[x_list1.Count - 1]);
				y_list1.Add(y_list1[y_list1.Count - 1]);

                dx_list.Add(az[0] - x_list1[x_list1.Count - 1]);
				dy_list.Add(az[1] - y_list1[y_list1.Count - 1]); //korrekció a térkép (0,0) pontjára

                r_list1.Add(rmax);
                f_list.Add(f_cutting);
                helical_quadrant_list.Add(-2);
                i_list.Add(imax);
                ci_list.Add(0);
                cx_list.Add(2 * Math.PI);
                helical_origos_list.Add(az);
                // The contour walk starts from the start sample. pt_code_prew tracks the current
                // element so that element changes can be collected in index_list.
                int index = imax;
                int pt_code_prew = point_source_list_d[index];
                List<int> index_list = new List<int>();

                // ind keeps the sample where a narrow stretch began. It is set only when
                // action_required turns true, and its initial value of 1 is read only after that
                // has happened.
                int ind = 1;
                int index_stored = 0;
                List<double> ci_point = new List<double>();
                List<double> qq1 = new List<double>();
                List<double> q1 = new List<double>();
                List<double> q2 = new List<double>();
                List<double> qqq1 = new List<double>();
                List<double> qqq2 = new List<double>();
                List<double> qqq3 = new List<double>();
                List <double> start_4_arc = new List<double>();
                bool action_required = false;
                // rr is the distance from the wall to the tool centre: the tool radius plus the
                // allowance. A sample's circle must be at least rr for the tool to fit there.
                double rr = r_tool + offset;
                // The loop makes Count - 1 passes and steps index through index_plus at the start
                // of each one. The start sample itself is therefore covered by the spiral rather
                // than by this loop.
                for (var ii = 1; ii < sample_point_list_d.Count; ii++)
                {
                    index = Functions.index_plus(index, sample_point_list_d.Count - 1);
                    double rmax_local = maxcircle_radius_list_d[index];
                    bool ok = true;
                    // q1 is the tool centre for this sample: the sample point moved rr along its
                    // normal. Most branches recompute the same value before adding it.
                    q1 = Functions.vectorplus(sample_point_list_d[index], Functions.vectormultiplication(rr, normal_vector_list[index]));
                    if (point_source_list_d[index] != pt_code_prew)
                    {
                        pt_code_prew = point_source_list_d[index];
                        index_list.Add(pt_code_prew);
                    }

                    // Samples where the tool does not fit are dropped with no row, and
                    // action_required is left untouched.
                    if (maxcircle_radius_list_d[index] < rr)
                    {
                        {
                            continue;// eldobjuk a helikális pontokon kívülieket és az elejét amígy nem kezdődik megy
                        }
                    }
                    // While a narrow stretch is open, samples whose circle is still below rr +
                    // r_limit are dropped too, so only the first sample of the stretch gets a row.
                    if (action_required && maxcircle_radius_list_d[index] < rr + r_limit) //borítás
                    {
                        continue;
                    }
                    // When the circle widens again, cutting resumes only once its centre is within
                    // 5·delta·radius/rr of the centre at ind. Diameter 10 (delta 0.1), radius 8
                    // and rr 5.5 give about 0.727. Until then the sample is dropped and the
                    // stretch stays open.
                    if (action_required && maxcircle_radius_list_d[index] >= rr + r_limit)
                    {
                        if (Functions.point_point_distance(maxcircle_origo_list_d[index], maxcircle_origo_list_d[ind]) > 5 * delta * maxcircle_radius_list_d[index] / rr)
                        {
                            continue;
                        }
                        action_required = false;

                        // The resume row ends at this sample's tool centre. Its offset runs from
                        // the tool centre at ind to that sample's circle centre, and marker -2
                        // makes the conversion write it as an arc.
                        q1 = Functions.vectorplus(sample_point_list_d[index], Functions.vectormultiplication(rr, normal_vector_list[index]));
                        q2 = Functions.vectorplus(sample_point_list_d[ind], Functions.vectormultiplication(rr, normal_vector_list[ind]));
                        start_4_arc = Functions.vectorminus(maxcircle_origo_list_d[ind], q2);

                        code_list.Add(30);
						x_list1.Add(q1[0]);
						y_list1.Add(q1[1]);
						dx_list.Add(start_4_arc[0]);
						dy_list.Add(start_4_arc[1]);
						r_list1.Add(0);
						f_list.Add(f_cutting);
						helical_quadrant_list.Add(-2);
					}
                    else if (maxcircle_radius_list_d[index] < rr + r_limit)
                     {
						// A circle between rr and rr + r_limit opens a narrow stretch. The sample
						// becomes a plain contour row, and ind remembers it.
						action_required = true;
						ind = index;
                        q1 = Functions.vectorplus(sample_point_list_d[index], Functions.vectormultiplication(rr, normal_vector_list[index]));

                        code_list.Add(element_type_list_d[point_source_list_d[index]]);
						x_list1.Add(q1[0]);
						y_list1.Add(q1[1]);
						dx_list.Add(0);
						dy_list.Add(0);
						r_list1.Add(0);
						f_list.Add(f_cutting);
						helical_quadrant_list.Add(point_source_list_d[index]);
                    }
                    else if (island && (index == bridge_pocket_index))
                    { ci_point = maxcircle_origo_list_d[index];
						// At the pocket side of the bridge, a contour row is followed by an arc
						// row. The arc ends at the tool centre of the next sample, with the offset
						// from this tool centre to the circle centre and marker -6.
						// bridge_pocket_index + 1 must be a valid sample index.
						double _rf = maxcircle_radius_list_d[index];
						q1 = Functions.vectorplus(sample_point_list_d[index], Functions.vectormultiplication(rr, normal_vector_list[index]));
                        {
                            code_list.Add(element_type_list_d[point_source_list_d[index]]);
							x_list1.Add(q1[0]);
							y_list1.Add(q1[1]);
							dx_list.Add(0);
							dy_list.Add(0);
							r_list1.Add(0);
							f_list.Add(f_cutting);
							helical_quadrant_list.Add(point_source_list_d[index]);
                        }
                        q2 = Functions.vectorplus(sample_point_list_d[bridge_pocket_index + 1], Functions.vectormultiplication(rr, normal_vector_list[bridge_pocket_index + 1]));
                        start_4_arc = Functions.vectorminus(ci_point, q1);
                        code_list.Add(30);
						x_list1.Add(q2[0]);
						y_list1.Add(q2[1]);
						dx_list.Add(start_4_arc[0]);
						dy_list.Add(start_4_arc[1]);
						r_list1.Add(0);
						f_list.Add(f_cutting);
						helical_quadrant_list.Add(-6);
                    }
                    else if (island && (index == bridge_island_index))
                    {
                        // The island side of the bridge is handled the same way, using
                        // bridge_island_index and marker -7.
                        ci_point = maxcircle_origo_list_d[index];
						double _rf = maxcircle_radius_list_d[index];
                        q1 = Functions.vectorplus(sample_point_list_d[index], Functions.vectormultiplication(rr, normal_vector_list[index]));
                        {
                            code_list.Add(element_type_list_d[point_source_list_d[index]]);
							x_list1.Add(q1[0]);
							y_list1.Add(q1[1]);
							dx_list.Add(0);
							dy_list.Add(0);
							r_list1.Add(0);
							f_list.Add(f_cutting);
							helical_quadrant_list.Add(point_source_list_d[index]);
                        }
                        q2 = Functions.vectorplus(sample_point_list_d[bridge_island_index + 1], Functions.vectormultiplication(rr, normal_vector_list[bridge_island_index + 1]));
                        start_4_arc = Functions.vectorminus(ci_point, q1);
                        code_list.Add(30);
						x_list1.Add(q2[0]);
						y_list1.Add(q2[1]);
						dx_list.Add(start_4_arc[0]);
						dy_list.Add(start_4_arc[1]);
						r_list1.Add(0);
						f_list.Add(f_cutting);
						helical_quadrant_list.Add(-7);
                    }
                    else
                    {
                        //körök lemetszése
                        for (int frggb = i_list.Count - 1; frggb >= 0; frggb--)
                        {
                            // Trimming check: each recorded circle is tested, newest first, with
                            // trochoidal_teta on the centre distance, the tool radius, the stored
                            // radius and this sample's radius. The first result below max_teta
                            // rejects this circle, and the sample becomes a plain contour row.
                            index_stored = i_list[frggb];
                            var maxdist = Functions.point_point_distance(maxcircle_origo_list_d[index], maxcircle_origo_list_d[index_stored]);
                            var r1frg = maxcircle_radius_list_d[index_stored];
                            if (Functions.trochoidal_teta(maxdist, r_tool, r1frg, rmax_local) < max_teta)
                            {
                                ok = false;
                                break;
                            }
                        }
                        if (ok)
                        {
                            // An accepted circle is centred at this sample's circle origin, with
                            // radius rf.
                            ci_point = maxcircle_origo_list_d[index];
							double rf = maxcircle_radius_list_d[index];
							// Circles with less than rounding_r + nu of room beyond rr get no
							// rounded entry. If the room beyond r_limit is under one hundredth of
							// the diameter, only a contour row is added. Otherwise a contour row
							// and a closed arc around ci_point are added, and the circle is
							// recorded as cut. With rr 5.5, rounding 1, r_limit 0.2 and diameter
							// 10, rf 6.0 gives the closed arc and rf 5.75 gives only the contour
							// row.
							if (rf - rr < rounding_r + nu)//kiugrató sarkok kiemelés
                            {
                                if (rf - rr - r_limit < tool_diameter / 100)
                                {
                                    q1 = Functions.vectorplus(sample_point_list_d[index], Functions.vectormultiplication(rr, normal_vector_list[index]));
                                    {
                                        code_list.Add(element_type_list_d[point_source_list_d[index]]);
										x_list1.Add(q1[0]);
										y_list1.Add(q1[1]);
										dx_list.Add(0);
										dy_list.Add(0);
										r_list1.Add(0);
										f_list.Add(f_cutting);
										helical_quadrant_list.Add(point_source_list_d[index]);
                                    }
                                }
                                else
                                {
                                    q1 = Functions.vectorplus(sample_point_list_d[index], Functions.vectormultiplication(rr, normal_vector_list[index]));
                                    {
                                        code_list.Add(element_type_list_d[point_source_list_d[index]]);
										x_list1.Add(q1[0]);
										y_list1.Add(q1[1]);
										dx_list.Add(0);
										dy_list.Add(0);
										r_list1.Add(0);
										f_list.Add(f_cutting);
										helical_quadrant_list.Add(point_source_list_d[index]);
                                    }
                                    // The arc row starts and ends at q1 with its offset pointing
                                    // to ci_point, so it runs once round the circle, with range 0
                                    // to 2π.
                                    q1 = Functions.vectorplus(sample_point_list_d[index], Functions.vectormultiplication(rr, normal_vector_list[index]));
                                    {
                                        start_4_arc = Functions.vectorminus(ci_point, q1);
                                    }
                                    code_list.Add(30);
									x_list1.Add(q1[0]);
									y_list1.Add(q1[1]);
									dx_list.Add(start_4_arc[0]);
									dy_list.Add(start_4_arc[1]);
									r_list1.Add(0);
									f_list.Add(f_cutting);
									helical_quadrant_list.Add(-2);
									i_list.Add(index);
                                    ci_list.Add(0);
                                    cx_list.Add(2 * Math.PI);
                                    helical_origos_list.Add(ci_point);
                                }
                            }
                            else
                            {

                                // Finds the contour element the circle touches. The search starts
                                // from the sample's element, steps back first past a type 2
                                // element with zero radius, then tests elements one by one, up to
                                // the element count. It stops at the first element no further than
                                // rf + nu/2 from the centre.
                                index_stored = point_source_list_d[index];


                                if (element_type_list_d[index_stored] == 2 && element_radius_list_d[index_stored] == 0)
                                {
                                    index_stored = Functions.index_minus(index_stored, element_type_list_d.Count - 1);
                                }

                                // index_minus runs before each test, so the first element tested
                                // is the one index_minus gives from the starting element, not the
                                // starting element itself.
                                for (int k = 0; k < element_type_list_d.Count; k++)
                                {
                                    index_stored = Functions.index_minus(index_stored, element_type_list_d.Count - 1);

                                    //pontRElem()
                                    double dis;
                                    // A line whose distance equals the distance to one of its end
                                    // points is passed over. The comparison is exact.
                                    if (element_type_list_d[index_stored] == 1)
                                    {
                                        dis = Functions.point_line_distance(ci_point, element_startpoint_list_d[index_stored], element_endpoint_list_d[index_stored]);
                                        double dis1 = Functions.point_point_distance(ci_point, element_startpoint_list_d[index_stored]);
                                        double dis2 = Functions.point_point_distance(ci_point, element_endpoint_list_d[index_stored]);
                                        if (dis == dis1 || dis == dis2)
                                        { continue; }

                                    }
                                    else
                                    {
                                        // Other element types go through point_arc_distance, which
                                        // also receives the type, centre and radius of the
                                        // element.
                                        dis = Functions.point_arc_distance(ci_point, element_type_list_d[index_stored], element_startpoint_list_d[index_stored], element_endpoint_list_d[index_stored], element_origopoint_list_d[index_stored], element_radius_list_d[index_stored]);
                                    }

                                    if (dis <= rf + nu/2) { break; }
                                    else { continue; }
                                }


                                // For a line element, the entry is a rounded detour. qqq3 is the
                                // tool centre at the sample. qqq2 is the point rf - rr from
                                // ci_point along the line's start tangent turned by -π/2, and qqq1
                                // is the same at rf - rr - rounding_r. q1 lies rounding_r further
                                // out than qqq3 along the normal. q2 and qq1 are qqq1 and q1 moved
                                // rounding_r along the q1 - qqq1 direction turned by -π/2.
                                if (element_type_list_d[index_stored] == 1)
                                {
                                    q1 = Functions.vectorplus(sample_point_list_d[index], Functions.vectormultiplication(rr, normal_vector_list[index]));
                                    {
                                        code_list.Add(element_type_list_d[point_source_list_d[index]]);
										x_list1.Add(q1[0]);
										y_list1.Add(q1[1]);
										dx_list.Add(0);
										dy_list.Add(0);
										r_list1.Add(0);
										f_list.Add(f_cutting);
										helical_quadrant_list.Add(point_source_list_d[index]);
                                    }
                                    qqq3 = Functions.vectorplus(sample_point_list_d[index], Functions.vectormultiplication(rr, normal_vector_list[index]));
                                    qqq2 = Functions.vectorplus(ci_point, Functions.vectormultiplication(rf - rr, Functions.pointrotation(element_starttangent_list_d[index_stored], -Math.PI / 2)));
                                    qqq1 = Functions.vectorplus(ci_point, Functions.vectormultiplication(rf - rr - rounding_r, Functions.pointrotation(element_starttangent_list_d[index_stored], -Math.PI / 2)));
                                    q1 = Functions.vectorplus(sample_point_list_d[index], Functions.vectormultiplication(rr + rounding_r, normal_vector_list[index]));
                                    q2 = Functions.vectorplus(qqq1, Functions.pointrotation(Functions.vectormultiplication(rounding_r, Functions.vectornormalize(Functions.vectorminus(q1, qqq1))), -Math.PI / 2));
                                    qq1 = Functions.vectorplus(q1, Functions.pointrotation(Functions.vectormultiplication(rounding_r, Functions.vectornormalize(Functions.vectorminus(q1, qqq1))), -Math.PI / 2));

                                    // If any of the four checked pairs lies closer than
                                    // rounding_r/2, the detour is too short to build. A closed arc
                                    // at the tool centre is used instead, as in the plain circle
                                    // case.
                                    if (Functions.point_point_distance(qqq1, qqq2) < rounding_r / 2 || Functions.point_point_distance(qqq1, q2) < rounding_r / 2 || Functions.point_point_distance(q1, qqq3) < rounding_r / 2 ||
                                        Functions.point_point_distance(q1, qq1) < rounding_r / 2)
                                    {
                                        q1 = Functions.vectorplus(sample_point_list_d[index], Functions.vectormultiplication(rr, normal_vector_list[index]));
                                        start_4_arc = Functions.vectorminus(ci_point, q1);
                                        code_list.Add(30);
										x_list1.Add(q1[0]);
										y_list1.Add(q1[1]);
										dx_list.Add(start_4_arc[0]);
										dy_list.Add(start_4_arc[1]);
										r_list1.Add(0);
										f_list.Add(f_cutting);
										helical_quadrant_list.Add(-2);
										i_list.Add(index);
                                        ci_list.Add(0);
                                        cx_list.Add(2 * Math.PI);
                                        helical_origos_list.Add(ci_point);

                                    }
                                    else
                                    {
                                        // Otherwise four rows follow: an arc to qqq2 with its
                                        // offset from qqq3 to ci_point (-2), an arc to q2 with its
                                        // offset from qqq2 to qqq1 (-3), a move to qq1 at rapid
                                        // feed (-4), and an arc to qqq3 with its offset from qq1
                                        // to q1 (-5). Each offset is relative to the previous end
                                        // point, so the order of these rows must not change.
                                        start_4_arc = Functions.vectorminus(ci_point, qqq3);
                                        code_list.Add(30);
										x_list1.Add(qqq2[0]);
										y_list1.Add(qqq2[1]);
										dx_list.Add(start_4_arc[0]);
										dy_list.Add(start_4_arc[1]);
										r_list1.Add(0);
										f_list.Add(f_cutting);
										helical_quadrant_list.Add(-2);
                                        start_4_arc = Functions.vectorminus(qqq1, qqq2);
                                        code_list.Add(30);
										x_list1.Add(q2[0]);
										y_list1.Add(q2[1]);
										dx_list.Add(start_4_arc[0]);
										dy_list.Add(start_4_arc[1]);
										r_list1.Add(0);
										f_list.Add(f_cutting);
										helical_quadrant_list.Add(-3);
                                        start_4_arc = Functions.vectorminus(q1, qq1);
                                        code_list.Add(1);
										x_list1.Add(qq1[0]);
										y_list1.Add(qq1[1]);
										dx_list.Add(0);
										dy_list.Add(0);
										r_list1.Add(0);
										f_list.Add(f_rapid);
										helical_quadrant_list.Add(-4);
                                        code_list.Add(30);
										x_list1.Add(qqq3[0]);
										y_list1.Add(qqq3[1]);
										dx_list.Add(start_4_arc[0]);
										dy_list.Add(start_4_arc[1]);
										r_list1.Add(0);
										f_list.Add(f_cutting);
										helical_quadrant_list.Add(-5);
                                    }
                                    // The sample is added to i_list for the trimming check after
                                    // either outcome.
                                    i_list.Add(index);
                                }
                                else
                                {
                                    q1 = Functions.vectorplus(sample_point_list_d[index], Functions.vectormultiplication(rr, normal_vector_list[index]));
                                    {
                                        code_list.Add(element_type_list_d[point_source_list_d[index]]);
										x_list1.Add(q1[0]);
										y_list1.Add(q1[1]);
										dx_list.Add(0);
										dy_list.Add(0);
										r_list1.Add(0);
										f_list.Add(f_cutting);
										helical_quadrant_list.Add(point_source_list_d[index]);
                                    }
                                    qqq3 = Functions.vectorplus(sample_point_list_d[index], Functions.vectormultiplication(rr, normal_vector_list[index]));
                                    // For an arc element, the direction from ci_point is toward
                                    // the element centre when its type is 2 and away from it
                                    // otherwise. qqq2 and qqq1 lie rf - rr and rf - rr -
                                    // rounding_r along that direction. The rest of the detour is
                                    // built and checked as for a line.
                                    if (element_type_list_d[index_stored] == 2)
                                    {
                                        qqq2 = Functions.vectorplus(ci_point, Functions.vectormultiplication(rf - rr, Functions.vectornormalize(Functions.vectorminus(element_origopoint_list_d[index_stored], ci_point))));
                                    }
                                    else
                                    {
                                        qqq2 = Functions.vectorplus(ci_point, Functions.vectormultiplication(rf - rr, Functions.vectornormalize(Functions.vectorminus(ci_point, element_origopoint_list_d[index_stored]))));
                                    }
                                    if (element_type_list_d[index_stored] == 2)
                                    {
                                        qqq1 = Functions.vectorplus(ci_point, Functions.vectormultiplication(rf - rr - rounding_r, Functions.vectornormalize(Functions.vectorminus(element_origopoint_list_d[index_stored], ci_point))));
                                    }
                                    else
                                    {
                                        qqq1 = Functions.vectorplus(ci_point, Functions.vectormultiplication(rf - rr - rounding_r, Functions.vectornormalize(Functions.vectorminus(ci_point, element_origopoint_list_d[index_stored]))));
                                    }
                                    q1 = Functions.vectorplus(sample_point_list_d[index], Functions.vectormultiplication(rr + rounding_r, normal_vector_list[index]));
                                    q2 = Functions.vectorplus(qqq1, Functions.pointrotation(Functions.vectormultiplication(rounding_r, Functions.vectornormalize(Functions.vectorminus(q1, qqq1))), -Math.PI / 2));
                                    qq1 = Functions.vectorplus(q1, Functions.pointrotation(Functions.vectormultiplication(rounding_r,Functions.vectornormalize( Functions.vectorminus(q1, qqq1))), -Math.PI / 2));

                                    if ((Functions.point_point_distance(qqq1, qqq2) < rounding_r / 2) || (Functions.point_point_distance(qqq1, q2) < rounding_r / 2) || (Functions.point_point_distance(q1, qqq3) < rounding_r / 2) ||
                                        (Functions.point_point_distance(q1, qq1) < rounding_r / 2))
                                    {
                                        q1 = Functions.vectorplus(sample_point_list_d[index], Functions.vectormultiplication(rr, normal_vector_list[index]));
                                        start_4_arc = Functions.vectorminus(ci_point, q1);
                                        code_list.Add(30);
										x_list1.Add(q1[0]);
										y_list1.Add(q1[1]);
										dx_list.Add(start_4_arc[0]);
										dy_list.Add(start_4_arc[1]);
										r_list1.Add(0);
										f_list.Add(f_cutting);
										helical_quadrant_list.Add(-2);
										i_list.Add(index);
                                        ci_list.Add(0);
                                        cx_list.Add(2 * Math.PI);
                                        helical_origos_list.Add(ci_point);
                                    }
                                    else
                                    {
                                        start_4_arc = Functions.vectorminus(ci_point, qqq3);
                                        code_list.Add(30);
										x_list1.Add(qqq2[0]);
										y_list1.Add(qqq2[1]);
										dx_list.Add(start_4_arc[0]);
										dy_list.Add(start_4_arc[1]);
										r_list1.Add(0);
										f_list.Add(f_cutting);
										helical_quadrant_list.Add(-2);
                                        start_4_arc = Functions.vectorminus(qqq1, qqq2);
                                        code_list.Add(30);
										x_list1.Add(q2[0]);
										y_list1.Add(q2[1]);
										dx_list.Add(start_4_arc[0]);
										dy_list.Add(start_4_arc[1]);
										r_list1.Add(0);
										f_list.Add(f_cutting);
										helical_quadrant_list.Add(-3);
                                        start_4_arc = Functions.vectorminus(q1, qq1);
                                        code_list.Add(1);
										x_list1.Add(qq1[0]);
										y_list1.Add(qq1[1]);
										dx_list.Add(0);
										dy_list.Add(0);
										r_list1.Add(0);
										f_list.Add(f_rapid);
										helical_quadrant_list.Add(-4);
                                        code_list.Add(30);
										x_list1.Add(qqq3[0]);
										y_list1.Add(qqq3[1]);
										dx_list.Add(start_4_arc[0]);
										dy_list.Add(start_4_arc[1]);
										r_list1.Add(0);
										f_list.Add(f_cutting);
										helical_quadrant_list.Add(-5);
                                    }
                                    i_list.Add(index);
                                    // The detour's angle range is stored as the angles of qqq3 and
                                    // qqq2 around ci_point. Negative angles are raised by 2π, and
                                    // the end angle is raised by a further 2π if it is below the
                                    // start. For example, 5.8 and 0.3 give the range 5.8 to 6.583.
                                    double dist_old = Functions.vectorangle(Functions.vectorminus(qqq3, ci_point));
                                    if (dist_old < 0)
                                    {
                                        dist_old += 2 * Math.PI;
                                    }
									double dist_new = Functions.vectorangle(Functions.vectorminus(qqq2, ci_point));
                                    if (dist_new < 0)
                                    {
                                        dist_new += 2 * Math.PI;
                                    }
                                    if (dist_new < dist_old) { dist_new += 2 * Math.PI; }
                                    ci_list.Add(dist_old);
                                    cx_list.Add(dist_new);
                                    helical_origos_list.Add(ci_point);
                                }


                            }
                        }
                        else
                        {
                            // A rejected circle leaves only a contour row for the sample's
                            // element.
                            q1 = Functions.vectorplus(sample_point_list_d[index], Functions.vectormultiplication(rr, normal_vector_list[index]));
                            {
                                code_list.Add(element_type_list_d[point_source_list_d[index]]);
								x_list1.Add(q1[0]);
								y_list1.Add(q1[1]);
								dx_list.Add(0);
								dy_list.Add(0);
								r_list1.Add(0);
								f_list.Add(f_cutting);
								helical_quadrant_list.Add(point_source_list_d[index]);
                            }
                        }

						
                    }
                }

                // After the walk, index is moved forward past samples where the tool does not fit,
                // to the first sample whose circle is at least rr, and the exit move is built
                // there. ii2 counts the steps taken.
                int ii2 = 1;
                while (maxcircle_radius_list_d[index] < rr)
                {
                    index = Functions.index_plus(index, sample_point_list_d.Count - 1);
                    ii2++;
                }

                // The exit is a quarter arc. qqq2 is the tool centre, qqq1 is rounding_r further
                // along the normal, and qqq3 is qqq2 turned by π/2 about qqq1. The offset qqq1 -
                // qqq2 puts the arc centre at qqq1 when the path ends at qqq2. When the circle is
                // no larger than rr + rounding_r, the arc radius shrinks to that circle's radius
                // minus rr.
                if (maxcircle_radius_list_d[index] > rr + rounding_r)
                {
                    qqq1 = Functions.vectorplus(sample_point_list_d[index], Functions.vectormultiplication(rr + rounding_r, normal_vector_list[index]));
                    qqq2 = Functions.vectorplus(sample_point_list_d[index], Functions.vectormultiplication(rr, normal_vector_list[index]));
                    qqq3 = Functions.vectorplus(qqq1, Functions.pointrotation(Functions.vectorminus(qqq2, qqq1), Math.PI / 2));
                    qq1 = Functions.vectorminus(qqq1, qqq2);
                }
                else
                {
                    qqq1 = Functions.vectorplus(sample_point_list_d[index], Functions.vectormultiplication(maxcircle_radius_list_d[index], normal_vector_list[index]));
                    qqq2 = Functions.vectorplus(sample_point_list_d[index], Functions.vectormultiplication(rr, normal_vector_list[index]));
                    qqq3 = Functions.vectorplus(qqq1, Functions.pointrotation(Functions.vectorminus(qqq2, qqq1), Math.PI / 2));
                    qq1 = Functions.vectorminus(qqq1, qqq2);
                }
                code_list.Add(30);
				x_list1.Add(qqq3[0]);
				y_list1.Add(qqq3[1]);
				dx_list.Add(qq1[0]);
				dy_list.Add(qq1[1]);
				r_list1.Add(0);
				f_list.Add(f_cutting);
				helical_quadrant_list.Add(-2);

                runTime3.Stop();
                Console.WriteLine("Calculating the tool path points: {0}ms", runTime3.ElapsedMilliseconds);

                err = Errors.Errorcodes.PathCodewriting;
                ProgressEvent.ProgressEventFire(err);


                //ArgCodeWriting

                System.Diagnostics.Stopwatch runTime4 = System.Diagnostics.Stopwatch.StartNew();

                // Conversion starts with a code 0 record at the first row, using the first feed.
                // first_point_prew then tracks the end of the last emitted record, because arc
                // offsets for contour rows are computed from it.
                var NC_comm = new List<NC_output>();


                NC_comm.Add(new NC_output(0, x_list1[0], y_list1[0], 0, 0, 0, 0, f_list[0]));
                Double[] first_point_prew = new Double[2];
                first_point_prew[0] = x_list1[0];// Matlab verzió: first_point_prew = [x_list(1),y_list(1)];
                first_point_prew[1] = y_list1[0];

				double rapid_stop = f_list[0];
                for (var ind3 = 1; ind3 < code_list.Count; ind3++)
                {

                    List<double> temp1 = new List<double>() { x_list1[ind3], y_list1[ind3] };
                    List<double> temp2 = new List<double>() { first_point_prew[0], first_point_prew[1] };
                    List<double> temp3 = new List<double>() { dx_list[ind3], dy_list[ind3] };
                    List<double> RetV = new List<double>();
                    List<double> origo = new List<double>() { 0,0};

					RetV = Functions.vectorplus(temp2, temp3);
                    // Spiral rows become code 3 records carrying the stored radius and no offset.
                    if (helical_quadrant_list[ind3] == -1)
                    {
                        NC_comm.Add(new NC_output(3, x_list1[ind3], y_list1[ind3], 0, 0, 0, r_list1[ind3], f_list[ind3]));
                        first_point_prew[0] = x_list1[ind3];
                        first_point_prew[1] = y_list1[ind3];

                    }
                    else if (helical_quadrant_list[ind3] == -2)
                    {
                        // For -2 rows, an offset shorter than 0.0001 on both axes gives a code 1
                        // straight move instead of an arc.
                        if (Math.Abs(dx_list[ind3]) < 0.0001 && Math.Abs(dy_list[ind3]) < 0.0001)
                        {
                            {
                                NC_comm.Add(new NC_output(1, x_list1[ind3], y_list1[ind3], 0, 0, 0, 0, f_list[ind3]));
                            }
                        }
                        else
                        {
                            {
                                NC_comm.Add(new NC_output(3, x_list1[ind3], y_list1[ind3], 0, dx_list[ind3], dy_list[ind3], 0, f_list[ind3]));
                            }
                        }
                        first_point_prew[0] = x_list1[ind3];
                        first_point_prew[1] = y_list1[ind3];
                    }
                    else if ((helical_quadrant_list[ind3] == -3) && extraction)
                    {
                        if (Math.Abs(dx_list[ind3]) < 0.0001 && Math.Abs(dy_list[ind3]) < 0.0001)
                        {
                            {
                                NC_comm.Add(new NC_output(1, x_list1[ind3], y_list1[ind3], 0.2, 0, 0, 0, f_list[ind3]));
                            }
                        }
                        else
                        {
                            {
                                NC_comm.Add(new NC_output(3, x_list1[ind3], y_list1[ind3], 0.2, dx_list[ind3], dy_list[ind3], 0, f_list[ind3]));
                            }
                        }
                        first_point_prew[0] = x_list1[ind3];
                        first_point_prew[1] = y_list1[ind3];
                    }
                    else if ((helical_quadrant_list[ind3] == -3) && !extraction)
                    {
                        if (Math.Abs(dx_list[ind3]) < 0.0001 && Math.Abs(dy_list[ind3]) < 0.0001)
                        {
                            {
                                NC_comm.Add(new NC_output(1, x_list1[ind3], y_list1[ind3], 0, 0, 0, 0, f_list[ind3]));
                            }
                        }
                        else
                        {
                            {
                                NC_comm.Add(new NC_output(3, x_list1[ind3], y_list1[ind3], 0, dx_list[ind3], dy_list[ind3], 0, f_list[ind3]));
                            }
                        }
                        first_point_prew[0] = x_list1[ind3];
                        first_point_prew[1] = y_list1[ind3];
                    }
                    else if (helical_quadrant_list[ind3] == -4)
                    {
						// -4 rows keep the feed stored for them, which is the rapid feed set when
						// the detour was built.
						rapid_stop = f_list[ind3];
						{
							NC_comm.Add(new NC_output(1, x_list1[ind3], y_list1[ind3], 0, 0, 0, 0, rapid_stop));
                        }
                        first_point_prew[0] = x_list1[ind3];
                        first_point_prew[1] = y_list1[ind3];
                    }
					else if ((helical_quadrant_list[ind3] == -5) && extraction)
                    {
                        // -5 rows test the offset length against 0.00001 with
                        // point_point_distance, instead of the per-axis 0.0001 test used
                        // elsewhere.
                        if (Functions.point_point_distance(origo,temp3)<0.00001)
                        {
							NC_comm.Add(new NC_output(1, x_list1[ind3], y_list1[ind3], -0.2, 0, 0, 0, f_list[ind3]));
                        }
                        else
                        {
							NC_comm.Add(new NC_output(3, x_list1[ind3], y_list1[ind3], -0.2, dx_list[ind3], dy_list[ind3], 0, f_list[ind3]));
                        }
                        first_point_prew[0] = x_list1[ind3];
                        first_point_prew[1] = y_list1[ind3];
                    }
					else if ((helical_quadrant_list[ind3] == -5) && !extraction)
					{
						if (Functions.point_point_distance(origo, temp3) < 0.00001)
						{
							NC_comm.Add(new NC_output(1, x_list1[ind3], y_list1[ind3], 0, 0, 0, 0, f_list[ind3]));
						}
						else
						{
							NC_comm.Add(new NC_output(3, x_list1[ind3], y_list1[ind3], 0, dx_list[ind3], dy_list[ind3], 0, f_list[ind3]));
						}
						first_point_prew[0] = x_list1[ind3];
						first_point_prew[1] = y_list1[ind3];
					}
					else if (helical_quadrant_list[ind3] == -6)
                    {
                        // Bridge rows -6 and -7 are written exactly like -2 rows.
                        if (Math.Abs(dx_list[ind3]) < 0.0001 && Math.Abs(dy_list[ind3]) < 0.0001)
                        {
                            {
								NC_comm.Add(new NC_output(1, x_list1[ind3], y_list1[ind3], 0, 0,0,0, f_list[ind3]));
							}
                        }
                        else
                        {
                            {
                                NC_comm.Add(new NC_output(3, x_list1[ind3], y_list1[ind3], 0, dx_list[ind3], dy_list[ind3], 0, f_list[ind3]));
                            }
                        }
                        first_point_prew[0] = x_list1[ind3];
                        first_point_prew[1] = y_list1[ind3];
                    }
                    else if (helical_quadrant_list[ind3] == -7)
                    {
                        if (Math.Abs(dx_list[ind3]) < 0.0001 && Math.Abs(dy_list[ind3]) < 0.0001)
                        {
                            {
								NC_comm.Add(new NC_output(1, x_list1[ind3], y_list1[ind3], 0, 0, 0, 0, f_list[ind3]));
							}
						}
						else
                        {
                            {
                                NC_comm.Add(new NC_output(3, x_list1[ind3], y_list1[ind3], 0, dx_list[ind3], dy_list[ind3], 0, f_list[ind3]));
                            }
                        }
                        first_point_prew[0] = x_list1[ind3];
                        first_point_prew[1] = y_list1[ind3];
                    }
                    else
                    {
                        // Contour rows, those with non-negative markers, are thinned. indn and
                        // indp are the neighbouring rows found through index_minus and index_plus,
                        // with the last row index as the bound. A row is skipped when the next row
                        // has the same element and the previous row has the same element or a
                        // negative marker. For example, markers -2, 4, 4, 4, 5 emit only the third
                        // 4 before the 5.
                        int indn = Functions.index_minus(ind3, code_list.Count - 1);
                        int indp = Functions.index_plus(ind3, code_list.Count - 1);
                        if (helical_quadrant_list[ind3] == helical_quadrant_list[indp] && (helical_quadrant_list[ind3] == helical_quadrant_list[indn] || helical_quadrant_list[indn] < 0))
                        {
                            continue;
                        }
                        // Entering a new element from another element gives a straight move to its
                        // first point.
                        if (helical_quadrant_list[ind3] != helical_quadrant_list[indn])
                        {
                            {
                                NC_comm.Add(new NC_output(1, x_list1[ind3], y_list1[ind3], 0, 0, 0, 0, f_list[ind3]));
                            }
                            first_point_prew[0] = x_list1[ind3];
                            first_point_prew[1] = y_list1[ind3];
                        }
                        else if (first_point_prew[0].ToString("0.000") != x_list1[ind3].ToString("0.000") || first_point_prew[1].ToString("0.000") != y_list1[ind3].ToString("0.000"))
                        {
                            if (element_type_list_d[helical_quadrant_list[ind3]] == 1)
                            {
                                {
                                    NC_comm.Add(new NC_output(1, x_list1[ind3], y_list1[ind3], 0,0,0,0, f_list[ind3]));
                                }
                                first_point_prew[0] = x_list1[ind3];
                                first_point_prew[1] = y_list1[ind3];
                            }
                            else if (element_type_list_d[helical_quadrant_list[ind3]] == 2)
                            {
                                List<double> temp4 = new List<double>();
                                temp4.Add(first_point_prew[0]); temp4.Add(first_point_prew[1]);
                                RetV = Functions.vectorminus(element_origopoint_list_d[helical_quadrant_list[ind3]], temp4);

                                if (Math.Abs(RetV[0]) <0.0001 && Math.Abs(RetV[1])<0.0001)
                                {
                                    {
                                        NC_comm.Add(new NC_output(1, x_list1[ind3], y_list1[ind3], 0,0,0,0, f_list[ind3]));
                                    }
                                }
                                else
                                {
                                    {
                                        NC_comm.Add(new NC_output(2, x_list1[ind3], y_list1[ind3], 0, RetV[0], RetV[1],0,f_list[ind3]));
                                    }
                                }
                                first_point_prew[0] = x_list1[ind3];
                                first_point_prew[1] = y_list1[ind3];
                            }

                            else
                            {
                                List<double> temp4 = new List<double>();
                                temp4.Add(first_point_prew[0]); temp4.Add(first_point_prew[1]);
                                RetV = Functions.vectorminus(element_origopoint_list_d[helical_quadrant_list[ind3]], temp4);

                                if (Math.Abs(RetV[0]) < 0.0001 && Math.Abs(RetV[1]) < 0.0001)
                                {
                                    {
                                        NC_comm.Add(new NC_output(1, x_list1[ind3], y_list1[ind3], 0,0,0,0, f_list[ind3]));
                                    }
                                }
                                else
                                {
                                    {
                                        NC_comm.Add(new NC_output(3, x_list1[ind3], y_list1[ind3], 0, RetV[0], RetV[1],0, f_list[ind3]));
                                    }
                                }
                                first_point_prew[0] = x_list1[ind3];
                                first_point_prew[1] = y_list1[ind3];
                            }
                        }
                    }
                }

                // oContour is set here, before the test file is written. If writing the file
                // fails, the caller still has the full list, but the returned code stays
                // PathCodewriting.
                oContour = NC_comm;
                runTime4.Stop();
                Console.WriteLine("NC code writing: {0}ms", runTime4.ElapsedMilliseconds);
                Console.WriteLine("\nEND", runTime4.ElapsedMilliseconds);


                if (testcode_write)
                {
                    System.Diagnostics.Stopwatch runTime5 = System.Diagnostics.Stopwatch.StartNew();
                    // The test text goes to nc_toolpath_test.txt in the current directory,
                    // replacing any earlier file, as lines numbered N1, N2 and so on built in a
                    // StringBuilder.
                    string path_nc1 = "nc_toolpath_test.txt";
                    StringBuilder sb_nc1 = new StringBuilder();
                    System.IO.StreamWriter file1 = new System.IO.StreamWriter(path_nc1, false, Encoding.Default);

                    Double[] first_point_prew1 = new Double[2];
                    first_point_prew1[0] = x_list1[0];// Matlab verzió: first_point_prew = [x_list(1),y_list(1)];
                    first_point_prew1[1] = y_list1[0];
                    int nl1 = 1;
                    // The first line is a G0 move to the first row. Axis letters come from the
                    // Axes strings, and numbers are formatted with three decimals.
                    sb_nc1.Append("N" + (nl1).ToString("0") + " G0 " + first_axis + x_list1[0].ToString("0.000") + " " + second_axis + y_list1[0].ToString("0.000") + Environment.NewLine);
                    nl1 = nl1 + 1;

                    for (var ind3 = 1; ind3 < code_list.Count; ind3++)
                    {

						if (helical_quadrant_list[ind3] == -1)
						{
							sb_nc1.Append("N" + (nl1).ToString("0") + " G3 " + first_axis + x_list1[ind3].ToString("0.000") + " " + second_axis + y_list1[ind3].ToString("0.000") + " R" +
								r_list1[ind3].ToString("0.000") + " (" + helical_quadrant_list[ind3].ToString() + ")" + Environment.NewLine);
							nl1 = nl1 + 1;
							first_point_prew1[0] = x_list1[ind3];
							first_point_prew1[1] = y_list1[ind3];
						}
						else if (helical_quadrant_list[ind3] == -2)
						{
							sb_nc1.Append("N" + (nl1).ToString("0") + " G3 " + first_axis + x_list1[ind3].ToString("0.000") + " " + second_axis + y_list1[ind3].ToString("0.000") + " I" + dx_list[ind3].ToString("0.000") +
								" J" + dy_list[ind3].ToString("0.000") + " (" + helical_quadrant_list[ind3].ToString() + ")" + Environment.NewLine);
							nl1 = nl1 + 1;
							first_point_prew1[0] = x_list1[ind3];
							first_point_prew1[1] = y_list1[ind3];
						}
						else if (helical_quadrant_list[ind3] == -3)
						{
							sb_nc1.Append("N" + (nl1).ToString("0") + " G3 " + first_axis + x_list1[ind3].ToString("0.000") + " " + second_axis + y_list1[ind3].ToString("0.000") + " I"
								+ dx_list[ind3].ToString("0.000") + " J" + dy_list[ind3].ToString("0.000") + " " + third_axis + "I0.2 (" + helical_quadrant_list[ind3].ToString() + ")" + Environment.NewLine);
							nl1 = nl1 + 1;
							first_point_prew1[0] = x_list1[ind3];
							first_point_prew1[1] = y_list1[ind3];
						}
						else if (helical_quadrant_list[ind3] == -4)
                        {
                            sb_nc1.Append("N" + (nl1).ToString("0") + " G1 " + first_axis  + x_list1[ind3].ToString("0.000") + " " + second_axis + y_list1[ind3].ToString("0.000") + " F" + f_list[ind3].ToString("0.####") +
                                " (" + helical_quadrant_list[ind3].ToString() + ")" + Environment.NewLine);
                            nl1 = nl1 + 1;
                            first_point_prew1[0] = x_list1[ind3];
                            first_point_prew1[1] = y_list1[ind3];
                        }
                        else if (helical_quadrant_list[ind3] == -5)
                        {
							sb_nc1.Append("N" + (nl1).ToString("0") + " G3 " + first_axis + x_list1[ind3].ToString("0.000") + " " + second_axis + y_list1[ind3].ToString("0.000") + " I" + dx_list[ind3].ToString("0.000") + " J" + dy_list[ind3].ToString("0.000") +
								" " + third_axis + "I-0.2" + " F" + f_list[ind3].ToString("0.####") + " (" + helical_quadrant_list[ind3].ToString() + ")" + Environment.NewLine);
							nl1 = nl1 + 1;
							first_point_prew1[0] = x_list1[ind3];
							first_point_prew1[1] = y_list1[ind3];
						}
						else if (helical_quadrant_list[ind3] == -6)
                        {
                            sb_nc1.Append("N" + (nl1).ToString("0") + " G3 " + first_axis + x_list1[ind3].ToString("0.000") + " " + second_axis + y_list1[ind3].ToString("0.000") + " I" + dx_list[ind3].ToString("0.000") + " J" + dy_list[ind3].ToString("0.000")
                                + " F" + f_list[ind3].ToString("0.####") + " (" + helical_quadrant_list[ind3].ToString() + ")" + Environment.NewLine);
                            nl1 = nl1 + 1;
                            first_point_prew1[0] = x_list1[ind3];
                            first_point_prew1[1] = y_list1[ind3];
                        }
                        else if (helical_quadrant_list[ind3] == -7)
                        {
                            sb_nc1.Append("N" + (nl1).ToString("0") + " G3 " + first_axis + x_list1[ind3].ToString("0.000") + " " + second_axis + y_list1[ind3].ToString("0.000") + " I" + dx_list[ind3].ToString("0.000") + " J" + dy_list[ind3].ToString("0.000")
                                + " F" + f_list[ind3].ToString("0.####") + " (" + helical_quadrant_list[ind3].ToString() + ")" + Environment.NewLine);
                            nl1 = nl1 + 1;
                            first_point_prew1[0] = x_list1[ind3];
                            first_point_prew1[1] = y_list1[ind3];
                        }
                        else
                        {
                            // Contour rows are thinned by the same neighbour rule as in the
                            // conversion loop. A line for an element change shows the previous and
                            // new markers as prev->new.
                            int indn = Functions.index_minus(ind3, code_list.Count - 1);
                            int indp = Functions.index_plus(ind3, code_list.Count - 1);
                            if (helical_quadrant_list[ind3] == helical_quadrant_list[indp] && (helical_quadrant_list[ind3] == helical_quadrant_list[indn] || helical_quadrant_list[indn] < 0))
                            {
                                continue;
                            }
                            if (helical_quadrant_list[ind3] != helical_quadrant_list[indn])
                            {
								sb_nc1.Append("N" + (nl1).ToString("0") + " G1 " + first_axis + x_list1[ind3].ToString("0.000") + " " + second_axis + y_list1[ind3].ToString("0.000") + " (" + helical_quadrant_list[indn].ToString() + "->" + helical_quadrant_list[ind3].ToString() + ")" + Environment.NewLine);
								nl1 = nl1 + 1;
                                first_point_prew1[0] = x_list1[ind3];
                                first_point_prew1[1] = y_list1[ind3];
                            }
                            else if (first_point_prew1[0].ToString("0.000") != x_list1[ind3].ToString("0.000") || first_point_prew1[1].ToString("0.000") != y_list1[ind3].ToString("0.000"))
                            {
                                if (element_type_list_d[helical_quadrant_list[ind3]] == 1)
                                {
									sb_nc1.Append("N" + (nl1).ToString("0") + " G1 " + first_axis + x_list1[ind3].ToString("0.000") + " " + second_axis + y_list1[ind3].ToString("0.000") + " (" + helical_quadrant_list[ind3].ToString() + ")" + Environment.NewLine);
                                    nl1 = nl1 + 1;
                                    first_point_prew1[0] = x_list1[ind3];
                                    first_point_prew1[1] = y_list1[ind3];
                                }
                                else if (element_type_list_d[helical_quadrant_list[ind3]] == 2)
                                {
                                    List<double> temp4 = new List<double>();
                                    temp4.Add(first_point_prew1[0]); temp4.Add(first_point_prew1[1]);
                                    List<double> RetV = Functions.vectorminus(element_origopoint_list_d[helical_quadrant_list[ind3]], temp4);
                                    sb_nc1.Append("N" + (nl1).ToString("0") + " G2 " + first_axis + x_list1[ind3].ToString("0.000") + " " + second_axis + y_list1[ind3].ToString("0.000") + " I" + RetV[0].ToString("0.000") + 
                                        " J" + RetV[1].ToString("0.000") + " (" + helical_quadrant_list[ind3].ToString() + ")" + Environment.NewLine);
                                    nl1 = nl1 + 1;
                                    first_point_prew1[0] = x_list1[ind3];
                                    first_point_prew1[1] = y_list1[ind3];
                                }
                                else
                                {
                                    List<double> temp4 = new List<double>();
                                    temp4.Add(first_point_prew1[0]); temp4.Add(first_point_prew1[1]);
                                    List<double> RetV = Functions.vectorminus(element_origopoint_list_d[helical_quadrant_list[ind3]], temp4);
                                    sb_nc1.Append("N" + (nl1).ToString("0") + " G3 " + first_axis + x_list1[ind3].ToString("0.000") + " " + second_axis + y_list1[ind3].ToString("0.000") + " I" + RetV[0].ToString("0.000") 
                                        + " J" + RetV[1].ToString("0.000") + " (" + helical_quadrant_list[ind3].ToString() + ")" + Environment.NewLine);
                                    nl1 = nl1 + 1;
                                    first_point_prew1[0] = x_list1[ind3];
                                    first_point_prew1[1] = y_list1[ind3];
                                }
                            }
                        }
                    }
                    // The file ends with a G0 on the third axis to Zpocket plus
                    // Zagressive_profile; for example, 20 + 5 gives 25.000.
                    sb_nc1.Append("N" + (nl1).ToString("0") + " G0 " + third_axis + (Zpocket + Zagressive_profile).ToString("0.000") + Environment.NewLine);
                    nl1 = nl1 + 1;
                    // ToString uses the current culture, so a comma decimal separator is replaced
                    // by a point throughout the text before it is written.
                    sb_nc1 = sb_nc1.Replace(",", ".");
                    file1.WriteLine(sb_nc1);
                    file1.Close();
                    runTime5.Stop();
                }
                // PathReady is fired and returned only when every stage, including the test file,
                // has finished.
                err = Errors.Errorcodes.PathReady;
                ProgressEvent.ProgressEventFire(err);
            }
            catch (Exception)
            {
                // Any exception is reported and returned as the stage code err held at that
                // moment, for example PathCalcpoints when an index runs past a list during point
                // calculation. The exception itself is not passed on.
                ProgressEvent.ProgressEventFire(err);
                return err;
            }

            return err;
        }
    }
}
