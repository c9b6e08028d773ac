/*
 * Static 2D geometry helpers for contour and tool-path work, with every point or vector held as a
 * List<double> whose entries 0 and 1 are x and y. Small vector, rotation, side-test and distance
 * routines feed the larger ones: segment and arc sampling, corner offsetting, inscribed-circle
 * radii and tool-path point filtering. Contour data moves from contour_reading to
 * contour_processing or offset_contour_processing and then to calculate_samplepoints. Along the
 * way raw entries become parallel point, type and centre lists, then elements with tangents and
 * inserted zero-radius corners, then sample points with normals. Type 1 is a straight segment; the
 * tangent rotations and arcsegmentation make type 2 arcs run clockwise and type 3
 * counterclockwise.
 */
using System;
using System.Collections.Generic;

namespace RALNERIO
{
	/// <summary>
	/// All members are static and keep no state; vectors are read only at indices 0 and 1, so
	/// longer lists are accepted and shorter ones throw.
	/// </summary>
	class Functions
	{
		// Kétdimenziós vektorok		

		public static List<double> vectorplus(List<double> vector1, List<double> vector2)
		{
			// Builds a new two-entry list from indices 0 and 1 only; vectorminus and
			// vectormultiplication follow the same pattern.
			List<double> comp = new List<double>();

			for (int i = 0; i < 2; i++) {
				comp.Add(vector1[i] + vector2[i]);
			}

			return comp;
		}


		public static List<double> vectorminus(List<double> vector1, List<double> vector2)
		{
			List<double> comp = new List<double>();

			for (int i = 0; i < 2; i++) {
				comp.Add(vector1[i] - vector2[i]);
			}

			return comp;
		}

		public static List<double> vectormultiplication(double n, List<double> vector)
		{
			List<double> comp = new List<double>();

			for (int i = 0; i < 2; i++) {
				comp.Add(n * vector[i]);
			}

			return comp;
		}

		public static double vectorangle(List<double> vector)
		{

			// Math.Atan2 gives the direction in (-π, π]; a zero vector yields 0 rather than an
			// error, and every caller below inherits that.
			return Math.Atan2(vector[1], vector[0]);

		}

		// mennyit kell elfordítani az adott vectort (vector2) alfa szöggel
		public static double anglebetweenvectors(List<double> vector1, List<double> vector2)
		{

			// Signed angle from vector1 to vector2 in (-π, π]: vector2 is rotated so that vector1
			// would lie on +x, then its direction is read. Example: vector1 (0,1), vector2 (1,0)
			// gives alfa π/2, rotated vector2 (0,-1), result -π/2; positive results mean vector2
			// lies counterclockwise of vector1.
			double alfa = Math.Atan2(vector1[1], vector1[0]);

			List<double> vector = new List<double>();
			vector = pointrotation(vector2, -alfa);

			double beta = Math.Atan2(vector[1], vector[0]);

			return beta;

		}


		public static List<double> vectornormalize(List<double> vector)
		{


			double hossz2 = Math.Sqrt(Math.Pow(vector[0], 2) + Math.Pow(vector[1], 2));
			List<double> komp = new List<double>();

			// Vectors shorter than 1e-08 come back as the same list instance, not normalised, so a
			// zero vector stays (0,0) instead of dividing by zero; changing that result changes
			// the input list too.
			if (hossz2 < 1e-08) {
				return vector;


			}
			for (int i = 0; i < 2; i++) {
				komp.Add(vector[i] / hossz2);
			}

			return komp;

		}

		public static List<double> pointrotation(List<double> point, double alfa)
		{
			// Counterclockwise rotation about the origin by alfa radians; for example (1,0) by π/2
			// gives about (0,1), with a floating-point residue near 1e-16 in x.
			List<double> point2 = new List<double>();
			//pontforgatás alfa szöggel

			point2.Add(point[0] * Math.Cos(alfa) - point[1] * Math.Sin(alfa));
			point2.Add(point[0] * Math.Sin(alfa) + point[1] * Math.Cos(alfa));


			return point2;

		}


		public static double point_point_distance(List<double> point1, List<double> point2)
		{
			// két pont közt számolja a távolságot

			double distance = 0;


			for (int i = 0; i < 2; i++) {
				distance += Math.Pow(point1[i] - point2[i], 2);
			}

			return Math.Sqrt(distance);

		}

		public static double point_line_distance(List<double> point, List<double> startpoint, List<double> endpoint)
		{
			// Distance from point to the segment startpoint–endpoint, not to the infinite line: it
			// finds the foot of the perpendicular and returns the perpendicular distance only when
			// that foot falls between the ends, otherwise the nearer endpoint distance.
			double distnormal = normaldistance(startpoint, endpoint, point);
			double dist1 = point_point_distance(startpoint, point);
			double dist2 = point_point_distance(endpoint, point);
			List<double> unitvector = vectornormalize(vectorminus(endpoint, startpoint));
			List<double> rotvector = new List<double>();

			// The unit direction is turned 90° toward the line: right (-π/2) when the point is
			// left of start→end, left otherwise, so normalvector below is the foot of the
			// perpendicular.
			if (leftside(startpoint, endpoint, point)) {
				rotvector = pointrotation(unitvector, -Math.PI / 2);
			} else {
				rotvector = pointrotation(unitvector, Math.PI / 2);
			}

			List<double> normalvector = vectorplus(point, vectormultiplication(distnormal, rotvector));
			// With the foot inside the segment, start−foot and end−foot point opposite ways and
			// the angle is about ±π; outside, they point the same way and it is about 0. Example:
			// start (0,0), end (10,0), point (5,3) gives foot (5,0), angle π, result 3; point
			// (15,3) gives foot (15,0), angle 0, result dist2 = √34 ≈ 5.83.
			double angle = anglebetweenvectors(vectorminus(startpoint, normalvector), vectorminus(endpoint, normalvector));

			if (Math.Abs(angle) > 1e-08) {
				return distnormal;
			}
			if (dist1 < dist2) {
				return dist1;
			}


			return dist2;
		}


