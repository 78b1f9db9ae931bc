/*
 * Renders escape-time fractals and Newton-style root fractals into a new bitmap that replaces a
 * PictureBox's image, and checks digit strings used as settings. The drawing and helper methods
 * pass data through static MathData fields rather than parameters. Each draw loop writes the start
 * point and constant (x0, y0, p, q or their decimal twins), getNextIter or dec_getNextIter reads
 * them and writes x and y, and the loop reads those back. Every color comes from colorRound_table,
 * so Creat_colorRound_table must fill it before any draw. The Newton drawing also reads gains,
 * offsets, root count and step count that Scene_Update and CColorMoverInti write, so those need to
 * run first.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;

namespace Fractal
{
    // 分形數學學算的類別。
    public class MathClass
    {
        #region const

        /// <summary>
        /// Threshold below which mLog bends its input upward before taking the logarithm.
        /// </summary>
        const double eValue = 0.01;
        public const double PI = Math.PI;

        #endregion

        #region Public 靜態方法

        // 是否為迭代次數。
        public static bool IsIterTimes(string strNumber)
        {
            // Accepts only strings made of ASCII digits that contain at least one digit from 2 to
            // 9. The test looks at digits, not at the value, so "12" and "20" pass while "10",
            // "11" and the empty string fail.
            Regex notNumerical = new Regex("[^0-9]");//半型數字。
            Regex aboveTwo = new Regex("[2-9]");
            return !notNumerical.IsMatch(strNumber) && aboveTwo.IsMatch(strNumber);
        }

        // 是否為自然數。
        public static bool IsNaturalNumber(string strNumber)
        {
            // Accepts strings of ASCII digits that hold at least one nonzero digit, leading zeros
            // allowed. "007" passes; "000" and the empty string fail because the second pattern
            // finds no nonzero digit.
            Regex notNumerical = new Regex("[^0-9]");//半型數字。
            Regex nonZeroDigit = new Regex("0*[1-9][0-9]*");
            return !notNumerical.IsMatch(strNumber) && nonZeroDigit.IsMatch(strNumber);
        }

        // 彩色圖形朱莉亞型。
        public static void DrawColorfulJulia(PictureBox picBox)
        {
            // Each pixel becomes its own start point z0 = x0 + i·y0 on the plane spanned by
            // pmin..pmax and qmin..qmax. The constant c is read from MathData.p and q as they
            // stand, so callers set those before drawing.
            Bitmap apic = new Bitmap(MathData.presetWidth, MathData.presetHeight);
            Graphics graphicsNew = Graphics.FromImage(apic);
            graphicsNew.Clear(Color.White);
            graphicsNew.Dispose();

            // tempI is rand scaled by 100/RAND_MAX. Raised to each channel's rdmTimes power, it
            // gives that channel one fixed offset into the color table for the whole image.
            int tempI = (int)((double)MathData.rand / MathData.RAND_MAX * 100);
            // Plane width of one pixel: pmin -2 and pmax 2 over 400 pixels gives 0.01, so column
            // 100 sits at -1.
            double dp = ((double)MathData.pmax - (double)MathData.pmin) / MathData.presetWidth;
            double dq = ((double)MathData.qmax - (double)MathData.qmin) / MathData.presetHeight;
            // The loops start at w_left and w_top, but coordinates are still measured from column
            // zero. Skipped pixels keep the white fill instead of shifting the picture.
            for (int i = MathData.w_left; i < MathData.presetWidth; i++)
            {
                // Processes pending window messages once per column so the window keeps responding
                // during the render. Handlers that run here can change MathData fields for the
                // remaining columns.
                Application.DoEvents();
                for (int j = MathData.w_top; j < MathData.presetHeight; j++)
                {
                    MathData.x0 = (double)MathData.pmin + dp * i;
                    MathData.y0 = (double)MathData.qmin + dq * j;

                    // th ends as the step at which |z|² first passed m_deep, or m_Times - 1 if it
                    // never did, and it drives the color. If m_Times is zero or less, the body
                    // never runs and th keeps its value from the previous pixel.
                    for (int k = 0; k < MathData.m_Times; k++)
                    {	// 按照初始化的方法进行迭代。
                        // Reads x0, y0, p and q and writes the next point into x and y.
                        getNextIter(MathData.iterTimes);
                        
                        MathData.r = MathData.x * MathData.x + MathData.y * MathData.y;
                        // Feeding the new point back as x0, y0 makes the next getNextIter call
                        // continue from it.
                        MathData.x0 = MathData.x;
                        MathData.y0 = MathData.y;
                        MathData.th = k;
                        if (MathData.r > MathData.m_deep)
                        {	// 判斷繼續進行或中斷。
                            break;
                        }//退出

                        if (k >= MathData.m_Times)
                        {
                            k = (int)MathData.r;
                        }
                    }
                    int th1 = (int)MathData.th;

                    // Index = (offset from tempI + th·rMover + slider shift) mod
                    // csMaxColorRoundValue, so each extra escape step moves rMover entries along
                    // the table. For example, offset 10, th 3, rMover 5 and shift 0 give entry 25.
                    // All three channels use rMover here and differ only in their rdmTimes power.
                    MathData.red = (int)MathData.colorRound_table[(((int)intpow(tempI, MathData.rdmTimes_red) % MathData.csMaxColorRoundValue + th1 * MathData.rMover + MathData.trackBarColorMoverValue)) % MathData.csMaxColorRoundValue];
                    MathData.green = (int)MathData.colorRound_table[(((int)intpow(tempI, MathData.rdmTimes_green) % MathData.csMaxColorRoundValue + th1 * MathData.rMover + MathData.trackBarColorMoverValue)) % MathData.csMaxColorRoundValue];
                    MathData.blue = (int)MathData.colorRound_table[(((int)intpow(tempI, MathData.rdmTimes_blue) % MathData.csMaxColorRoundValue + th1 * MathData.rMover + MathData.trackBarColorMoverValue))% MathData.csMaxColorRoundValue];

                    // The table entries come from round_color, which keeps them within 0 to 255 as
                    // Color.FromArgb requires.
                    Color color = Color.FromArgb(MathData.red, MathData.green, MathData.blue);
                    apic.SetPixel(i, j, color);
                }//j
            }//i
            // The new bitmap is shown before the old one is disposed, so the control never holds a
            // disposed image. The ?. skips disposal when there was no earlier image.
            Image oldImage = picBox.Image;
            picBox.Image = apic;
            oldImage?.Dispose();
        }

        // 彩色圖形曼德博型。
        public static void DrawColorfulMandelbrot(PictureBox picBox)
        {
            // Same sweep as the Julia drawing with the roles swapped: each pixel supplies the
            // constant c = p + i·q and every orbit starts at zero. The shared p and q are left
            // holding the last pixel's value afterward.
            Bitmap apic = new Bitmap(MathData.presetWidth, MathData.presetHeight);
            Graphics graphicsNew = Graphics.FromImage(apic);
            graphicsNew.Clear(Color.White);
            graphicsNew.Dispose();
            double dp = (double)(MathData.pmax - MathData.pmin) / MathData.presetWidth;
            double dq = (double)(MathData.qmax - MathData.qmin) / MathData.presetHeight;
            int tempI = (int)((double)MathData.rand / MathData.RAND_MAX * 100);
            for (int i = MathData.w_left; i < MathData.presetWidth; i++)
            {
                Application.DoEvents();
                for (int j = MathData.w_top; j < MathData.presetHeight; j++)
                {
                    MathData.x0 = 0;
                    MathData.y0 = 0;
                    MathData.p = (double)MathData.pmin + dp * i;
                    MathData.q = (double)MathData.qmin + dq * j;
                    for (int k = 0; k < MathData.m_Times; k++)
                    {// 按照初始化的方法进行迭代。
                        getNextIter(MathData.iterTimes);
                        MathData.r = MathData.x * MathData.x + MathData.y * MathData.y;
                        MathData.x0 = MathData.x;
                        MathData.y0 = MathData.y;
                        MathData.th = k;
                        if (MathData.r > MathData.m_deep)
                        {// 判斷繼續進行或中斷。
                            break;
                        }//退出
                    }
                    int th1 = (int)MathData.th;

                    // Each channel uses its own mover (rMover, gMover, bMover), and the sum is
                    // reduced modulo csMaxColorRoundValue - 1. Index csMaxColorRoundValue - 1 is
                    // therefore never picked in this drawing.
                    MathData.red = (int)MathData.colorRound_table[(((int)intpow(tempI, MathData.rdmTimes_red) % MathData.csMaxColorRoundValue + th1 * MathData.rMover + MathData.trackBarColorMoverValue)) % (MathData.csMaxColorRoundValue - 1)];
                    MathData.green = (int)MathData.colorRound_table[(((int)intpow(tempI, MathData.rdmTimes_green) % MathData.csMaxColorRoundValue + th1 * MathData.gMover + MathData.trackBarColorMoverValue)) % (MathData.csMaxColorRoundValue - 1)];
                    MathData.blue = (int)MathData.colorRound_table[(((int)intpow(tempI, MathData.rdmTimes_blue) % MathData.csMaxColorRoundValue + th1 * MathData.bMover + MathData.trackBarColorMoverValue)) % (MathData.csMaxColorRoundValue - 1)];

                    Color color = Color.FromArgb(MathData.red, MathData.green, MathData.blue);
                    apic.SetPixel(i, j, color);
                }//j
            }//i
            Image oldImage = picBox.Image;
            picBox.Image = apic;
            oldImage?.Dispose();
        }

        // 十進位朱莉亞型
        public static void DecimalJulia(PictureBox picBox)
        {
            Bitmap apic = new Bitmap(MathData.presetWidth, MathData.presetHeight);
            Graphics graphicsNew = Graphics.FromImage(apic);
            graphicsNew.Clear(Color.White);
            graphicsNew.Dispose();
            int tempI = (int)((double)MathData.rand / MathData.RAND_MAX * 100);

            // The bounds and c are copied into the decimal fields once. The iteration below then
            // runs entirely in decimal, trading speed for more digits.
            MathData.dec_pmax = MathData.pmax;
            MathData.dec_pmin = MathData.pmin;
            MathData.dec_qmax = MathData.qmax;
            MathData.dec_qmin = MathData.qmin;
            // Convert.ToDecimal keeps at most 15 significant digits of the double constant. Only
            // the later decimal arithmetic carries extra precision.
            MathData.dec_p = Convert.ToDecimal(MathData.p);
            MathData.dec_q = Convert.ToDecimal(MathData.q);
            // Decimal keeps 28 to 29 significant digits, against about 15 to 17 for double. The
            // pixel step therefore stays distinct for much narrower bounds.
            MathData.dec_dp = (MathData.dec_pmax - MathData.dec_pmin) / MathData.presetWidth;
            MathData.dec_dq = (MathData.dec_qmax - MathData.dec_qmin) / MathData.presetHeight;

            for (int i = MathData.w_left; i < MathData.presetWidth; i++)
            {
                Application.DoEvents();
                for (int j = MathData.w_top; j < MathData.presetHeight; j++)
                {
                    MathData.dec_x0 = MathData.dec_pmin + MathData.dec_dp * i;
                    MathData.dec_y0 = MathData.dec_qmin + MathData.dec_dq * j;

                    // Decimal arithmetic throws OverflowException instead of reaching infinity.
                    // m_deep must stop each orbit before its next power goes past decimal's range
                    // of about 7.9e28.
                    for (int k = 0; k < MathData.m_Times; k++)
                    {
                        dec_getNextIter(MathData.iterTimes);

                        MathData.dec_r = MathData.dec_x * MathData.dec_x + MathData.dec_y * MathData.dec_y;
                        MathData.dec_x0 = MathData.dec_x;
                        MathData.dec_y0 = MathData.dec_y;
                        // th is the same field the double drawings use and is read back below as
                        // the escape step for coloring.
                        MathData.th = k;
                        if (MathData.dec_r > MathData.m_deep)
                        {
                            break;
                        }

                        if (k >= MathData.m_Times)
                        {
                            k = (int)MathData.r;
                        }
                    }
                    int th1 = (int)MathData.th;
                    MathData.red = (int)MathData.colorRound_table[(((int)intpow(tempI, MathData.rdmTimes_red) % MathData.csMaxColorRoundValue + th1 * MathData.rMover + MathData.trackBarColorMoverValue)) % MathData.csMaxColorRoundValue];
                    MathData.green = (int)MathData.colorRound_table[(((int)intpow(tempI, MathData.rdmTimes_green) % MathData.csMaxColorRoundValue + th1 * MathData.rMover + MathData.trackBarColorMoverValue)) % MathData.csMaxColorRoundValue];
                    MathData.blue = (int)MathData.colorRound_table[(((int)intpow(tempI, MathData.rdmTimes_blue) % MathData.csMaxColorRoundValue + th1 * MathData.rMover + MathData.trackBarColorMoverValue)) % MathData.csMaxColorRoundValue];

                    Color color = Color.FromArgb(MathData.red, MathData.green, MathData.blue);
                    apic.SetPixel(i, j, color);
                }//j
            }//i
            Image oldImage = picBox.Image;
            picBox.Image = apic;
            oldImage?.Dispose();
        }


        // 十進位曼德博型
        public static void DecimalMandelbrot(PictureBox picBox)
        {
            Bitmap apic = new Bitmap(MathData.presetWidth, MathData.presetHeight);
            Graphics graphicsNew = Graphics.FromImage(apic);
            graphicsNew.Clear(Color.White);
            graphicsNew.Dispose();

            // These writes replace the shared Julia constant, so a later Julia drawing that reads
            // p and q without setting them uses 0.57 + 0.046i. Inside the sweep, dec_p and dec_q
            // are overwritten per pixel.
            MathData.p = 0.57;
            MathData.q = 0.046;
            int tempI = (int)((double)MathData.rand / MathData.RAND_MAX * 100);

            MathData.dec_pmax = MathData.pmax;
            MathData.dec_pmin = MathData.pmin;
            MathData.dec_qmax = MathData.qmax;
            MathData.dec_qmin = MathData.qmin;
            MathData.dec_p = Convert.ToDecimal(MathData.p);
            MathData.dec_q = Convert.ToDecimal(MathData.q);
            MathData.dec_dp = (MathData.dec_pmax - MathData.dec_pmin) / MathData.presetWidth;
            MathData.dec_dq = (MathData.dec_qmax - MathData.dec_qmin) / MathData.presetHeight;

            for (int i = MathData.w_left; i < MathData.presetWidth; i++)
            {
                Application.DoEvents();
                for (int j = MathData.w_top; j < MathData.presetHeight; j++)
                {
                    // Each orbit starts from zero with the pixel as the constant.
                    MathData.dec_x0 = 0;
                    MathData.dec_y0 = 0;
                    MathData.dec_p = MathData.dec_pmin + MathData.dec_dp * i;
                    MathData.dec_q = MathData.dec_qmin + MathData.dec_dq * j;

                    for (int k = 0; k < MathData.m_Times; k++)
                    {
                        dec_getNextIter(MathData.iterTimes);

                        MathData.dec_r = MathData.dec_x * MathData.dec_x + MathData.dec_y * MathData.dec_y;
                        MathData.dec_x0 = MathData.dec_x;
                        MathData.dec_y0 = MathData.dec_y;
                        MathData.th = k;
                        if (MathData.dec_r > MathData.m_deep)
                        {
                            break;
                        }

                        if (k >= MathData.m_Times)
                        {
                            k = (int)MathData.r;
                        }
                    }
                    int th1 = (int)MathData.th;
                    MathData.red = (int)MathData.colorRound_table[(((int)intpow(tempI, MathData.rdmTimes_red) % MathData.csMaxColorRoundValue + th1 * MathData.rMover + MathData.trackBarColorMoverValue)) % MathData.csMaxColorRoundValue];
                    MathData.green = (int)MathData.colorRound_table[(((int)intpow(tempI, MathData.rdmTimes_green) % MathData.csMaxColorRoundValue + th1 * MathData.rMover + MathData.trackBarColorMoverValue)) % MathData.csMaxColorRoundValue];
                    MathData.blue = (int)MathData.colorRound_table[(((int)intpow(tempI, MathData.rdmTimes_blue) % MathData.csMaxColorRoundValue + th1 * MathData.rMover + MathData.trackBarColorMoverValue)) % MathData.csMaxColorRoundValue];

                    Color color = Color.FromArgb(MathData.red, MathData.green, MathData.blue);
                    apic.SetPixel(i, j, color);
                }//j
            }//i
            Image oldImage = picBox.Image;
            picBox.Image = apic;
            oldImage?.Dispose();
        }

        // 牛頓法。
        public static void DrawNewton_Beta(PictureBox picBox)
        {
            Bitmap apic = new Bitmap(MathData.presetWidth, MathData.presetHeight);
            Graphics graphicsNew = Graphics.FromImage(apic);
            graphicsNew.Clear(Color.White);
            graphicsNew.Dispose();

            double dp = (double)(MathData.pmax - MathData.pmin) / MathData.presetWidth;
            double dq = (double)(MathData.qmax - MathData.qmin) / MathData.presetHeight;

            // Unlike the escape-time drawings, this sweep starts at column and row zero and
            // ignores w_left and w_top.
            for (int i = 0; i < MathData.presetWidth; i++)
            {
                Application.DoEvents();
                double dInitX = i * dp + (double)MathData.pmin;
                for (int j = 0; j < MathData.presetHeight; j++)
                {
                    double dInitY = j * dq + (double)MathData.qmin;
                    double dL1;
                    double dL2;
                    double dL3;
                    // Scene_Update sets m_IsExtract3Ex only when the root count is 3, and it
                    // selects the special cubic step. Otherwise the general step runs with
                    // m_ExtractNumber roots and the angle-swap flag.
                    if (MathData.m_IsExtract3Ex)
                    {
                        getExtractByNewton_3Ex(dInitX, dInitY, MathData.m_iteratInc, out dL1, out dL2, out dL3);
                    }
                    else
                    {
                        getExtractByNewton(dInitX, dInitY, MathData.m_ExtractNumber, MathData.m_iteratInc, MathData.m_isTanRev, out dL1, out dL2, out dL3);
                    }

                    // Three log-scaled measures of the last step's size become channel values
                    // through the gains and offsets Scene_Update prepared.
                    GetColor(dL1, dL2, dL3,
                        out MathData.red, out MathData.green, out MathData.blue);

                    Color color = Color.FromArgb(MathData.red, MathData.green, MathData.blue);
                    apic.SetPixel(i, j, color);
                }//j
            }//i
            Image oldImage = picBox.Image;
            picBox.Image = apic;
            oldImage?.Dispose();
        }
        #endregion
                
        #region 其他 靜態方法

        /// <summary>
        /// Sets per-channel gains between kMin and kMax and starting offsets between zero and
        /// csMaxColorRoundValue, each scaled from rand over RAND_MAX. getColor uses them as offset
        /// + gain·gene. For example, rand at half of RAND_MAX with kMin 50 and kMax 90 gives a gain
        /// of 70.
        /// </summary>
        public static void CColorMoverInti(double kMin, double kMax)
        {
            MathData.m_kR = MathData.rand * (1.0 / MathData.RAND_MAX) * (kMax - kMin) + kMin;
            MathData.m_kG = MathData.rand * (1.0 / MathData.RAND_MAX) * (kMax - kMin) + kMin;
            MathData.m_kB = MathData.rand * (1.0 / MathData.RAND_MAX) * (kMax - kMin) + kMin;
            MathData.m_R0 = MathData.rand * (1.0 / MathData.RAND_MAX) * MathData.csMaxColorRoundValue;
            MathData.m_G0 = MathData.rand * (1.0 / MathData.RAND_MAX) * MathData.csMaxColorRoundValue;
            MathData.m_B0 = MathData.rand * (1.0 / MathData.RAND_MAX) * MathData.csMaxColorRoundValue;
        }

        public static void Scene_Update(ulong StepTime_ms, double dNewton)
        {
            // The table has 11 entries indexed by rand mod 11. A root count of 3 takes 4 of the
            // residues, 4 and 5 take 2 each, and 6, 7 and 8 take one each, so low counts come up
            // more often.
            int[] iOnceThird = { 3, 3, 3, 3, 4, 4, 5, 5, 6, 7, 8 };
            MathData.m_ExtractNumber = iOnceThird[MathData.rand % iOnceThird.Length];
            // The special cubic step is allowed only when the count is 3, and then only when rand
            // is above half of RAND_MAX.
            MathData.m_IsExtract3Ex = (MathData.m_ExtractNumber == 3 && MathData.rand > (MathData.RAND_MAX >> 1));

            MathData.m_ColorK2 = dNewton;
            MathData.m_ColorK3 = MathData.m_ColorK2;
            // K1 gets the cube of dNewton, and K2 and K3 get dNewton itself: dNewton 2 gives 8, 2,
            // 2 before the sign flips.
            MathData.m_ColorK1 = MathData.m_ColorK2 * MathData.m_ColorK2 * MathData.m_ColorK2;

            // Each gain turns negative on its own when rand is below half of RAND_MAX.
            if (MathData.rand < (MathData.RAND_MAX >> 1)) MathData.m_ColorK1 *= -1;
            if (MathData.rand < (MathData.RAND_MAX >> 1)) MathData.m_ColorK2 *= -1;
            if (MathData.rand < (MathData.RAND_MAX >> 1)) MathData.m_ColorK3 *= -1;

            // dDiv = (1/2^(N-3))^0.095 damps the gains as the root count grows. N 3 gives 1, N 5
            // about 0.877, N 8 about 0.719. The shift needs N of at least 3, which the table
            // provides.
            double dDiv = 1.0 / (1 << (int)(MathData.m_ExtractNumber - 3));

            dDiv = Math.Pow(dDiv, 0.095);

            MathData.m_ColorK1 *= dDiv;
            MathData.m_ColorK2 *= dDiv;
            MathData.m_ColorK3 *= dDiv;

            // The color mover gains are then drawn between 50·dDiv and 90·dDiv.
            CColorMoverInti(50.0 * dDiv, 90.0 * dDiv);

            // The angle swap is chosen when rand is above a quarter of RAND_MAX.
            MathData.m_isTanRev = MathData.rand > (MathData.RAND_MAX >> 2);
            // For a non-negative rand, the step count lands in 1 to 6 for three roots with the
            // swap, 1 to 4 for more roots with the swap, and 1 to 3 without it.
            if (MathData.m_isTanRev)
            {
                if (MathData.m_ExtractNumber == 3)
                {
                    MathData.m_iteratInc = 1 + MathData.rand % 6;
                }
                else
                {
                    MathData.m_iteratInc = 1 + MathData.rand % 4;
                }
            }
            else
            {
                MathData.m_iteratInc = 1 + MathData.rand % 3;
            }
        }

        public static double mLog(double x)
        {
            // Below eValue the input becomes (100x)^0.3·eValue, which equals eValue at x = eValue
            // and shrinks far more slowly toward zero. x = 0.0001 becomes about 0.0025, so its log
            // is about -6.0 instead of -9.2. Zero still gives negative infinity.
            if (x < eValue)
            {
                x = Math.Pow(x * 100, 0.30) * eValue;
            }
            return Math.Log(x);
        }

        public static double sqr(double x)
        {
            return x * x;
        }

        public static double intpow(double x, int N)
        {
            switch (N)
            {
                case 0: return 1.0;
                case 1: return x;
                case 2: return x * x;
                case 3: return x * x * x;
                case 4: return sqr(x * x);
                case 5: return sqr(x * x) * x;
                case 6: return sqr(x * x * x);
            }

            // Above 6, the power is split in half recursively: N = 13 takes x^6 from the cases,
            // squares it to x^12, and multiplies by x once. The cases handle N from 0 upward.
            int k = N >> 1;
            double x_k = sqr(intpow(x, k));
            // Compute x^n with n/2 multiplications followed by squaring
            if ((N & 1) == 0) return x_k;
            return x_k * x;
        }

        /// <summary>
        /// Complex square: (x + iy)² = x² - y² + i·2xy.
        /// </summary>
        public static void sqr(double x, double y, out double out_x, out double out_y)
        {
            out_x = x * x - y * y;
            out_y = 2.0 * x * y;
        }

        /// <summary>
        /// Complex product (x0 + iy0)(x1 + iy1).
        /// </summary>
        public static void mul(double x0, double y0, double x1, double y1, out double out_x, out double out_y)
        {
            out_x = x0 * x1 - y0 * y1;
            out_y = x0 * y1 + x1 * y0;
        }

        /// <summary>
        /// Complex z^N for z = x + iy, built like intpow: exponents up to 6 are written out and
        /// larger ones recurse on N/2. N = 7 computes z³, squares it to z⁶, then multiplies by z.
        /// </summary>
        public static void pow(double x, double y, long N, out double out_x, out double out_y)
        {
            double r_x;
            double r_y;
            switch (N)
            {
                case 0:
                    {
                        out_x = 1.0;
                        out_y = 0.0;
                        break;
                    }
                case 1:
                    {
                        out_x = x;
                        out_y = y;
                        break;
                    }
                case 2:
                    {
                        sqr(x, y, out out_x, out out_y);
                        break;
                    }
                case 3:
                    {
                        sqr(x, y, out r_x, out r_y);
                        mul(x, y, r_x, r_y, out out_x, out out_y);
                        break;
                    }
                case 4:
                    {
                        sqr(x, y, out r_x, out r_y);
                        sqr(r_x, r_y, out out_x, out out_y);
                        break;
                    }
                case 5:
                    {
                        sqr(x, y, out r_x, out r_y);
                        double r_x2; double r_y2;
                        sqr(r_x, r_y, out r_x2, out r_y2);
                        mul(x, y, r_x2, r_y2, out out_x, out out_y);
                        break;
                    }
                case 6:
                    {
                        // z⁶ is formed as z² times z⁴.
                        sqr(x, y, out r_x, out r_y);
                        double r_x2; double r_y2;
                        sqr(r_x, r_y, out r_x2, out r_y2);
                        mul(r_x, r_y, r_x2, r_y2, out out_x, out out_y);
                        break;
                    }
                default:
                    {
                        long k = N >> 1;
                        pow(x, y, k, out r_x, out r_y);

                        // Compute x^n with n/2 multiplications followed by squaring
                        if ((N & 1) == 0) sqr(r_x, r_y, out out_x, out out_y);
                        else
                        {
                            // Passing r_x, r_y as both input and output works because x and y are
                            // copied in by value before sqr writes its outputs.
                            sqr(r_x, r_y, out r_x, out r_y);
                            mul(x, y, r_x, r_y, out out_x, out out_y);
                        }
                        break;
                    }
            }
        }

        public static void div(double x0, double y0, double x1, double y1, ref double out_x, ref double out_y)
        {
            // Complex quotient computed by multiplying by the conjugate over |divisor|². The
            // 1e-300 keeps a zero divisor from dividing by zero; in that case both products are
            // zero, so the result is 0 + 0i.
            double d = 1.0 / (x1 * x1 + y1 * y1 + 1e-300);
            out_x = (x0 * x1 + y0 * y1) * d;
            out_y = (y0 * x1 - x0 * y1) * d;
        }

        public static double asin2(double x, double y, double r)
        {
            // Returns the angle of (x, y) between -π and π from asin(y/r), with r the point's
            // radius, and r of zero gives NaN. Arcsine alone covers only -π/2 to π/2, so negative
            // x is reflected: (-1, 1) with r √2 gives 0.785, then π - 0.785 = 2.356.
            double asin_y_over_r = Math.Asin(y / r);
            if (x >= 0) return asin_y_over_r;
            if (y >= 0) return PI - asin_y_over_r;
            return -PI - asin_y_over_r;
        }

        public static void getExtractByNewton_3Ex(double x0, double y0, long iteratInc,
            out double dL1, out double dL2, out double dL3)
        {
            // The starting point is scaled by 3/4 before iterating.
            x0 *= 3.0 / 4.0;
            y0 *= 3.0 / 4.0;

            double out_x = x0;
            double out_y = y0;
            long k;

            // After the loop, out_x, out_y hold the last point and x0, y0 the one before it, so
            // the differences below measure the final step. An iteratInc of zero leaves them
            // equal, and the first two logs become negative infinity.
            for (k = 0; k < iteratInc; k++)
            {
                x0 = out_x;
                y0 = out_y;
                getNextPos_3Ex(x0, y0, ref out_x, ref out_y);
            }

            // dL1 uses the product of the two axis steps and dL2 the squared step length, both
            // scaled by 0.6.
            dL1 = mLog(Math.Abs(out_x - x0) * Math.Abs(out_y - y0)) * 0.6;
            dL2 = mLog(sqr(out_x - x0) + sqr(out_y - y0)) * 0.6;

            // One more step, this time written into x0, y0, gives dL3 from the sum of the absolute
            // axis changes, scaled by 2.
            getNextPos_3Ex(out_x, out_y, ref x0, ref y0);
            dL3 = mLog(Math.Abs(out_x - x0) + Math.Abs(out_y - y0)) * 2;
        }

        public static void getNextPos_3Ex(double x0, double y0,
            ref double out_x, ref double out_y)
        {
            // With z = x0 + i·y0, x20my20 and twoxy are the real and imaginary parts of z², and
            // inv6 is 1/(6|z|⁴). The result is i·z + (1 - i)/(6z²): z = 1 gives 1/6 + 5i/6. The
            // 1e-300 keeps z = 0 from dividing by zero.
            double x20 = x0 * x0;
            double y20 = y0 * y0;
            double inv6 = (1.0 / 6.0) / sqr(x20 + y20 + 1e-300);

            double x20my20 = x20 - y20;
            double twoxy = x0 * y0 * 2;
            out_x = -y0 + (x20my20 - twoxy) * inv6;
            out_y = x0 - (x20my20 + twoxy) * inv6;
        }

        public static void getNextPos(double x0, double y0, long N, bool isTanRev,
            ref double out_x, ref double out_y)
        {
            double angle;
            // Normally angle is the argument of z. With isTanRev the Atan2 arguments are swapped,
            // which gives π/2 minus that argument (up to 2π), so the step works on the mirrored
            // angle.
            if (isTanRev)
                angle = Math.Atan2(x0, y0);
            else angle = Math.Atan2(y0, x0);

            double r = Math.Sqrt(x0 * x0 + y0 * y0);
            // z (N-1)/N + 1/(N z^(N-1)): r2 is computed from the unscaled radius, before r is
            // scaled by (N-1)/N, so the N-th roots of unity stay fixed.
            double r2 = 1.0 / (N * intpow(r, (int)(N - 1)));
            r = r * (N - 1) / N;

            // Example N = 3, z = 1: angle 0, r2 = 1/3 and scaled r = 2/3, so the result is 1 again
            // and a root maps to itself.
            out_x = r * Math.Cos(angle) + r2 * Math.Cos((1 - N) * angle);
            out_y = r * Math.Sin(angle) + r2 * Math.Sin((1 - N) * angle);
        }

        public static void getExtractByNewton(double x0, double y0, long N, long iteratInc, bool isTanRev,
            out double dL1, out double dL2, out double dL3)
        {
            // Same measuring scheme as getExtractByNewton_3Ex, but with the general N-root step
            // and no 3/4 scaling of the start.
            double out_x = x0;
            double out_y = y0;

            for (long k = 0; k < iteratInc; k++)
            {
                x0 = out_x;
                y0 = out_y;
                getNextPos(x0, y0, N, isTanRev, ref out_x, ref out_y);
            }

            dL1 = mLog(Math.Abs(out_x - x0) * Math.Abs(out_y - y0)) * 0.6;
            dL2 = mLog(sqr(out_x - x0) + sqr(out_y - y0)) * 0.6;

            getNextPos(out_x, out_y, N, isTanRev, ref x0, ref y0);
            dL3 = mLog(Math.Abs(out_x - x0) + Math.Abs(out_y - y0)) * 2;
        }

        public static void GetColor(double dL1, double dL2, double dL3,
            out int red, out int green, out int blue)
        {
            // Each channel mixes the three measures with a different sign pattern (+ + -, + - +, -
            // + +) over K1 to K3. The same pixel therefore moves each channel differently.
            double Gene_R = dL1 * MathData.m_ColorK1 + dL2 * MathData.m_ColorK2 - dL3 * MathData.m_ColorK3;
            double Gene_G = dL1 * MathData.m_ColorK1 - dL2 * MathData.m_ColorK2 + dL3 * MathData.m_ColorK3;
            double Gene_B = -dL1 * MathData.m_ColorK1 + dL2 * MathData.m_ColorK2 + dL3 * MathData.m_ColorK3;

            red = (int)getColor(MathData.m_R0, MathData.m_kR, Gene_R);
            green = (int)getColor(MathData.m_G0, MathData.m_kG, Gene_G);
            blue = (int)getColor(MathData.m_B0, MathData.m_kB, Gene_B);
        }

        public static ulong getColor(double Color0, double k, double Gene)
        {
            // Offset plus gain times gene is truncated to an unsigned integer and reduced modulo
            // csMaxColorRoundValue to pick an entry. Only the first csMaxColorRoundValue entries
            // are reachable. Color0 40, k 60 and Gene 1.5 give entry 130.
            uint dValue = (uint)(Color0 + k * Gene);
            dValue %= (uint)MathData.csMaxColorRoundValue;
            return MathData.colorRound_table[dValue];
        }

        //x 0->csCMaxColorRoundValue
        public static long round_color(int x)
        {
            // The sign is dropped and x is lowered by whole periods while it is above
            // csMaxColorRoundValue, so csMaxColorRoundValue itself is not wrapped.
            if (x < 0) x = -x;
            while (x > MathData.csMaxColorRoundValue) x -= MathData.csMaxColorRoundValue;
            // One sine period, raised by 1.1 and divided by 2.1, maps x to about 0.048 to 1.
            // Channel values therefore run from 12 to 255 and never reach black. x = 0 gives 134
            // and a quarter period gives 255.
            double d = (Math.Sin(x * ((2.0 * Math.PI) / MathData.csMaxColorRoundValue)) + 1.1) / 2.1;
            long result = (long)(d * 255.0 + 0.5);
            if (result < 0) return 0;
            if (result > 255) return 255;
            return result;
        }

        public static void Creat_colorRound_table()
        {
            // Fills 2·(csMaxColorRoundValue + 1) entries with round_color of i -
            // (csMaxColorRoundValue + 1), so inputs run from -(csMaxColorRoundValue + 1) up to
            // csMaxColorRoundValue. colorRound_table must be at least that long.
            for (int i = 0; i < (MathData.csMaxColorRoundValue + 1) * 2; i++)
                MathData.colorRound_table[i] = (ulong)round_color(i - (MathData.csMaxColorRoundValue + 1));
        }

        // 取得方程式的下個循環的解。
        public static void getNextIter(int Times)
        {
            // Computes one step from x0, y0 and c = p + i·q into x and y, with the degree chosen
            // by Times. When every general_MJ factor is 1, cases 2 to 5 are the binomial
            // expansions of z^Times + c; other factor values weight single terms. Any Times
            // outside 2 to 5 falls back to the quadratic.
            switch (Times)
            {
                case 2:
                    {
                        MathData.x = MathData.general_MJ2 * MathData.x0 * MathData.x0 - MathData.general_MJ3 * MathData.y0 * MathData.y0 + MathData.p;
                        MathData.y = MathData.general_MJ4 * 2 * MathData.x0 * MathData.y0 + MathData.q;
                        break;
                    }
                case 3:
                    {
                        MathData.x = MathData.general_MJ2 * MathData.x0 * MathData.x0 * MathData.x0 - MathData.general_MJ3 * 3 * MathData.x0 * MathData.y0 * MathData.y0 + MathData.p;
                        MathData.y = MathData.general_MJ4 * 3 * MathData.x0 * MathData.x0 * MathData.y0 - MathData.general_MJ5 * MathData.y0 * MathData.y0 * MathData.y0 + MathData.q;
                        break;
                    }
                case 4:
                    {
                        MathData.x = MathData.general_MJ2 * MathData.x0 * MathData.x0 * MathData.x0 * MathData.x0 - MathData.general_MJ3 * 6 * MathData.x0 * MathData.x0 * MathData.y0 * MathData.y0 + MathData.general_MJ4 * MathData.y0 * MathData.y0 * MathData.y0 * MathData.y0 + MathData.p;
                        MathData.y = MathData.general_MJ5 * 4 * MathData.x0 * MathData.x0 * MathData.x0 * MathData.y0 - MathData.general_MJ5 * 4 * MathData.x0 * MathData.y0 * MathData.y0 * MathData.y0 + MathData.q;
                        break;
                    }
                case 5:
                    {
                        MathData.x = MathData.general_MJ2 * MathData.x0 * MathData.x0 * MathData.x0 * MathData.x0 * MathData.x0 - MathData.general_MJ3 * 10 * MathData.x0 * MathData.x0 * MathData.x0 * MathData.y0 * MathData.y0 + MathData.general_MJ4 * 5 * MathData.x0 * MathData.y0 * MathData.y0 * MathData.y0 * MathData.y0 + MathData.p;
                        MathData.y = MathData.general_MJ3 * MathData.y0 * MathData.y0 * MathData.y0 * MathData.y0 * MathData.y0 - MathData.general_MJ4 * 10 * MathData.x0 * MathData.x0 * MathData.y0 * MathData.y0 * MathData.y0 + MathData.general_MJ5 * 5 * MathData.x0 * MathData.x0 * MathData.x0 * MathData.x0 * MathData.y0 + MathData.q;
                        break;
                    }
                default:
                    {
                        MathData.x = MathData.general_MJ2 * MathData.x0 * MathData.x0 - MathData.general_MJ3 * MathData.y0 * MathData.y0 + MathData.p;
                        MathData.y = MathData.general_MJ4 * 2 * MathData.x0 * MathData.y0 + MathData.q;
                        break;
                    }
            }
        }

        // 取得方程式的下個循環的解。
        public static void dec_getNextIter(int Times)
        {
            // This is the same expansion as getNextIter, but in decimal. Each int factor becomes
            // decimal when it multiplies.
            switch (Times)
            {
                // The general_MJ factors multiply both double and decimal values without casts, so
                // their type converts implicitly to both, as an integer type does.
                case 2:
                    {
                        MathData.dec_x = MathData.general_MJ2 * MathData.dec_x0 * MathData.dec_x0 - MathData.general_MJ3 * MathData.dec_y0 * MathData.dec_y0 + MathData.dec_p;
                        MathData.dec_y = MathData.general_MJ4 * 2 * MathData.dec_x0 * MathData.dec_y0 + MathData.dec_q;
                        break;
                    }
                case 3:
                    {
                        MathData.dec_x = MathData.general_MJ2 * MathData.dec_x0 * MathData.dec_x0 * MathData.dec_x0 - MathData.general_MJ3 * 3 * MathData.dec_x0 * MathData.dec_y0 * MathData.dec_y0 + MathData.dec_p;
                        MathData.dec_y = MathData.general_MJ4 * 3 * MathData.dec_x0 * MathData.dec_x0 * MathData.dec_y0 - MathData.general_MJ5 * MathData.dec_y0 * MathData.dec_y0 * MathData.dec_y0 + MathData.dec_q;
                        break;
                    }
                case 4:
                    {
                        MathData.dec_x = MathData.general_MJ2 * MathData.dec_x0 * MathData.dec_x0 * MathData.dec_x0 * MathData.dec_x0 - MathData.general_MJ3 * 6 * MathData.dec_x0 * MathData.dec_x0 * MathData.dec_y0 * MathData.dec_y0 + MathData.general_MJ4 * MathData.dec_y0 * MathData.dec_y0 * MathData.dec_y0 * MathData.dec_y0 + MathData.dec_p;
                        MathData.dec_y = MathData.general_MJ5 * 4 * MathData.dec_x0 * MathData.dec_x0 * MathData.dec_x0 * MathData.dec_y0 - MathData.general_MJ5 * 4 * MathData.dec_x0 * MathData.dec_y0 * MathData.dec_y0 * MathData.dec_y0 + MathData.dec_q;
                        break;
                    }
                case 5:
                    {
                        MathData.dec_x = MathData.general_MJ2 * MathData.dec_x0 * MathData.dec_x0 * MathData.dec_x0 * MathData.dec_x0 * MathData.dec_x0 - MathData.general_MJ3 * 10 * MathData.dec_x0 * MathData.dec_x0 * MathData.dec_x0 * MathData.dec_y0 * MathData.dec_y0 + MathData.general_MJ4 * 5 * MathData.dec_x0 * MathData.dec_y0 * MathData.dec_y0 * MathData.dec_y0 * MathData.dec_y0 + MathData.dec_p;
                        MathData.dec_y = MathData.general_MJ3 * MathData.dec_y0 * MathData.dec_y0 * MathData.dec_y0 * MathData.dec_y0 * MathData.dec_y0 - MathData.general_MJ4 * 10 * MathData.dec_x0 * MathData.dec_x0 * MathData.dec_y0 * MathData.dec_y0 * MathData.dec_y0 + MathData.general_MJ5 * 5 * MathData.dec_x0 * MathData.dec_x0 * MathData.dec_x0 * MathData.dec_x0 * MathData.dec_y0 + MathData.dec_q;
                        break;
                    }
                default:
                    {
                        MathData.dec_x = MathData.general_MJ2 * MathData.dec_x0 * MathData.dec_x0 - MathData.general_MJ3 * MathData.dec_y0 * MathData.dec_y0 + MathData.dec_p;
                        MathData.dec_y = MathData.general_MJ4 * 2 * MathData.dec_x0 * MathData.dec_y0 + MathData.dec_q;
                        break;
                    }
            }
        }

        #endregion
        
    }
}
