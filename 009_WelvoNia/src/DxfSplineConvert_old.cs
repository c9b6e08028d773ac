/*
 * Samples a B-spline, given by degree, knots and control points, at 1025 evenly spaced parameters,
 * then thins that polyline so that every kept chord stays within precision of the samples it
 * skips. SplineToLines drives the work: it has SplineCalc fill a fresh buffer, then runs a
 * backward pass from the end sample and a greedy forward pass from the start. SplineBuf is shared
 * scratch for basis values and is overwritten on each call.
 */
using System.Windows.Forms;

namespace WelvoNia
{
	public class DxfSplineConvert_old
	{
		public static double minSplineTol = 2.5e-3;
		private static int MAX_SPLINE_LEN = 1025;
		private static int MAX_SPLINE_DEG = 5;
		private static int MAX_SPLINE_KNOT = 64;
		private static int MAX_SPLINE_CTRL = 64;
		private int MIN(int x, int y)
		{
			return x >= y ? y : x;
		}

		/// <summary>
		/// One row per degree level and one column per sample except the last, which SplineCalc
		/// sets directly.
		/// </summary>
		private double[][] SplineBuf = new double[MAX_SPLINE_DEG + 1][];

		public DxfSplineConvert_old()
		{
			for (int n = 0; n < SplineBuf.Length; n++)
			{
				SplineBuf[n] = new double[MAX_SPLINE_LEN - 1];
			}

		}

		/**	指定個数の配列に直す

			@param flag    [i] 制御点の重みを使用する場合は 1
			@param degree  [i] 曲線の次数
			@param knotNum [i] ノット数
			@param ctrlNum [i] 制御点数
			@param knots   [i] ノット列
			@param ctrlPnts[i] 制御点の座標
			@param oResult [o] 結果座標系列
			@return エラー 0 正常 not 0: エラー
		 */
		public int SplineToLines(
						int flag,
						int degree,				// 曲線の次数
						int knotNum,
						int ctrlNum,		// 制御点の数
						double[] knots,				// ノット列
						DxfSplineConvert.t_xyz[] points,                             // 制御点列
						ref int resultMaxLen,                                     // outBuf の大きさ(要素の数)
						ref DxfSplineConvert.t_xyz[] oResult,
						double precision)
		{
			int result = 0;	// oResult
			// SplineCalc never changes resultLen, so the curve is always sampled at 1025 points.
			int pathNum = MAX_SPLINE_LEN;
			// A new array starts zeroed, and SplineCalc adds weighted control points onto
			// oResult[k], so each sample sums from zero.
			var pathPoints = new DxfSplineConvert.t_xyz[pathNum];
			int err = SplineCalc(
							flag, degree, knotNum, ctrlNum, knots, points, ref pathNum, ref pathPoints);

			var s0 = new DxfSplineConvert.t_xyz();
			var s1 = new DxfSplineConvert.t_xyz();
			if (err != 0)
				result = err;
			else
			{
				if (resultMaxLen <= 1)
				{
					result = 0;
				}
				else
				{
					int s;
					int p0;

					oResult[result++] = pathPoints[0];

					// 始点側から除く
					int p2 = pathNum - 1;
					// p1 walks backward and stops at the first chord to the last sample that
					// misses some in-between sample by more than precision; if none misses, p1
					// ends at -1 and only the two end samples are output.
					int p1 = p2 - 2;

					s1 = pathPoints[p2];
					for (; p1 >= 0; p1--)
					{
						s0 = pathPoints[p1] - s1;
						for (p0 = p2 - 1; p1 < p0; p0--)
						{
							double d = s0.distance(pathPoints[p0] - s1);
							if (precision < d) break;
						}
						if (p1 < p0) break;
					}

					int r = p1 + 1; /** リストの始点側で除く点の数 */

					// 終点側から除く
					for (s = 0; s < r; s = p2)
					{/* p2 = 除いて終わった末尾 */
						s0 = pathPoints[s];
						for (p2 = s + 2; p2 < pathNum; p2++)
						{
							s1 = pathPoints[p2] - s0;
							for (p0 = p2 - 1; s < p0; p0--)
							{
								double d = s1.distance(pathPoints[p0] - s0);
								if (precision < d)
									break;
							}
							if (s < p0) break;
						}
						p2--;
						// When the greedy run passes the limit r, the kept point is pulled halfway
						// toward it: p2 = 900 and r = 100 give 500.
						if (r < p2) p2 = (p2 + r) / 2;
						oResult[result++] = pathPoints[p2];
						if (resultMaxLen <= result)
						{
							// A full oResult ends the pass here, before the end sample is added.
							return 0; // err_buffover
						}
					}
					oResult[result++] = pathPoints[pathNum - 1];
				}
			}
			// This is the negative code from SplineCalc, 0 when resultMaxLen is 1 or less, or else
			// the number of points written.
			return result;
		}

