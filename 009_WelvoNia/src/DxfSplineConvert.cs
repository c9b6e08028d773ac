using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace WelvoNia
{
	public class DxfSplineConvert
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

		private double MIN(double x, double y)
		{
			return x < y ? x : y;
		}

		private double MAX(double x, double y)
		{
			return x > y ? x : y;
		}

		public struct t_xyz
		{
			public double x, y, z;

			public t_xyz(
							double xval,
							double yval,
							double zval)
			{
				x = xval;
				y = yval;
				z = zval;
			}

			/** 長さを返す
				@return Length
			 */
			public double length()
			{
				return Math.Sqrt(x * x + y * y + z * z);
			}

			/** 線分--点間距離を求める
				@param v 点
				@return 距離
			 */
			public double distance(t_xyz v)
			{
				double L = this * this;
				double t;
				double r;

				if (L == 0.0) return 0.0;

				t = this * v / L;
				v = v - this * t;
				r = v * v;
				if (1.0 < t) r += (t - 1.0) * (t - 1.0) * L;
				else if (t < 0.0) r += t * t * L;
				return Math.Sqrt(r);
			}

			public static t_xyz operator -(t_xyz v1, t_xyz v2)
			{
				return (new t_xyz(v1.x - v2.x, v1.y - v2.y, v1.z - v2.z));
			}

			public static t_xyz operator +(t_xyz v1, t_xyz v2)
			{
				return (new t_xyz(v1.x + v2.x, v1.y + v2.y, v1.z + v2.z));
			}

			public static t_xyz operator *(t_xyz v1, double d)
			{
				return (new t_xyz(v1.x * d, v1.y * d, v1.z * d));
			}

			public static double operator *(t_xyz v1, t_xyz v2)
			{
				return (v1.x * v2.x + v1.y * v2.y + v1.z * v2.z);
			}
		};

		/**
			 係数の 2 分木リスト
		*/
		private struct SplineFunc
		{
			public int degree;               // 曲線の次数
			public int knotNum;              // ノットの個数
			public int ctrlNum;              // 制御点の個数
			public double[] knots;           // ノット
			public t_xyz[] ctrlPnts;          // 制御点
			public double[][][] func;          // 制御点にかかる係数

			public SplineFunc(int degree)
			{
				this = new SplineFunc();
				degree = 0;
				knotNum = 0;
				ctrlNum = 0;
				knots = new double[MAX_SPLINE_KNOT];
				ctrlPnts = new t_xyz[MAX_SPLINE_CTRL];
				func = new double[MAX_SPLINE_KNOT][][];
				for (int j = 0; j < func.Length; j++)
				{
					func[j] = new double[MAX_SPLINE_DEG + 1][];
					for (int i = 0; i < MAX_SPLINE_DEG + 1; i++)
					{
						func[j][i] = new double[MAX_SPLINE_DEG + 1];
					}
				}
			}
		};
		private SplineFunc splineFunc = new SplineFunc(0);

		public DxfSplineConvert()
		{

		}

		/**	n 次の方程式 m.x=v を解く m と v が返る、解が返る

			@param ipm     [i/o] 過程式の係数行列
			@param ipv     [i/o] 過程式の右辺の列ベクトル
			@param n       [i] 解く次数
			@return エラー
		 */
		private int SolveLinEq(ref double[] m, ref t_xyz[] v, int n)
		{
			int I = 2;
			int k, l;
			double c, d;

			for (k = 0; k < n; k++)
			{
				int km = k * n;

				/* 最大係数を求める */
				/* 最大係数と 0 要素から c, d を求める　 */
				int pivot = k;
				double c1 = m[km + k];
				double c2 = c1;

				for (l = k + 1; l < n; l++)
				{
					double tmp = m[l * n + k];
					if (Math.Abs(c2) < Math.Abs(tmp))
					{
						pivot = l;
						c2 = tmp;
					}
				}

				/* 0 検査 */
				if (Math.Abs(c2) < 1e-8) return -1;

				/* 行の入れ替え */
				int pm = pivot * n;
				if (c1 * c2 < 0)
				{
					c = 1.0 / (c1 - c2);
					d = -c;
				}
				else
				{
					d = c = 1.0 / (c1 + c2);
				}

				for (l = k; l < n; l++)
				{
					m[l + km] = m[l + km] * c + m[l + pm] * d;
				}
				v[k + I] = v[k + I] * c + v[pivot + I] * d;

				/* y_k = 1; */
				for (pivot = 0; pivot < n; pivot++)
					if (k != pivot)
					{
						/* y_pivot == 0 */
						pm = pivot * n;
						c1 = m[k + pm];
						for (l = k; l < n; l++)
							m[l + pm] -= m[l + km] * c1;
						v[pivot + I] -= v[k + I] * c1;
					}
			}
			return 0;
		}

		/**	ノットから係数の 2 分木リストを作成する

			@param degree  [i] 曲線の次数
			@param knotNum [i] いんノット数
			@param knots   [i] ノット
		 */
		private void CalcSplineFunc(int degree, int knotNum, double[] knots)
		{
			int i, j, k;

			/* ノットをコピーする */
			splineFunc.degree = degree;
			splineFunc.knotNum = knotNum;
			knots.CopyTo(splineFunc.knots, 0);

			/* 制御点にかかる係数 0 次式リスト作成 */
			for (i = 0; i < knotNum - 1; i++)
			{
				for (j = 0; j <= MAX_SPLINE_DEG; j++)
					Array.Clear(splineFunc.func[i][j], 0, MAX_SPLINE_DEG + 1);
				splineFunc.func[i][0][0] = 1.0;
			}

			/* 制御点にかかる係数リスト作成 */
			for (k = 1; k <= degree; k++)
			{
				for (i = 0; i + k < knotNum; i++)
				{
					double kp, kp0, kp1, kp1_0;

					kp0 = knots[i];
					kp1 = knots[i + k];
					kp1 = kp0 < kp1 ? 1.0 / (kp1 - kp0) : 0.0;

					kp = kp1_0 = 0.0;
					if (i + k + 1 < knotNum)
					{
						kp = knots[i + k + 1];
						kp1_0 = knots[i + 1];
						kp1_0 = kp1_0 < kp ? 1.0 / (kp - kp1_0) : 0.0;
					}

					/* 制御点で場合分け */
					for (j = 0; j <= k && i + j < knotNum; j++)
					{
						double[] f = splineFunc.func[i][j];
						int m;
						/* 関係する 0 次式を一次式に上げる */
						for (m = k; 0 <= m; m--)
						{
							f[m] *= -kp0 * kp1;
							if (0 < m) f[m] += f[m - 1] * kp1;
						}

						if (0 < j && 0 < kp1_0)
						{
							/* 次の次数に関係する分 */
							for (m = k; 0 <= m; m--)
							{
								f[m] += splineFunc.func[i + 1][j - 1][m] * kp * kp1_0;
								if (0 < m)
									f[m] -= splineFunc.func[i + 1][j - 1][m - 1] * kp1_0;
							}
						}
					}
				}
			}
		}

		/**	曲線内 t の位置の重み付き係数を計算する

			@param sp      [i] 制御点番号
			@param t       [i] t の位置
			@return 重み付き係数
		 */
		private double CalcSplineVal(int spNum, double t)
		{
			int k = -1;
			double c;

			for (int i = 0; i + 1 < splineFunc.knotNum && splineFunc.knots[i] <= t; i++)
			{
				if (t <= splineFunc.knots[i + 1] && splineFunc.knots[i] != splineFunc.knots[i + 1])
				{
					k = i;
					break;
				}
			}

			k -= spNum;
			if (k < 0 || splineFunc.degree < k) return 0.0;

			c = 0.0;
			for (int i = splineFunc.degree; 0 <= i; i--)
			{
				c = c * t + splineFunc.func[spNum][k][i];
			}
			return c;
		}

		/**	曲線内 t の位置の座標を計算する

			@param t       [i] t の位置
			@return 座標
		 */
		private t_xyz CalcSplineVal(double t)
		{
			int i;
			int j;
			double k;
			int l;

			t = Math.Min(Math.Max(t, splineFunc.knots[0]), splineFunc.knots[splineFunc.knotNum - 1]);

			var point = new t_xyz(0, 0, 0);

			l = -1;
			for (i = 0; i + 1 < splineFunc.knotNum && splineFunc.knots[i] <= t; i++)
			{
				if (t <= splineFunc.knots[i + 1] && splineFunc.knots[i] != splineFunc.knots[i + 1])
				{
					l = i;
					break;
				}
			}

			if (l < 0) return point;

			for (i = 0; i < splineFunc.ctrlNum; i++)
			{
				j = l - i;
				if (0 <= j && j <= splineFunc.degree)
				{
					k = 0.0;
					for (int m = splineFunc.degree; 0 <= m; m--)
					{
						k = k * t + splineFunc.func[i][j][m];
					}
					point += splineFunc.ctrlPnts[i] * k;
				}
			}
			return point;
		}

		/**	スプラインの計算の初期化
			システム情報の系列の初期化を行います

			@param flag    [i] 制御点の重みを使用する場合は 1
			@param degree  [i] 曲線の次数
			@param knotNum [i] ノット数
			@param ctrlNum [i] 制御点数
			@param knots   [i] ノット列
			@param ctrlPnts[i] 制御点の座標
			@return エラー 0 正常 not 0: エラー
		 */
		private int SplineCalcInit(
							int flag,
							int degree,
							int knotNum,
							int ctrlNum,
							double[] knots,
							t_xyz[] points)
		{
			if ((flag & (1 | 2 | 4)) == 7) return -1;
			if (degree < 1 || MAX_SPLINE_DEG < degree) return -2;
			if (knotNum < 2 || MAX_SPLINE_KNOT < knotNum) return -3;
			if (ctrlNum < 1 || MAX_SPLINE_CTRL < ctrlNum) return -4;

			/* ノットの昇順を検査 */
			for (int i = 1; i < knotNum; i++)
			{
				if (knots[i] < knots[i - 1]) return -5;

				if (knots[i] < knots[i - 1] + 0.000001)
					knots[i] = knots[i - 1];
			}

			/* 曲線の計算をしやすくするためのパラメータを作成する */
			CalcSplineFunc(degree, knotNum, knots);
			splineFunc.ctrlNum = ctrlNum;
			points.CopyTo(splineFunc.ctrlPnts, 0);

			return 0;
		}

		/**	スプラインの計算の初期化 データフィッティング用
			システム情報の系列の初期化を行います

			@param flag    [i] スプライン曲線計算の初期化の制御情報
			@param fitNum  [i] フィッティングを行う点の数
			@param fitPnts [i] フィッティングを行う座標
			@return エラー 0 正常 not 0: エラー
		 */
		private int SplineCalcInit(
							int flag,
							int fitNum,
							t_xyz[] points)
		{
			int degree = 3;
			int knotNum = fitNum + 2 * degree;
			int ctrlNum = fitNum + 2;

			if ((flag & (1 | 2 | 4)) == 7) return -1;
			if (degree < 1 || MAX_SPLINE_DEG < degree) return -2;
			if (fitNum < 2 || MAX_SPLINE_KNOT < knotNum) return -3;
			if (ctrlNum < 1 || MAX_SPLINE_CTRL < ctrlNum) return -4;

			/* ノットの初期値 */
			double[] knots = splineFunc.knots;
			knots[degree] = 0.0;

			for (int i = 1; i < fitNum; i++)
			{
				knots[degree + i] = knots[degree + i - 1] + (points[i] - points[i - 1]).length();
			}

			/* ノットを正規化 */
			for (int i = 0; i < knotNum; i++)
			{
				if (i < degree)
					knots[i] = 0.0;
				else if (degree + fitNum <= i)
					knots[i] = 1.0;
				else
					knots[i] /= knots[degree + fitNum - 1];
			}

			/* 始点・終点で関係あるパラメータ */
			double l = ((knots[degree + 2] != 0.0) ? (knots[degree + 1] / (knots[degree + 1] + knots[degree + 2])) : 0.5);
			double m = ((1.0 - knots[degree + fitNum - 3] != 0.0) ? ((1.0 - knots[degree + fitNum - 2]) / (2.0 - knots[degree + fitNum - 2] - knots[degree + fitNum - 3])) : 0.5);

			CalcSplineFunc(degree, knotNum, knots);

			/* 連立方程式を解く */
			int eqn = fitNum - 2;
			double[] A = new double[eqn * eqn];
			{
				for (int i = 0; i < eqn; i++)
				{
					for (int j = 0; j < eqn; j++)
					{
						A[i * eqn + j] = CalcSplineVal(j + 2, knots[i + degree + 1]);
					}
				}

				/* 行列 [A] とベクトル [c] を作成 */
				splineFunc.ctrlNum = ctrlNum;
				var ctrlPnts = splineFunc.ctrlPnts;

				for (int i = 0; i < eqn; i++)
				{
					double c1 = CalcSplineVal(1, knots[i + degree + 1]);
					double c2 = CalcSplineVal(fitNum, knots[i + degree + 1]);

					A[i * eqn] += l * c1;
					A[i * eqn + eqn - 1] += m * c2;

					ctrlPnts[i + 2] = points[i + 1] - points[0] * ((1.0 - l) * c1)
								- points[fitNum - 1] * ((1.0 - m) * c2);
				}

				if (SolveLinEq(ref A, ref ctrlPnts, eqn) != 0)
				{
					return -8;
				}
			}
			/* 境界部分の制御点計算 */
			splineFunc.ctrlPnts[0] = points[0];
			splineFunc.ctrlPnts[ctrlNum - 1] = points[fitNum - 1];
			if (fitNum == 2)
				splineFunc.ctrlPnts[2] = (points[1] * (1.0 - m) + points[0] * (m * (1.0 - l))) * (1.0 / (1.0 - m * l));

			splineFunc.ctrlPnts[1] = splineFunc.ctrlPnts[0] * (1.0 - l) + splineFunc.ctrlPnts[2] * l;
			splineFunc.ctrlPnts[ctrlNum - 2] = splineFunc.ctrlPnts[ctrlNum - 1] * (1.0 - m) + splineFunc.ctrlPnts[ctrlNum - 3] * m;

			return 0;
		}

		/**	スプラインの計算
			一度、スプラインの計算の初期化を行いシステムの情報を正しくしていなければならない
			ユーザもいらんがスプラインの計算を行います

			@param oResult [o] 結果座標系列
			@param resultLen [o] 結果座標系列の数
			@return エラー 0 正常 not 0: エラー
		 */
		private int SplineToLines(int resultMaxLen, t_xyz[] oResult, double precision)
		{
			if (splineFunc.knotNum < 1) return -1;

			int resultCount = 0;    // oResult

			/* 曲線定義の始点終点 */
			int pathNum = resultMaxLen + 1;

			double t0 = splineFunc.knots[0];
			double tU = (splineFunc.knots[splineFunc.knotNum - 1] - t0) / (pathNum - 1);
			if (resultMaxLen <= 1) return 0;

			/* 座標列を定義 */
			t_xyz[] pathPoints = new t_xyz[pathNum];
			for (int i = 0; i < pathNum; i++)
			{
				pathPoints[i] = CalcSplineVal((i * tU) + t0);
			}

			oResult[resultCount++] = pathPoints[0];

			// 始点側から除く
			int pathEnd = pathNum - 1;
			var s1 = pathPoints[pathEnd];
			int pathOld = pathEnd - 2;

			for (; pathOld >= 0; pathOld--)
			{
				var s0 = pathPoints[pathOld] - s1;

				int pathNew;
				for (pathNew = pathEnd - 1; pathOld < pathNew; pathNew--)
				{
					double d = s0.distance(pathPoints[pathNew] - s1);
					if (precision < d) break;
				}
				if (pathOld < pathNew) break;
			}

			int skipCount = pathOld + 1; // 始点側で除く点の数

			// 終点側から除く
			for (int pathOld1 = 0; pathOld1 < skipCount; pathOld1 = pathEnd)
			{
				int pathNew;
				var s0 = pathPoints[pathOld1];
				pathEnd = pathOld1 + 2;

				for (; pathEnd < pathNum; pathEnd++)
				{
					s1 = pathPoints[pathEnd] - s0;
					for (pathNew = pathEnd - 1; pathOld1 < pathNew; pathNew--)
					{
						double d = s1.distance(pathPoints[pathNew] - s0);
						if (precision < d) break;
					}
					if (pathOld1 < pathNew) break;
				}

				pathEnd--;
				if (skipCount < pathEnd) pathEnd = (pathEnd + skipCount) / 2;

				oResult[resultCount++] = pathPoints[pathEnd];
				if (resultMaxLen <= resultCount) return resultCount;
			}
			oResult[resultCount++] = pathPoints[pathNum - 1];

			return resultCount;
		}

		/**	スプラインの計算

			flag   [i] 制御点の重みを使用する場合は 1
			degree  [i] 曲線の次数
			knotNum [i] ノット数
			ctrlNum [i] 制御点数
			knots   [i] ノット列
			ctrlPnts[i] 制御点の座標
			resultLen [i] 結果座標系列の数
			oResult [o] 結果座標系列
			@return エラー 0 正常 not 0: エラー
		 */
		private int SplineCalc(
						int flag,
						int degree,
						int knotNum,
						int ctrlNum,
						double[] knots,
						t_xyz[] points,
						int resultLen,
						t_xyz[] oResult
						)
		{
			if (resultLen < 2 || MAX_SPLINE_LEN < resultLen) return -6;
			int err = SplineCalcInit(flag, degree, knotNum, ctrlNum, knots, points);
			if (err > 0) return err;

			/* 曲線定義の始点終点 */
			double t0 = splineFunc.knots[0];
			double tU = (splineFunc.knots[splineFunc.knotNum - 1] - t0) / (resultLen - 1);

			for (int i = 0; i <= resultLen - 1; i++)
			{
				oResult[i] = CalcSplineVal((tU * i) + t0);
			}
			return 0;
		}

		/**	スプラインの計算 データフィッティング用

			@param flag    [i] スプライン曲線計算の制御情報,
			@param fitNum  [i] フィッティングを行う点の数
			@param fitPnts [i] フィッティングを行う座標
			@param resultLen [i] 結果座標系列の配列の大きさ
			@param oResult [o] 結果座標系列
			@return エラー 0 正常 not 0: エラー
		 */
		private int SplineCalc(
							int flag,
							int fitNum,
							t_xyz[] points,
							int resultLen,
							t_xyz[] oResult)
		{
			if (resultLen < 2 || MAX_SPLINE_LEN < resultLen) return -6;
			int err = SplineCalcInit(flag, fitNum, points);
			if (err > 0) return err;

			/* 曲線定義の始点終点 */
			double tU = 1.0 / (resultLen - 1);

			for (int i = 0; i <= resultLen - 1; i++)
				oResult[i] = CalcSplineVal(tU * i);
			return 0;
		}

		/**	スプラインの計算
			スプラインの計算を行います 呼ぶたびに入力からスプラインの計算を初期化してから解きます

			@param flag    [i] 制御点の重みを使用する場合は 1
			@param degree  [i] 曲線の次数
			@param knotNum [i] ノットの数
			@param ctrlNum [i] 制御点の数
			@param knots   [i] ノット列
			@param ctrlPnts[i] 制御点の座標
			@param resultLen [i] oResultのサイズ
			@param oResult [o] 結果座標系列
			@return エラー 0 正常 not 0: エラー
		 */
		public int SplineToLines(
						int flag,
						int degree,
						int knotNum,
						int ctrlNum,
						double[] knots,
						t_xyz[] points,
						ref int resultMaxLen,
						ref t_xyz[] oResult,
						double precision)
		{
			int err = SplineCalcInit(flag, degree, knotNum, ctrlNum, knots, points);
			if (err != 0)
				return err;
			return SplineToLines(resultMaxLen, oResult, precision);
		}

		/**	スプラインの計算 データフィッティング用
			スプラインの計算を行います 呼ぶたびに入力からスプラインの計算を初期化してから解きます

			@param flag      [i] 制御点の重みを使用する場合は 1
			@param fitNum    [i] フィッティングを行う点の数
			@param fitPnts   [i] フィッティングを行う座標
			@param resultLen [i] oResultのサイズ
			@param oResult   [o] 結果座標系列
			@return エラー 0 正常 not 0: エラー
		 */
		public int SplineToLines(
							int flag,
							int fitNum,
							t_xyz[] points,
							ref int resultMaxLen,
							ref t_xyz[] oResult,
							double precision)
		{
			int err = SplineCalcInit(flag, fitNum, points);
			if (err != 0)
				return err;
			return SplineToLines(resultMaxLen, oResult, precision);
		}
	}
}