		public static double point_arc_distance(List<double> point, int interpolation, List<double> startpoint, List<double> endpoint, List<double> origo, double radius)
		{
			// Distance from point to the arc of circle (origo, radius) between startpoint and
			// endpoint: the radial distance counts when the nearest point of the full circle lies
			// within the arc's sweep, otherwise the nearer endpoint distance is returned.
			double pontdist = point_point_distance(origo, point);
			double dist;
			List<double> unitvector = new List<double>();
			// unitvector points from the point toward the circle along the radius in both
			// branches, so neededpoint below is the closest point of the full circle.
			if (pontdist < radius) {
				dist = radius - pontdist;
				unitvector = vectornormalize(vectorminus(point, origo));
			} else {
				dist = pontdist - radius;
				unitvector = vectornormalize(vectorminus(origo, point));
			}
			double dist1 = point_point_distance(startpoint, point);
			double dist2 = point_point_distance(endpoint, point);
			double alfa = vectorangle(vectorminus(startpoint, origo));
			double beta = vectorangle(vectorminus(endpoint, origo));
			List<double> neededpoint = vectorplus(point, vectormultiplication(dist, unitvector));
			double pontgamma = vectorangle(vectorminus(neededpoint, origo));


			// The end angle and the projected angle are unwrapped against alfa in the sweep
			// direction: for type 2 both end up at or below alfa, for type 3 at or above, so
			// alfa−beta and alfa−pontgamma measure sweeps from the start.
			if (interpolation == 2 && alfa < beta) {
				beta -= 2 * Math.PI;
			}
			if (interpolation == 3 && alfa > beta) {
				beta += 2 * Math.PI;
			}
			if (interpolation == 2 && alfa < pontgamma) {
				pontgamma -= 2 * Math.PI;
			}
			if (interpolation == 3 && alfa > pontgamma) {
				pontgamma += 2 * Math.PI;
			}

			// The projection is inside the arc when its sweep from the start is shorter than the
			// arc's. Example: origo (0,0), radius 5, type 3 from (5,0) to (0,5), point (6,6): dist
			// ≈ 3.49 and pontgamma π/4 < beta π/2, so 3.49 is returned. Interpolation values other
			// than 2 or 3 skip this test and give the nearer endpoint distance.
			if ((interpolation == 2 && alfa - beta > alfa - pontgamma) || (interpolation == 3 && alfa - beta < alfa - pontgamma)) {
				return dist;
			}

			if (dist1 < dist2) {
				return dist1;
			}


			return dist2;
		}



		public static List<List<double>> linesegmentation(List<double> startpoint, List<double> endpoint, double delta)
		{
			List<List<double>> pointlist = new List<List<double>>();
			List<double> unitvector = new List<double>();
			unitvector = vectornormalize(vectorminus(endpoint, startpoint));

			double hossz = point_point_distance(startpoint, endpoint);
			// szumma = ceil(L/delta)+1 points spaced L/szumma, so spacing is always below delta; i
			// starts at 1, so the start point is omitted and the end point is the last entry.
			// Example: L 10, delta 3 gives 5 points at 2, 4, 6, 8 and 10. A zero-length segment
			// yields one point equal to the start.
			double szumma = Math.Ceiling(hossz / delta) + 1;

			double ekslength = hossz / szumma;

			for (double i = 1; i <= szumma; i++) {
				pointlist.Add(vectorplus(startpoint, vectormultiplication(i * ekslength, unitvector)));
			}

			return pointlist;
		}

		public static List<double> line_half(List<double> startpoint, List<double> endpoint)
		{
			List<double> hpoint = new List<double>();
			// Midpoint of the two points; the float literal 0.5f converts to exactly 0.5.
			hpoint = vectormultiplication(0.5f, vectorplus(startpoint, endpoint));
			return hpoint;
		}


		public static List<List<double>> arcsegmentation(double interpolationtype, List<double> startpoint, List<double> endpoint, List<double> origo, double delta)
		{

			List<List<double>> pointlist = new List<List<double>>();

			double startteta = vectorangle(vectorminus(startpoint, origo));
			double endteta = vectorangle(vectorminus(endpoint, origo));

			// The end angle is wrapped so the counterclockwise sweep deltateta lies in [0, 2π);
			// type 2 then subtracts 2π, making it the clockwise sweep in (-2π, 0]. Equal angles
			// give no sweep for type 3 but a full −2π circle for type 2, and any other type value
			// behaves like type 3.
			if (endteta < startteta) {
				endteta += 2 * Math.PI;
			}
			double deltateta = endteta - startteta;

			if (interpolationtype == 2) {
				deltateta -= 2 * Math.PI;
			}

			double startr = point_point_distance(startpoint, origo);
			double endr = point_point_distance(endpoint, origo);

			// The radius is interpolated linearly from the start distance to the end distance, so
			// unequal distances produce a spiral-shaped path.
			double deltar = endr - startr;


			// ives approximates the path length with the mean radius; the point count is
			// ceil(ives/delta)+1, plus two when the start lies within 0.001 of origo. Example: a
			// type 3 quarter circle of radius 10 with delta 5 gives ives ≈ 15.71 and 5 points 18°
			// apart.
			double ives = Math.Abs(deltateta) * (startr + endr) / 2;

			double szumma = Math.Ceiling(ives / delta) + 1;

			if (startr < 0.001) {
				szumma += 2;
			}

			// As in linesegmentation, i starts at 1, so the start point is omitted and the end
			// point closes the list.
			for (double i = 1; i <= szumma; i++) {

				double iteta = startteta + deltateta * i / szumma;
				double ir = startr + deltar * i / szumma;
				List<double> irpoint = new List<double>() { Math.Cos(iteta), Math.Sin(iteta) };

				pointlist.Add(vectorplus(origo, vectormultiplication(ir, irpoint)));


			}

			return pointlist;
		}



		public static List<double> arc_half(double interpolationtype, List<double> startpoint, List<double> endpoint, List<double> origo)
		{

			List<double> hpoint = new List<double>();

			double startteta = vectorangle(vectorminus(startpoint, origo));
			double endteta = vectorangle(vectorminus(endpoint, origo));

			if (endteta < startteta) {
				endteta += 2 * Math.PI;
			}
			double deltateta = endteta - startteta;

			if (interpolationtype == 2) {
				deltateta -= 2 * Math.PI;
			}

			double startr = point_point_distance(startpoint, origo);
			double endr = point_point_distance(endpoint, origo);

			double deltar = endr - startr;


			double ives = Math.Abs(deltateta) * (startr + endr) / 2;

			// Same sweep and radius rules as arcsegmentation, evaluated once at half the sweep and
			// the mean radius, giving the middle of the path arcsegmentation would sample.
			double iteta = startteta + deltateta / 2;
			double ir = startr + deltar / 2;
			List<double> irpoint = new List<double>() { Math.Cos(iteta), Math.Sin(iteta) };

			hpoint = vectorplus(origo, vectormultiplication(ir, irpoint));

			return hpoint;
		}