		/**	スプラインの計算

			flag   [i] 制御点の重みを使用する場合は 1,
			degree  [i] 曲線の次数,
			knotNum [i] ノット数,
			ctrlNum [i] 制御点数,
			knots   [i] ノット列,
			ctrlPnts[i] 制御点の座標,
			resultLen [i] 結果座標系列の数,
			oResult [o] 結果座標系列

			@return エラー 0 正常 not 0: エラー
		 */
		private int SplineCalc(
						int flag,
						int degree,
						int knotNum,
						int ctrlNum,
						double[] knots,
						DxfSplineConvert.t_xyz[] points,
						ref int resultLen,
						ref DxfSplineConvert.t_xyz[] oResult
						)
		{
			int i;
			double knot0;
			double knotU;

			/* 制御変数の検査 */
			if ((flag & (1 | 2 | 4)) == 7) return -1;
			if (degree < 1 || MAX_SPLINE_DEG < degree) return -2;
			if (knotNum < 2 || MAX_SPLINE_KNOT < knotNum) return -3;
			if (ctrlNum < 1 || MAX_SPLINE_CTRL < ctrlNum) return -4;

			/* ノットの昇順を検査 */
			for (i = 1; i < knotNum; i++)
			{
				if (knots[i] < knots[i - 1]) return -5;
			}

			/* 配列の大きさを検査 */
			if (resultLen < 2 || MAX_SPLINE_LEN < resultLen) return -6;

			/* 曲線定義の始点終点 */
			knot0 = knots[0];
			knotU = knots[knotNum - 1];

			/* SplineBuf[0][k] = 1.0 */
			for (i = 0; i < resultLen - 1; i++)
			{
				// The degree-0 basis starts at 1 for every sample. The higher rows are cleared
				// because the recursion reads each row before writing it.
				SplineBuf[0][i] = 1.0;
				for (int n = 1; n < SplineBuf.Length; n++) SplineBuf[n][i] = 0.0;
			}
			for (i = 1; i <= degree; i++)
			{	/* 曲線補間 */
				int j = 0;
				bool cntflg = (i == degree);

				for (int k = 0; k < resultLen - 1; k++)
				{
					var point = oResult[k];
					// For example, k = 512 of 1025 samples with knots running from 0 to 1 gives u
					// = 0.5 and a knot value of 0.5.
					double u = k / (double)(resultLen - 1);	// u : 0.0 ~ 1.0

					double knot = knot0 * (1.0 - u) + knotU * u;

					// Within one degree pass j only moves forward, because knot grows with k.
					while (j + 1 < knotNum && knots[j + 1] <= knot)
						j++;	// 重みによる 2 項係数が 0 でないものを検索

					int l;
					// l runs downward so that SplineBuf[l - 1][k] still holds the previous
					// degree's value when level l is computed.
					for (l = i; 0 <= l; l--)
					{	/* コントロールポイントの係数を求める */
						int t = j - l;
						if (0 <= t)
						{
							double c = SplineBuf[l][k];	/* コントロールポイント係数 */
							double c0 = 0 < l ? SplineBuf[l - 1][k] : 0.0;
							// MIN clamps the span end to the last knot. A zero-width span leaves
							// v0 or v1 at 0, so no division by zero happens.
							double v0 = (t < knotNum ? knots[MIN(t + i, knotNum - 1)] - knots[t] : 0.0);
							if (v0 != 0.0) v0 = (knot - knots[t]) / v0;
							double v1 = (t + 1 < knotNum
									? knots[MIN(t + 1 + i, knotNum - 1)] - knots[t + 1] : 0.0);
							if (v1 != 0.0) v1 = (knots[MIN(t + 1 + i, knotNum - 1)] - knot) / v1;
							c = c * v0 + c0 * v1;
							SplineBuf[l][k] = c;

							// Control points are summed only on the final degree pass, and t <
							// ctrlNum skips basis terms that have no control point.
							if (cntflg && t < ctrlNum)
							{
								// 折れ線のコントロールポイントを求める
								point = point + points[t] * c;
								oResult[k] = point;
							}
						}
					}
				}
			}

			/* 最後の部分のみ代入する */
			oResult[resultLen - 1] = points[ctrlNum - 1];	// endン点

			return 0;
		}

	}
}
