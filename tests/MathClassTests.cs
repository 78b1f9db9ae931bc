/*
 * Unit tests for MathClass: the two input checks, the double and decimal iteration steps, the
 * complex power, product and quotient helpers, the Newton step, asin2, Scene_Update's choices from
 * MathData.rand and the colour table's range. Inputs go in through static MathData fields and
 * results are read back from them.
 */
using System;
using System.Linq;
using Xunit;

namespace Fractal.Tests
{
    // MathClass 的規則。
    public class MathClassTests
    {
        [Theory]
        [InlineData("12", true)]
        [InlineData("10", false)]
        [InlineData("1", false)]
        [InlineData("", false)]
        [InlineData("3a", false)]
        public void IsIterTimesWantsDigitsWithOneFrom2To9(string text, bool expected)
        {
            // "12" passes through its digit 2, while "10" and "1" hold only 0 and 1, and "3a" has
            // a non-digit.
            Assert.Equal(expected, MathClass.IsIterTimes(text));
        }

        [Theory]
        [InlineData("007", true)]
        [InlineData("0", false)]
        [InlineData("", false)]
        [InlineData("-5", false)]
        public void IsNaturalNumberWantsDigitsWithOneNonzero(string text, bool expected)
        {
            // Leading zeros are allowed once some digit is nonzero; a sign is not a digit, so "-5"
            // fails.
            Assert.Equal(expected, MathClass.IsNaturalNumber(text));
        }

        [Theory]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        [InlineData(5)]
        public void DecimalAndDoubleIterationGiveZToTheNPlusC(int n)
        {
            MathData.x0 = 0.3;
            MathData.y0 = -0.7;
            MathData.p = 0.25;
            MathData.q = 0.1;
            MathData.dec_x0 = 0.3m;
            MathData.dec_y0 = -0.7m;
            MathData.dec_p = 0.25m;
            MathData.dec_q = 0.1m;
            // Both steps must give z^n + (p, q) with z = 0.3 − 0.7i; for n = 2, z² = −0.40 −
            // 0.42i, so the result is −0.15 − 0.32i.
            MathClass.getNextIter(n);
            MathClass.dec_getNextIter(n);

            double zx, zy;
            MathClass.pow(0.3, -0.7, n, out zx, out zy);
            Assert.Equal(zx + 0.25, MathData.x, 12);
            Assert.Equal(zy + 0.1, MathData.y, 12);
            Assert.Equal(MathData.x, (double)MathData.dec_x, 12);
            Assert.Equal(MathData.y, (double)MathData.dec_y, 12);
        }

        [Fact]
        public void NewtonStepKeepsTheRootsOfUnity()
        {
            for (long n = 3; n <= 8; n++)
            {
                for (long k = 0; k < n; k++)
                {
                    double angle = 2 * Math.PI * k / n;
                    double x = 0, y = 0;
                    // Each n-th root of unity must come back unchanged to 9 places; n = 4, k = 1
                    // starts and ends at (0, 1).
                    MathClass.getNextPos(Math.Cos(angle), Math.Sin(angle), n, false, ref x, ref y);
                    Assert.Equal(Math.Cos(angle), x, 9);
                    Assert.Equal(Math.Sin(angle), y, 9);
                }
            }
        }

        [Fact]
        public void PowMulDivAndIntpowAgreeAboveTheSpecialCases()
        {
            double x = 0.6, y = 0.5;
            foreach (int n in new[] { 7, 9 })
            {
                double mx = 1, my = 0;
                for (int k = 0; k < n; k++)
                {
                    // Multiplying 1 by z n times gives z^n to compare with pow, and intpow of |z|
                    // to n must equal the modulus of that power.
                    MathClass.mul(mx, my, x, y, out mx, out my);
                }
                double px, py, lx, ly, dx = 0, dy = 0;
                MathClass.pow(x, y, n, out px, out py);
                Assert.Equal(mx, px, 12);
                Assert.Equal(my, py, 12);
                Assert.Equal(MathClass.intpow(Math.Sqrt(x * x + y * y), n), Math.Sqrt(px * px + py * py), 12);

                // z^n / z = z^(n-1)。
                MathClass.div(px, py, x, y, ref dx, ref dy);
                MathClass.pow(x, y, n - 1, out lx, out ly);
                Assert.Equal(lx, dx, 12);
                Assert.Equal(ly, dy, 12);
            }
        }

        [Fact]
        public void Asin2FindsEachQuadrant()
        {
            foreach (double[] z in new[] { new[] { 3.0, 4.0 }, new[] { -3.0, 4.0 }, new[] { -3.0, -4.0 }, new[] { 3.0, -4.0 } })
            {
                // The radius 5 is |3 ± 4i|; each quadrant must match Atan2, so (−3, −4) gives
                // about −2.214.
                Assert.Equal(Math.Atan2(z[1], z[0]), MathClass.asin2(z[0], z[1], 5.0), 12);
            }
        }

        [Theory]
        [InlineData(32000, 3, true, true, 3)]
        [InlineData(30001, 4, false, true, 2)]
        [InlineData(11, 3, false, false, 3)]
        public void SceneUpdateChoosesOrderFormAndSteps(int rand, long order, bool is3Ex, bool isTanRev, long steps)
        {
            MathData.rand = rand;
            // Rows: 32000 gives order 3 with both flags and 3 steps; 30001 gives order 4, only
            // m_isTanRev, 2 steps; 11 gives order 3, neither flag, 3 steps.
            MathClass.Scene_Update(0, 1.0);

            Assert.Equal(order, MathData.m_ExtractNumber);
            Assert.Equal(is3Ex, MathData.m_IsExtract3Ex);
            Assert.Equal(isTanRev, MathData.m_isTanRev);
            Assert.Equal(steps, MathData.m_iteratInc);
        }

        [Fact]
        public void ColourTableStaysFrom12To255()
        {
            MathClass.Creat_colorRound_table();

            // The entries are ulong and run from 12 up to exactly 255.
            Assert.Equal(12ul, MathData.colorRound_table.Min());
            Assert.Equal(255ul, MathData.colorRound_table.Max());
        }
    }
}
