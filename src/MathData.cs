/*
 * Holds the program's shared settings as public static fields with preset values and no methods,
 * so all code sees one global copy and any change is seen everywhere.
 */
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Fractal
{
    public class MathData
    {
        /// <summary>
        /// Width and height start at 640 and 480; nothing here ties them to the plane bounds below.
        /// </summary>
        public static int presetWidth = 640;
        public static int presetHeight = 480;

        public static int w_left = 0;
        public static int w_top = 0;

        //区域，复数平面
        public static decimal pmin = -2;
        /// <summary>
        /// With every bound at 2 in magnitude, the default area is a 4 by 4 square centred on the
        /// origin.
        /// </summary>
        public static decimal pmax = 2;
        public static decimal qmin = -2;
        public static decimal qmax = 2;

        public static int m_deep = 500;
        public static int m_Times = 400;
        public static int iterTimes = 2;

        public static int RAND_MAX = 32767;

        public static int csMaxColorRoundValue = 512;
        public static int rand = 32000;
        /// <summary>
        /// The size comes from csMaxColorRoundValue: (512 + 1) * 2 gives 1026 entries, fixed at
        /// class initialization, so changing csMaxColorRoundValue later does not resize the table.
        /// </summary>
        public static ulong[] colorRound_table = new ulong[(csMaxColorRoundValue + 1) * 2];

        public static int trackBarColorMoverValue = 0;

        public static int rMover = 2, gMover = 4, bMover = 3;
        public static int red = 0, green = 0, blue = 0;

        public static int rdmTimes_red = 2, rdmTimes_green = 1, rdmTimes_blue = 3;
        public static int method = 0;
        public static double th = 0.0;

        public static double m_kR, m_kG, m_kB;
        public static double m_R0, m_G0, m_B0;
        public static double m_ColorK1, m_ColorK2, m_ColorK3;
        public static bool m_IsExtract3Ex = false;
        public static long m_ExtractNumber;
        public static bool m_isTanRev = false;
        public static long m_iteratInc;
        public static double p, q;
        public static double x0, y0;
        public static double x, y;
        public static double r;
        public static decimal dec_x0, dec_y0, dec_x, dec_y, dec_r, dec_dp, dec_dq, dec_p, dec_q, dec_pmax, dec_pmin, dec_qmax, dec_qmin;

        public static int general_MJ2 = 1;
        public static int general_MJ3 = 1;
        public static int general_MJ4 = 1;
        public static int general_MJ5 = 1;

    }

}