		public static List<List<double>> offsetting(List<double> point1, List<double> point2, List<double> point3, double offsetdistance, double delta)
		{


			List<List<double>> points = new List<List<double>>();

			// Offsets the corner at point2 between point1→point2 and point2→point3 to the left of
			// travel by offsetdistance; adding π/2 to a direction angle gives its left normal.
			List<double> vector1 = vectorminus(point2, point1);
			List<double> vector2 = vectorminus(point3, point2);
			double alfa = vectorangle(vector1);
			double beta = vectorangle(vector2);

			// ha a sarokpont jobboldali, akkor egy ívet szegmentálunk ki, ha pedig balodali, akkor csak a pont elmozgatása szükséges

			if (rightside(point1, point2, point3) == true) {

				// The two left offset points, one per segment, are joined by a clockwise (type 2)
				// arc around point2; arcsegmentation omits v1, so the list ends at v2.
				List<double> offsetvector = new List<double>() { offsetdistance, 0 };

				List<double> v1 = vectorplus(point2, pointrotation(offsetvector, alfa + Math.PI / 2));

				List<double> v2 = vectorplus(point2, pointrotation(offsetvector, beta + Math.PI / 2));

				points = arcsegmentation(2, v1, v2, point2, delta);
			} else {
				// The sum of the two unit directions bisects them; for collinear segments it is
				// the common direction, which gives the plain normal offset. The single point
				// returned lies exactly offsetdistance from point2.
				List<double> bisector = vectorplus(vectornormalize(vector1), vectornormalize(vector2));

				double bisectorangle = vectorangle(bisector);

				List<double> offsetvector = new List<double>() { offsetdistance, 0 };

				points.Add(vectorplus(point2, pointrotation(offsetvector, bisectorangle + Math.PI / 2)));
			}

			return points;
		}


		public static bool leftside(List<double> point1, List<double> point2, List<double> point3)
		{
			// ha a point 3 a bal oldalon van, akkor igazat ad vissza, egyébként hamisat

			double angle = vectorangle(vectorminus(point2, point1));
			// point3 is expressed in a frame where point1→point2 runs along +x, and a positive y
			// means left. The 1e-08 band makes near-collinear points neither left nor right, so
			// leftside and rightside can both be false. Example: (0,0), (1,0), (0,1) gives y = 1,
			// left.
			if (pointrotation(vectorminus(point3, point1), -angle)[1] > 1e-08) {
				return true;
			} else {
				return false;
			}
		}



		public static bool rightside(List<double> point1, List<double> point2, List<double> point3)
		{
			// ha a point 3 a jobb oldalon van, akkor igazat ad vissza, egyébként hamisat

			double angle = vectorangle(vectorminus(point2, point1));
			// Mirror of leftside: a y below −1e-08 means right.
			if (pointrotation(vectorminus(point3, point1), -angle)[1] < -1e-08) {
				return true;
			} else {
				return false;
			}
		}

		public static double min(List<double> list)
		{
			double minimum;
			// An empty list throws ArgumentOutOfRangeException at list[0]; NaN entries after the
			// first are never chosen, because comparisons with NaN are false.
			minimum = list[0];

			for (int i = 1; i < list.Count; i++) {
				if (list[i] < minimum) {
					minimum = list[i];
				}

			}

			return minimum;
		}

		public static double max(List<double> list)
		{
			double maximum;
			// Same rules as min, with the comparison reversed.
			maximum = list[0];

			for (int i = 1; i < list.Count; i++) {
				if (list[i] > maximum) {
					maximum = list[i];
				}

			}

			return maximum;
		}



		public static double normaldistance(List<double> startpoint, List<double> endpoint, List<double> point)
		{
			// The line through startpoint with direction (dx, dy) is written A·x + B·y + C = 0
			// with A = dy and B = −dx; the result is the distance to the infinite line, ignoring
			// the segment ends. Coinciding points give NaN (0/0). Example: line (0,0)–(10,0),
			// point (5,3): A 0, B −10, C 0, distance 30/10 = 3.
			List<double> vector1 = vectorminus(endpoint, startpoint);
			double A = vector1[1];
			double B = -vector1[0];
			double C = vector1[0] * startpoint[1] - vector1[1] * startpoint[0];

			return Math.Abs(A * point[0] + B * point[1] + C) / Math.Sqrt(Math.Pow(A, 2) + Math.Pow(B, 2));
		}


		public static double radialline_length(List<double> pocketcenter, List<double> unitvector, double actuallength, List<double> toolpathpoint, double ae)
		{
			double radius = point_point_distance(pocketcenter, toolpathpoint);
			// a is the distance from toolpathpoint to the segment of length actuallength from
			// pocketcenter along unitvector; when it exceeds ae, the circle of radius ae around
			// toolpathpoint misses that segment and the length is kept.
			double a = point_line_distance(toolpathpoint, pocketcenter, vectorplus(pocketcenter, vectormultiplication(actuallength, unitvector)));

			if (a > ae) {
				return actuallength;
			}

			// When a is the perpendicular distance, r1 is the distance along the line from
			// pocketcenter to the foot and r2 is half the chord the ae-circle cuts from the line,
			// so r1+r2 reaches the far crossing; the length only grows. Example: centre (0,0),
			// unit (1,0), length 5, point (4,1), ae 2: a 1, r1 4, r2 ≈ 1.73, result ≈ 5.73.
			double r1 = Math.Sqrt(Math.Pow(radius, 2) - Math.Pow(a, 2));
			double r2 = Math.Sqrt(Math.Pow(ae, 2) - Math.Pow(a, 2));
			if (r1 + r2 > actuallength) {
				return r1 + r2;
			} else {
				return actuallength;
			}
		}

