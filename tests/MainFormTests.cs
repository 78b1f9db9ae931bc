/*
 * Drives the main form through its named controls: each test resets the shared MathData state,
 * shows a small form, fills the boxes and clicks draw, then checks either the drawn bitmap and
 * stored inputs or the error message.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Fractal.Tests
{
    // 主視窗：選類型、輸入、按下繪製。
    public class MainFormTests
    {
        static MainForm ShowForm(string power, string count)
        {
            // The size is set before the form is built because the constructor sizes the picture
            // box from it.
            MathData.presetWidth = 32;
            MathData.presetHeight = 24;
            // 清掉前一個測試留下的色彩表、亂數與迭代狀態。
            Array.Clear(MathData.colorRound_table, 0, MathData.colorRound_table.Length);
            MathData.rand = -1;
            MathData.m_iteratInc = 0;
            MathData.dec_r = 0;
            MathData.th = 0;
            MainForm form = Program.CreateMainForm();
            // The form is shown so its button can be selected; PerformClick raises Click only
            // then.
            form.Show();
            form.Controls["textBoxIterTimes"].Text = power;
            form.Controls["textBoxTimes"].Text = count;
            return form;
        }

        [Theory]
        [InlineData(0, "DrawColorfulJulia")]
        [InlineData(1, "DrawColorfulMandelbrot")]
        [InlineData(2, "DecimalJulia")]
        [InlineData(3, "DecimalMandelbrot")]
        [InlineData(4, "DrawNewton_Beta")]
        public void DrawsTheChosenType(int method, string drawName)
        {
            using (MainForm form = ShowForm("3", "60"))
            {
                ((ComboBox)form.Controls["comboBoxMethod"]).SelectedIndex = method;
                ((TrackBar)form.Controls["trackBarColor"]).Value = 100;
                ((Button)form.Controls["buttonDraw"]).PerformClick();

                Bitmap picture = (Bitmap)((PictureBox)form.Controls["pictureBox"]).Image;
                Assert.Equal(new Size(32, 24), picture.Size);
                Assert.Equal(3, MathData.iterTimes);
                Assert.Equal(60, MathData.m_Times);
                Assert.Equal(100, MathData.trackBarColorMoverValue);
                Assert.InRange(MathData.rand, 0, MathData.RAND_MAX);
                // 十進位類型以 decimal 迭代。
                Assert.Equal(drawName.StartsWith("Decimal"), MathData.dec_r != 0);

                // 與直接呼叫所選方法的圖相同，且不只一色。
                // 前一張圖留下的計數不影響第一步就逃逸的點。
                PictureBox expected = new PictureBox();
                // The form drew with th at 0; the reference runs with 7 and must still match pixel
                // for pixel.
                MathData.th = 7;
                // The method is found by name through reflection, so each drawName must be a
                // public static MathClass method taking one PictureBox.
                typeof(MathClass).GetMethod(drawName).Invoke(null, new object[] { expected });
                HashSet<int> colours = new HashSet<int>();
                for (int i = 0; i < 32; i++)
                {
                    for (int j = 0; j < 24; j++)
                    {
                        Assert.Equal(((Bitmap)expected.Image).GetPixel(i, j), picture.GetPixel(i, j));
                        colours.Add(picture.GetPixel(i, j).ToArgb());
                    }
                }
                // Requiring more than one colour keeps a blank picture from passing.
                Assert.True(colours.Count > 1);
            }
        }

        /// <summary>
        /// In the first row the power passes and the empty count fails; in the second, "1" has no
        /// digit from 2 to 9, so the power check stops first.
        /// </summary>
        [Theory]
        [InlineData("3", "", "迭代次數")]
        [InlineData("1", "60", "次方")]
        public void RefusesABadBox(string power, string count, string box)
        {
            using (MainForm form = ShowForm(power, count))
            {
                ((Button)form.Controls["buttonDraw"]).PerformClick();

                Assert.StartsWith(box, form.Controls["labelMessage"].Text);
                // No draw ran, so the picture box never got an image.
                Assert.Null(((PictureBox)form.Controls["pictureBox"]).Image);
            }
        }
    }
}
