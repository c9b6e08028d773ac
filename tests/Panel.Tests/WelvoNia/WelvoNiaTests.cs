using System;
using WelvoNia;
using Xunit;

namespace Panel.Tests.WelvoNiaTests
{
    public class WelvoNiaTests
    {
        // A DXF spline (degree 2, control points (0,0) (5,10) (10,0), clamped knots) turns into line points
        // that start and end at its ends and lie on its curve y = 2x - x^2/5.
        [Fact]
        public void Spline_TurnsIntoLinePointsOnTheCurve()
        {
            var ctrl = new[]
            {
                new DxfSplineConvert.t_xyz(0, 0, 0), new DxfSplineConvert.t_xyz(5, 10, 0), new DxfSplineConvert.t_xyz(10, 0, 0),
            };
            double[] knots = { 0, 0, 0, 1, 1, 1 };
            int maxLen = 200;
            var result = new DxfSplineConvert.t_xyz[maxLen + 1];

            int n = new DxfSplineConvert().SplineToLines(8, 2, knots.Length, ctrl.Length, knots, ctrl, ref maxLen, ref result, 0.01);

            Assert.InRange(n, 3, 200);
            Assert.Equal(0.0, result[0].x, 6);
            Assert.Equal(0.0, result[0].y, 6);
            Assert.Equal(10.0, result[n - 1].x, 6);
            Assert.Equal(0.0, result[n - 1].y, 6);
            for (int i = 0; i < n; i++)
                Assert.Equal(2 * result[i].x - result[i].x * result[i].x / 5, result[i].y, 6);
        }

        // The same converter given a second spline (degree 1, control points (0,10) (10,0)) after the first turns the
        // second into its line, from (0,10) to (10,0).
        [Fact]
        public void SecondSpline_IsTurnedIntoItsOwnLinePoints()
        {
            var converter = new DxfSplineConvert();
            int maxLen = 200;
            var result = new DxfSplineConvert.t_xyz[maxLen + 1];
            var ctrl = new[] { new DxfSplineConvert.t_xyz(0, 0, 0), new DxfSplineConvert.t_xyz(5, 10, 0), new DxfSplineConvert.t_xyz(10, 0, 0) };
            converter.SplineToLines(8, 2, 6, ctrl.Length, new double[] { 0, 0, 0, 1, 1, 1 }, ctrl, ref maxLen, ref result, 0.01);

            var line = new[] { new DxfSplineConvert.t_xyz(0, 10, 0), new DxfSplineConvert.t_xyz(10, 0, 0) };
            int n = converter.SplineToLines(8, 1, 4, line.Length, new double[] { 0, 0, 1, 1 }, line, ref maxLen, ref result, 0.01);

            Assert.InRange(n, 2, 200);
            Assert.Equal(10.0, result[0].y, 6);
            Assert.Equal(10.0, result[n - 1].x, 6);
            for (int i = 0; i < n; i++)
                Assert.Equal(10.0, result[i].x + result[i].y, 6);
        }

        // A DXF spline given by its two fit points (0,10) and (10,0) is the straight line between them.
        [Fact]
        public void FitSplineOfTwoPoints_IsTheLineBetweenThem()
        {
            var fit = new[] { new DxfSplineConvert.t_xyz(0, 10, 0), new DxfSplineConvert.t_xyz(10, 0, 0) };
            int maxLen = 200;
            var result = new DxfSplineConvert.t_xyz[maxLen + 1];

            int n = new DxfSplineConvert().SplineToLines(8, fit.Length, fit, ref maxLen, ref result, 0.01);

            Assert.InRange(n, 2, 200);
            Assert.Equal(0.0, result[0].x, 6);
            Assert.Equal(10.0, result[0].y, 6);
            Assert.Equal(10.0, result[n - 1].x, 6);
            Assert.Equal(0.0, result[n - 1].y, 6);
            for (int i = 0; i < n; i++)
                Assert.Equal(10.0, result[i].x + result[i].y, 6);
        }
    }
}