		public static int index_minus(int i, int imax)
		{
			// Cyclic step over the indices 0..imax inclusive, so imax is the last index, not the
			// count: with imax 4, index_minus(0) gives 4 and index_plus(4) gives 0.
			if (i == 0) {
				return imax;
			} else {
				return i - 1;
			}

		}

		public static int index_plus(int i, int imax)
		{
			// Only imax itself wraps to 0; larger values simply increase.
			if (i == imax) {
				return 0;
			} else {
				return i + 1;
			}

		}


		// trochoidális szerszámutak szögének és az arányosított oldalirányú jellemzőnek a kiszámítása
		public static double modified_stepover(double toolradius, double rho, double costeta)
		{
			// At costeta = 1 the terms cancel to 0 (−rho + rho); the square-root argument goes
			// negative, and the result NaN, once rho² < toolradius²·(1 − costeta²). Example:
			// toolradius 5, rho 10, costeta 0 gives 5 − 10 + √75 ≈ 3.66.
			return toolradius * (1 - costeta) - rho + Math.Sqrt(Math.Pow(rho, 2) + Math.Pow(toolradius, 2) * (Math.Pow(costeta, 2) - 1));

		}

		public static double trochoidal_teta(double w, double toolradius, double R1, double R2)
		{
			// These range tests run before the cosine rule: 0 when w is below 1e-08 or R1 exceeds
			// w+R2, and π when R1+toolradius is less than w+R2−toolradius.
			if (w < 1e-08 || R1 > w + R2) {
				return 0;
			}

			if (R1 + toolradius < w + R2 - toolradius) {
				return Math.PI;
			}

			// Otherwise the triangle with sides a = R2, b = toolradius and c = R1+toolradius−w
			// gives, by the law of cosines, the angle opposite c, and π minus it is returned.
			// Example: R2 10, toolradius 5, R1 10, w 5: c 10, cosine 0.25, result ≈ 1.82. An
			// argument outside [−1, 1] makes Math.Acos return NaN.
			double a = R2;
			double b = toolradius;
			double c = R1 + toolradius - w;

			return Math.PI - Math.Acos((a * a + b * b - c * c) / (2 * a * b));

		}

		public static List<int> toolpathfiltering(List<List<double>> points, double tolerance)
		{
			// Returns increasing indices of the points to keep; at least two points are required,
			// indices 0 and 1 are always kept, and chord holds the kept points themselves.
			List<List<double>> chord = new List<List<double>>() { points[0], points[1] };
			List<int> necessarypoints = new List<int>() { 0, 1 };
			int n = 2;
			while (n < points.Count) {
				// points[n−1] is kept when points[n] lies more than tolerance from the line
				// through the last two kept points, or when the path turns by more than π/6 (30°)
				// at points[n−1], unless it lies within tolerance of the last kept point.
				if (normaldistance(chord[chord.Count - 2], chord[chord.Count - 1], points[n]) > tolerance || Math.Abs(anglebetweenvectors(vectorminus(points[n - 1], points[n - 2]), vectorminus(points[n], points[n - 1]))) > Math.PI / 6) {
					if (point_point_distance(points[n - 1], chord[chord.Count - 1]) < tolerance) {
						//a filtered toolpath-nak minden pontját a tolerancia sugarú környezeten kívül akarom tartani
					} else {
						chord.Add(points[n - 1]);
						necessarypoints.Add(n - 1);
					}
				}
				n = n + 1;
			}
			// The last point is appended only for more than two points; the loop keeps at most
			// index Count−2, so no index is ever listed twice.
			if (points.Count > 2) {
				chord.Add(points[points.Count - 1]);
				necessarypoints.Add(points.Count - 1);
			}

			return necessarypoints;

		}
		/// <summary>
		/// Line Line intersection. az egyenes metszőpontjának kiszámítása más egyenessel
		/// </summary>
		/// <param name="p1"> a metszett egyenes kezdőpontja</param>
		/// <param name="p2"> a metszett egyenes a végpontja</param>
		/// <param name="p3"> az egyenes, amivel való metszéspont kiszámitása szükséges kezdőpontja</param>
		/// <param name="p4"> az egyenes, amivel való metszéspont kiszámitása szükséges végpontja</param>
		/// <returns>visszaadja a metszéspontot a </returns>
		public static List<double> line_line_intersection(List<double> p1, List<double> p2, List<double> p3, List<double> p4)
		{
			// Each line is written as A·x + B·y = C and the pair is solved by Cramer's rule,
			// intersecting the infinite lines, not the segments. Example: (0,0)–(2,2) with
			// (0,2)–(2,0) gives det −8 and the point (1,1).
			List<double> d = new List<double>();
			double A1 = p2[1] - p1[1];
			double A2 = p4[1] - p3[1];
			double B1 = p1[0] - p2[0];
			double B2 = p3[0] - p4[0];

			double C1 = A1 * p1[0] + B1 * p1[1];
			double C2 = A2 * p3[0] + B2 * p3[1];
			double det = A1 * B2 - A2 * B1;

			// Parallel, coincident or degenerate lines (|det| < 1e-08) return the one-entry list
			// {0}; callers tell it apart by Count == 1, since a real result has two entries.
			if (Math.Abs(det) < 0.00000001) {
				d.Add(0);
				return d;
			} else {
				d.Add((B2 * C1 - B1 * C2) / det);
				d.Add((A1 * C2 - A2 * C1) / det);
				return d;
			}
		}

		public static double point_line_inscribedradius(List<double> p1, List<double> v1, List<double> p2, List<double> p3)
		{
			// Finds r so that the circle centred at p1 + r·v1, which passes through p1 when v1 has
			// unit length, touches the line p2–p3; 1e10 is returned when that circle does not
			// touch the segment itself.
			double r;
			List<double> pontmetszet = new List<double>();
			List<double> pontmetszet2 = new List<double>();

			pontmetszet = line_line_intersection(p1, vectorplus(p1, v1), p2, p3);

			// Parallel case: the centre keeps p1's distance to the line, so r equals that
			// distance.
			if (pontmetszet.Count == 1) {
				r = normaldistance(p2, p3, p1);
			} else {
				double l2 = Math.Sqrt(Math.Pow(pontmetszet[0] - p1[0], 2) + Math.Pow(pontmetszet[1] - p1[1], 2));
				// gamma is folded into [0, π/2] because the sign of the line's direction does not
				// matter.
				double gamma = Math.Abs(anglebetweenvectors(v1, vectorminus(p3, p2)));

				if (gamma > Math.PI / 2) {
					gamma = Math.PI - gamma;
				}

				// If the intersection lies ahead along v1, the centre sits between p1 and it, so r
				// = (l2 − r)·sinγ, giving l2/(1 + 1/sinγ); if it lies behind, r = (l2 + r)·sinγ
				// gives l2·sinγ/(1 − sinγ). Example: p1 (0,0), v1 (1,0), line (5,−10)–(5,10): l2
				// 5, γ π/2, r 2.5.
				if (Math.Abs(anglebetweenvectors(v1, vectorminus(pontmetszet, p1))) < Math.PI / 2) {
					r = l2 / (1 + 1 / (Math.Sin(gamma)));
				} else {
					r = l2 * Math.Sin(gamma) / (1 - Math.Sin(gamma));
				}
			}

			pontmetszet2 = vectorplus(p1, vectormultiplication(r, v1));


			// The candidate is checked against the segment with point_line_distance, which
			// respects its ends; a mismatch over 0.001 returns 1e10.
			if (Math.Abs(point_line_distance(pontmetszet2, p2, p3) - r) > 0.001) {
				return 1e10;
			}

			return r;

		}


		public static double point_arc_inscribedradius(List<double> p, List<double> v, int interpolation, List<double> startpoint, List<double> endpoint, List<double> origo, double radius)
		{

			double r;
			List<double> pont2 = new List<double>();
			// Solves for r so that the circle centred at p + r·v, which passes through p for unit
			// v, is tangent to circle (origo, radius): outside, the centre must lie radius + r
			// from origo, inside, radius − r. Expanding |r·v − (origo − p)|² with l2 = |origo − p|
			// and γ the angle between origo − p and v gives both formulas. Example: origo (0,0),
			// radius 10, p (20,0), v (−1,0): γ 0, r = 300/60 = 5, centre (15,0).
			double l2 = Math.Sqrt(Math.Pow(origo[0] - p[0], 2) + Math.Pow(origo[1] - p[1], 2));
			double gamma = Math.Abs(anglebetweenvectors(vectorminus(origo, p), v));
			if (point_point_distance(origo, p) > radius) {
				r = (-Math.Pow(radius, 2) + Math.Pow(l2, 2)) / (2 * radius + 2 * l2 * Math.Cos(gamma));
			} else {
				r = (Math.Pow(radius, 2) - Math.Pow(l2, 2)) / (2 * radius - 2 * l2 * Math.Cos(gamma));
			}

			pont2 = vectorplus(p, vectormultiplication(r, v));



			// point_arc_distance then confirms the tangency lies within the arc's own sweep;
			// otherwise 1e10 is returned, as in point_line_inscribedradius.
			if (Math.Abs(point_arc_distance(pont2, interpolation, startpoint, endpoint, origo, radius) - r) > 0.001) {
				return 1e10;
			}

			return r;

		}

		/// <summary>
		/// Parallel lists indexed by element: type, start and end points, centre, unit start and
		/// end tangents, and radius, which is 0 for lines and for inserted corners whose start, end
		/// and centre are the same point.
		/// </summary>
		public struct contourdata
		{
			public List<int> xelement_type_list;
			public List<List<double>> xelement_startpoint_list;
			public List<List<double>> xelement_endpoint_list;
			public List<List<double>> xelement_origopoint_list;
			public List<List<double>> xelement_starttangent_list;
			public List<List<double>> xelement_endtangent_list;
			public List<double> xelement_radius_list;
		}



		/// <summary>
		/// Parallel per-point lists from contour_reading: the type value, the point, and the arc
		/// centre or a (0,0) placeholder when the type is 1 or lower.
		/// </summary>
		public struct rawcontourdata
		{
			public List<int> xinterpolationlist;
			public List<List<double>> xcontourpointlist;
			public List<List<double>> xorigolist;
		}



		/// <summary>
		/// Feldolgozza a nyers kontúr adatait és módosítja azokat a további számolásokhoz
		/// </summary>
		/// <param name="Contour">Kontúr mint osztály</param>
		/// <returns>visszaadja a feldolgozott kontúrt</returns>
		public static rawcontourdata contour_reading(List<NC_input> Contour)
		{
			List<int> interpolationlist = new List<int>();
			List<List<double>> contourpointlist = new List<List<double>>();
			List<List<double>> origolist = new List<List<double>>();

			for (int n = 0; n < Contour.Count; n++)
			{
				NC_input t = Contour[n];

				int xinterpolationtype = t.G;

				interpolationlist.Add(xinterpolationtype);

				List<double> xpoint = new List<double>() { t.X, t.Y };

				contourpointlist.Add(xpoint);



				// For arc entries the centre is the previous point plus (t.I, t.J), so the first
				// entry must not be an arc: at n = 0 the index Count−2 is −1 and throws.
				if (xinterpolationtype > 1)
				{
					List<double> xorigo = new List<double>() { t.I, t.J };
					List<double> xorigovalue = new List<double>();
					xorigovalue = vectorplus(contourpointlist[contourpointlist.Count - 2], xorigo);
					if (n > 0)
					{
						// An arc whose end equals the previous point, compared exactly, is a full
						// circle and is split into three 120° arcs. The two inserted points are
						// the centre plus (I, J) rotated ±60°, which lie 120° on either side of
						// the start; they are ordered clockwise for type 2 and counterclockwise
						// otherwise, and the original end point closes the circle.
						if (point_point_distance(contourpointlist[contourpointlist.Count - 1], contourpointlist[contourpointlist.Count - 2]) == 0)
						{
							if (xinterpolationtype == 2)
							{
								contourpointlist[contourpointlist.Count - 1] = vectorplus(xorigovalue, pointrotation(xorigo, Math.PI / 3));
								origolist.Add(xorigovalue);
								// Each inserted point gets its own type and centre entry so the
								// three lists stay the same length; the type entry added at the
								// top of the loop serves the first of the three.
								interpolationlist.Add(xinterpolationtype);
								contourpointlist.Add(vectorplus(xorigovalue, pointrotation(xorigo, -Math.PI / 3)));
								origolist.Add(xorigovalue);
								interpolationlist.Add(xinterpolationtype);
								contourpointlist.Add(xpoint);
								origolist.Add(xorigovalue);
							}
							else
							{
								contourpointlist[contourpointlist.Count - 1] = vectorplus(xorigovalue, pointrotation(xorigo, -Math.PI / 3));
								origolist.Add(xorigovalue);
								interpolationlist.Add(xinterpolationtype);
								contourpointlist.Add(vectorplus(xorigovalue, pointrotation(xorigo, Math.PI / 3)));
								origolist.Add(xorigovalue);
								interpolationlist.Add(xinterpolationtype);
								contourpointlist.Add(xpoint);
								origolist.Add(xorigovalue);

							}
						}
					}

					// The centre is added only when the point has none yet, so origolist keeps
					// one entry per point.
					if (origolist.Count < contourpointlist.Count)
					{
						origolist.Add(xorigovalue);
					}
				}

				else
				{
					// Non-arc entries get a (0,0) placeholder centre to keep origolist aligned
					// with the points.
					List<double> xorigovalue = new List<double>() { 0, 0 };
					origolist.Add(xorigovalue);
				}

			}

			rawcontourdata xdata = new rawcontourdata()
			{
				xinterpolationlist = interpolationlist,
				xcontourpointlist = contourpointlist,
				xorigolist = origolist
			};

			return xdata;
		}

		/// <summary>
		/// A nyers kontúr adatokból kiszámolja a feldolgozott kontúr adatait.
		/// </summary>
		/// <returns>visszaadja a feldolgozott kontúrt.</returns>

		public static contourdata contour_processing(List<int> interpolationlist, List<List<double>> contourpointlist, List<List<double>> origolist)
		{
			// Empty input returns a default struct whose lists are null. With a single entry the
			// loop adds nothing and the closing test below indexes an empty list and throws.
			if (interpolationlist.Count == 0)
			{
				return new contourdata( );
			}

			List<int> element_type_list = new List<int>();
			List<List<double>> element_startpoint_list = new List<List<double>>();
			List<List<double>> element_endpoint_list = new List<List<double>>();
			List<List<double>> element_origopoint_list = new List<List<double>>();
			List<List<double>> element_starttangent_list = new List<List<double>>();
			List<List<double>> element_endtangent_list = new List<List<double>>();
			List<double> element_radius_list = new List<double>();


			List<double> ezeringyennivalo = new List<double>() { 0, 0 };
			List<double> endpoint = new List<double>();




			// Element n runs from point n−1 to point n and takes the type and centre stored with
			// point n, so entry 0's type and centre are never used.
			for (int n = 1; n < interpolationlist.Count; n++)
			{
				int currenttype = interpolationlist[n];

				List<double> startpoint = contourpointlist[n - 1];
				endpoint = contourpointlist[n];
				List<double> origopoint = origolist[n];

				List<double> starttangent;
				List<double> endtangent;
				double gamma;
				double starttheta;
				double endtheta;
				List<double> origov;

				if (currenttype == 1)
				{
					starttangent = vectornormalize(vectorminus(endpoint, startpoint));
					endtangent = starttangent;
					gamma = 0;
					starttheta = 0;
					endtheta = 0;
					origov = new List<double>() { 0, 0 };
				}
				else
				{

					// Arc tangents are the unit radial vectors at each end turned −90° for type 2
					// and +90° for any other arc type; gamma, stored as the radius, is the mean of
					// the two end distances from the centre.
					origov = vectornormalize(vectorminus(startpoint, origopoint));
					double rotangle;
					if (currenttype == 2)
					{
						rotangle = -Math.PI / 2;
					}
					else
					{
						rotangle = Math.PI / 2;
					}
					starttangent = pointrotation(origov, rotangle);

					origov = vectornormalize(vectorminus(endpoint, origopoint));
					if (currenttype == 2)
					{
						rotangle = -Math.PI / 2;
					}
					else
					{
						rotangle = Math.PI / 2;
					}

					endtangent = pointrotation(origov, rotangle);

					gamma = (point_point_distance(origopoint, startpoint) + point_point_distance(origopoint, endpoint)) / 2;

					starttheta = vectorangle(vectorminus(startpoint, origopoint));
					endtheta = vectorangle(vectorminus(endpoint, origopoint));

				}

				if (n > 1)
				{

					// rightside(−t1, 0, t2) reduces to the sign of the cross product of the
					// previous end tangent t1 and the new start tangent t2. A clockwise turn
					// therefore inserts a zero-radius type 2 corner at the shared point, with
					// tangents bridging t1 to t2. Example: t1 (1,0), t2 (0,−1) gives cross −1, a
					// right turn. Left turns get no corner here.
					if (rightside(vectorminus(ezeringyennivalo, element_endtangent_list[element_endtangent_list.Count - 1]), ezeringyennivalo, vectorminus(starttangent, ezeringyennivalo)))
					{
						element_type_list.Add(2);
						element_startpoint_list.Add(startpoint);
						element_endpoint_list.Add(startpoint);
						element_origopoint_list.Add(startpoint);
						element_starttangent_list.Add(element_endtangent_list[element_endtangent_list.Count - 1]);
						element_endtangent_list.Add(starttangent);
						element_radius_list.Add(0);
					}

				}

				element_type_list.Add(currenttype);
				element_startpoint_list.Add(startpoint);
				element_endpoint_list.Add(endpoint);
				element_origopoint_list.Add(origopoint);
				element_starttangent_list.Add(starttangent);
				element_endtangent_list.Add(endtangent);
				element_radius_list.Add(gamma);

			}



			// The closing corner between the last end tangent and the first start tangent is
			// tested at the final endpoint, whether or not that endpoint meets the first start
			// point.
			if (rightside(vectorminus(ezeringyennivalo, element_endtangent_list[element_endtangent_list.Count - 1]), ezeringyennivalo, vectorminus(element_starttangent_list[0], ezeringyennivalo)) == true)
			{
				element_type_list.Add(2);
				element_startpoint_list.Add(endpoint);
				element_endpoint_list.Add(endpoint);
				element_origopoint_list.Add(endpoint);
				element_starttangent_list.Add(element_endtangent_list[element_endtangent_list.Count - 1]);
				element_endtangent_list.Add(element_starttangent_list[0]);
				element_radius_list.Add(0);
			}

			contourdata xdata = new contourdata()
			{
				xelement_type_list = element_type_list,
				xelement_startpoint_list = element_startpoint_list,
				xelement_endpoint_list = element_endpoint_list,
				xelement_origopoint_list = element_origopoint_list,
				xelement_starttangent_list = element_starttangent_list,
				xelement_endtangent_list = element_endtangent_list,
				xelement_radius_list = element_radius_list
			};

			return xdata;
		}

		public static contourdata offset_contour_processing(List<int> interpolationlist, List<List<double>> contourpointlist, List<List<double>> origolist)
		{
			// Builds elements the same way as contour_processing, but left turns also get a
			// zero-radius type 3 corner, and the closing corner is added only when the contour
			// closes within 1e-05.
			if (interpolationlist.Count == 0)
			{
				return new contourdata();
			}

			List<int> element_type_list = new List<int>();
			List<List<double>> element_startpoint_list = new List<List<double>>();
			List<List<double>> element_endpoint_list = new List<List<double>>();
			List<List<double>> element_origopoint_list = new List<List<double>>();
			List<List<double>> element_starttangent_list = new List<List<double>>();
			List<List<double>> element_endtangent_list = new List<List<double>>();
			List<double> element_radius_list = new List<double>();


			List<double> ezeringyennivalo = new List<double>() { 0, 0 };
			List<double> endpoint = new List<double>();




			for (int n = 1; n < interpolationlist.Count; n++)
			{
				int currenttype = interpolationlist[n];

				List<double> startpoint = contourpointlist[n - 1];
				endpoint = contourpointlist[n];
				List<double> origopoint = origolist[n];

				List<double> starttangent;
				List<double> endtangent;
				double gamma;
				double starttheta;
				double endtheta;
				List<double> origov;

				if (currenttype == 1)
				{
					starttangent = vectornormalize(vectorminus(endpoint, startpoint));
					endtangent = starttangent;
					gamma = 0;
					starttheta = 0;
					endtheta = 0;
					origov = new List<double>() { 0, 0 };
				}
				else
				{

					origov = vectornormalize(vectorminus(startpoint, origopoint));
					double rotangle;
					if (currenttype == 2)
					{
						rotangle = -Math.PI / 2;
					}
					else
					{
						rotangle = Math.PI / 2;
					}
					starttangent = pointrotation(origov, rotangle);

					origov = vectornormalize(vectorminus(endpoint, origopoint));
					if (currenttype == 2)
					{
						rotangle = -Math.PI / 2;
					}
					else
					{
						rotangle = Math.PI / 2;
					}

					endtangent = pointrotation(origov, rotangle);

					gamma = (point_point_distance(origopoint, startpoint) + point_point_distance(origopoint, endpoint)) / 2;

					starttheta = vectorangle(vectorminus(startpoint, origopoint));
					endtheta = vectorangle(vectorminus(endpoint, origopoint));

				}

				if (n > 1)
				{

					if (rightside(vectorminus(ezeringyennivalo, element_endtangent_list[element_endtangent_list.Count - 1]), ezeringyennivalo, vectorminus(starttangent, ezeringyennivalo))){
						element_type_list.Add(2);
						element_startpoint_list.Add(startpoint);
						element_endpoint_list.Add(startpoint);
						element_origopoint_list.Add(startpoint);
						element_starttangent_list.Add(element_endtangent_list[element_endtangent_list.Count - 1]);
						element_endtangent_list.Add(starttangent);
						element_radius_list.Add(0);
					}

					// The rightside test runs first; when it appends a corner, the last end
					// tangent becomes starttangent, whose cross product with itself is 0, so both
					// corners never fire at one joint.
					if (leftside(vectorminus(ezeringyennivalo, element_endtangent_list[element_endtangent_list.Count - 1]), ezeringyennivalo, vectorminus(starttangent, ezeringyennivalo))){
						element_type_list.Add(3);
						element_startpoint_list.Add(startpoint);
						element_endpoint_list.Add(startpoint);
						element_origopoint_list.Add(startpoint);
						element_starttangent_list.Add(element_endtangent_list[element_endtangent_list.Count - 1]);
						element_endtangent_list.Add(starttangent);
						element_radius_list.Add(0);
					}

				}

				element_type_list.Add(currenttype);
				element_startpoint_list.Add(startpoint);
				element_endpoint_list.Add(endpoint);
				element_origopoint_list.Add(origopoint);
				element_starttangent_list.Add(starttangent);
				element_endtangent_list.Add(endtangent);
				element_radius_list.Add(gamma);

			}

			// Closure compares the first element's start with the last element's end; open
			// contours get no closing corner.
			if (point_point_distance(element_startpoint_list[0], element_endpoint_list[element_endpoint_list.Count - 1]) < 1e-05) {

				if (rightside(vectorminus(ezeringyennivalo, element_endtangent_list[element_endtangent_list.Count - 1]), ezeringyennivalo, vectorminus(element_starttangent_list[0], ezeringyennivalo))) {
					element_type_list.Add(2);
					element_startpoint_list.Add(endpoint);
					element_endpoint_list.Add(endpoint);
					element_origopoint_list.Add(endpoint);
					element_starttangent_list.Add(element_endtangent_list[element_endtangent_list.Count - 1]);
					element_endtangent_list.Add(element_starttangent_list[0]);
					element_radius_list.Add(0);
				}

				// As at inner joints, a closing right corner leaves the last end tangent equal to
				// the first start tangent, so this test cannot also fire.
				if (leftside(vectorminus(ezeringyennivalo, element_endtangent_list[element_endtangent_list.Count - 1]), ezeringyennivalo, vectorminus(element_starttangent_list[0], ezeringyennivalo))) {
					element_type_list.Add(3);
					element_startpoint_list.Add(endpoint);
					element_endpoint_list.Add(endpoint);
					element_origopoint_list.Add(endpoint);
					element_starttangent_list.Add(element_endtangent_list[element_endtangent_list.Count - 1]);
					element_endtangent_list.Add(element_starttangent_list[0]);
					element_radius_list.Add(0);
				}

			}

			contourdata xdata = new contourdata()
			{
				xelement_type_list = element_type_list,
				xelement_startpoint_list = element_startpoint_list,
				xelement_endpoint_list = element_endpoint_list,
				xelement_origopoint_list = element_origopoint_list,
				xelement_starttangent_list = element_starttangent_list,
				xelement_endtangent_list = element_endtangent_list,
				xelement_radius_list = element_radius_list
			};

			return xdata;
		}




		/// <summary>
		/// Parallel lists: each sample point, its unit normal, and the index of the element it came
		/// from.
		/// </summary>
		public struct samplepointsdata
		{
			public List<List<double>> xsample_point_list;
			public List<List<double>> xnormal_vector_list;
			public List<int> xpoint_source_list;

		}

		public static samplepointsdata calculate_samplepoints(bool isleft, List<int> element_type_list, List<List<double>> element_startpoint_list, List<List<double>> element_endpoint_list, List<List<double>> element_starttangent_list, List<List<double>> element_endtangent_list, List<List<double>> element_origopoint_list, List<double> element_radius_list, double offset_dist, double dist_inc)
		{
			// Normals always point left of travel. Lines and arcs omit their start point, so
			// neighbouring elements do not repeat their shared point, while a corner element emits
			// its single point once per normal.
			List<List<double>> sample_point_list = new List<List<double>>();
			List<List<double>> normal_vector_list = new List<List<double>>();
			List<int> point_source_list = new List<int>();

			List<List<double>> pointlist = new List<List<double>>();

			for (int n = 0; n < element_type_list.Count; n++)
			{
				if (element_type_list[n] == 1)
				{
					pointlist = linesegmentation(element_startpoint_list[n], element_endpoint_list[n], dist_inc);
					for (int m = 0; m < pointlist.Count; m++)
					{
						sample_point_list.Add(pointlist[m]);
						// Every point of a line shares the start tangent turned +90°, its left
						// normal.
						normal_vector_list.Add(pointrotation(element_starttangent_list[n], Math.PI / 2));
						point_source_list.Add(n);
					}
				}
				else if (element_type_list[n] == 2)
				{
					if (element_radius_list[n] == 0)
					{
						// For a clockwise corner the end tangent lies clockwise of the start, so
						// totaltheta, the angle from end to start tangent, is positive; stepnumber
						// keeps each step's offset arc length offset_dist·dtheta at most dist_inc.
						// Example: a 90° turn with offset_dist 2 and dist_inc 1 gives ceil(3.14)+1
						// = 5 steps of 18°.
						double totaltheta = anglebetweenvectors(element_endtangent_list[n], element_starttangent_list[n]);

						double stepnumber = Math.Ceiling(offset_dist * totaltheta / dist_inc) + 1;
						double dtheta = totaltheta / stepnumber;
						for (double theta = dtheta; theta < totaltheta; theta = theta + dtheta)
						{
							sample_point_list.Add(element_startpoint_list[n]);
							// Normals start from the start tangent's left normal and turn
							// clockwise by theta toward the end tangent's left normal, which is
							// emitted after the loop.
							normal_vector_list.Add(pointrotation(element_starttangent_list[n], Math.PI / 2 - theta));
							point_source_list.Add(n);
						}
						sample_point_list.Add(element_endpoint_list[n]);
						normal_vector_list.Add(pointrotation(element_endtangent_list[n], Math.PI / 2));
						point_source_list.Add(n);
					}
					else
					{
						double multiplier;

						if (isleft) {
							// The spacing is scaled by R/(R + offset_dist) on the side where the
							// offset path runs outside the arc, so points there stay about
							// dist_inc apart: R 10, offset 2, dist_inc 1 gives 0.833 on the arc
							// and 1 at radius 12.
							multiplier = element_radius_list[n] / (element_radius_list[n] + offset_dist);
						} else {
							multiplier = 1;
						}

						pointlist = arcsegmentation(2, element_startpoint_list[n], element_endpoint_list[n], element_origopoint_list[n], multiplier * dist_inc);

						for (int m = 0; m < pointlist.Count; m++)
						{

							sample_point_list.Add(pointlist[m]);
							// The outward unit radius is the left normal of clockwise travel.
							normal_vector_list.Add(vectornormalize(vectorminus(pointlist[m], element_origopoint_list[n])));
							point_source_list.Add(n);
						}

					}
				}
				else
				{
					// Types other than 1 and 2 land here and are treated as type 3; zero radius
					// marks an inserted corner.
					if (element_radius_list[n] == 0)
					{
						double totaltheta = anglebetweenvectors(element_endtangent_list[n], element_starttangent_list[n]);

						// For a counterclockwise corner totaltheta is negative, so the step count
						// negates it and theta runs downward from −dtheta while above totaltheta,
						// turning the normals counterclockwise.
						double stepnumber = Math.Ceiling(-offset_dist * totaltheta / dist_inc) + 1;
						double dtheta = -totaltheta / stepnumber;
						for (double theta = -dtheta; theta > totaltheta; theta = theta - dtheta)
						{
							sample_point_list.Add(element_startpoint_list[n]);
							normal_vector_list.Add(pointrotation(element_starttangent_list[n], Math.PI / 2 - theta));
							point_source_list.Add(n);
						}

						sample_point_list.Add(element_endpoint_list[n]);
						normal_vector_list.Add(pointrotation(element_endtangent_list[n], Math.PI / 2));
						point_source_list.Add(n);

					}
					else
					{
						double multiplier;
						if (isleft) {
							multiplier = 1;
						} else {
							// For type 3 travel the outward side is the right side, so the scaling
							// applies when isleft is false.
							multiplier = element_radius_list[n] / (element_radius_list[n] + offset_dist);
						}
						pointlist = arcsegmentation(3, element_startpoint_list[n], element_endpoint_list[n], element_origopoint_list[n], multiplier * dist_inc);

						for (int m = 0; m < pointlist.Count; m++)
						{

							sample_point_list.Add(pointlist[m]);
							// The inward unit radius is the left normal of counterclockwise
							// travel.
							normal_vector_list.Add(vectornormalize(vectorminus(element_origopoint_list[n], pointlist[m])));
							point_source_list.Add(n);
						}

					}
				}
			}

			return new samplepointsdata() {
				xsample_point_list = sample_point_list,
				xnormal_vector_list = normal_vector_list,
				xpoint_source_list = point_source_list
			};
		}



	}
}
