/*
 * Builds the fractal window and, on each click of the draw button, validates the two text boxes,
 * copies the inputs into the static MathData fields, draws a fresh random number and hands the
 * picture box to the MathClass draw method chosen by the combo box index. MathData is the only
 * channel between the form and the drawing code: the constructor reads its current values to fill
 * the controls, and the click handler writes them back before drawing. Each control gets a Name so
 * it can be looked up through Controls by that string.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fractal
{
    // 主視窗。
    public class MainForm : Form
    {
        #region 控制項

        PictureBox pictureBox = new PictureBox();
        ComboBox comboBoxMethod = new ComboBox();
        TextBox textBoxIterTimes = new TextBox();
        TextBox textBoxTimes = new TextBox();
        TrackBar trackBarColor = new TrackBar();
        Button buttonDraw = new Button();
        Label labelMessage = new Label();
        Random random = new Random();

        #endregion

        #region 建構

        public MainForm()
        {
            Text = "分形";

            // 圖形類型，順序即 MathData.method。
            comboBoxMethod.Name = "comboBoxMethod";
            comboBoxMethod.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxMethod.Items.AddRange(new object[] { "彩色圖形朱莉亞型", "彩色圖形曼德博型", "十進位朱莉亞型", "十進位曼德博型", "牛頓法" });
            // SelectedIndex throws ArgumentOutOfRangeException unless MathData.method lies within
            // the five items, and the items' order must match the switch cases in
            // buttonDraw_Click.
            comboBoxMethod.SelectedIndex = MathData.method;
            comboBoxMethod.SetBounds(10, 10, 150, 24);

            textBoxIterTimes.Name = "textBoxIterTimes";
            textBoxIterTimes.Text = MathData.iterTimes.ToString();
            textBoxIterTimes.SetBounds(230, 10, 40, 24);

            textBoxTimes.Name = "textBoxTimes";
            textBoxTimes.Text = MathData.m_Times.ToString();
            textBoxTimes.SetBounds(350, 10, 60, 24);

            // 色彩位移。
            trackBarColor.Name = "trackBarColor";
            // Maximum is set before Value because TrackBar rejects a Value outside Minimum to
            // Maximum.
            trackBarColor.Maximum = MathData.csMaxColorRoundValue;
            trackBarColor.TickFrequency = 32;
            trackBarColor.Value = MathData.trackBarColorMoverValue;
            trackBarColor.SetBounds(420, 5, 150, 40);

            buttonDraw.Name = "buttonDraw";
            buttonDraw.Text = "繪製";
            buttonDraw.SetBounds(580, 10, 70, 24);
            buttonDraw.Click += buttonDraw_Click;

            labelMessage.Name = "labelMessage";
            labelMessage.SetBounds(10, 50, 640, 20);

            pictureBox.Name = "pictureBox";
            pictureBox.SetBounds(10, 75, MathData.presetWidth, MathData.presetHeight);

            Controls.AddRange(new Control[]
            {
                comboBoxMethod, NewLabel("次方 n：", 170), textBoxIterTimes, NewLabel("迭代次數：", 280), textBoxTimes,
                trackBarColor, buttonDraw, labelMessage, pictureBox
            });
            // The width is at least 660 so the top row, which ends at 650, fits; the height is the
            // picture's top of 75 plus a 10 margin, so 24 rows give 109.
            ClientSize = new Size(Math.Max(660, MathData.presetWidth + 20), MathData.presetHeight + 85);
        }

        /// <summary>
        /// Makes a right-aligned caption 60 wide on the same row as the boxes, with left as its x
        /// position.
        /// </summary>
        static Label NewLabel(string text, int left)
        {
            Label label = new Label();
            label.Text = text;
            label.TextAlign = ContentAlignment.MiddleRight;
            label.SetBounds(left, 10, 60, 24);
            return label;
        }

        #endregion

        #region 事件

        // 檢查輸入，再依所選類型繪製。
        void buttonDraw_Click(object sender, EventArgs e)
        {
            // The power box is checked before the count box, and either failure shows its message
            // and returns before any MathData field changes.
            if (!MathClass.IsIterTimes(textBoxIterTimes.Text))
            {
                labelMessage.Text = "次方 n：須為半型數字，且含 2 到 9 的數字。";
                return;
            }
            if (!MathClass.IsNaturalNumber(textBoxTimes.Text))
            {
                labelMessage.Text = "迭代次數：須為正整數。";
                return;
            }
            labelMessage.Text = "";

            MathData.iterTimes = int.Parse(textBoxIterTimes.Text);
            MathData.m_Times = int.Parse(textBoxTimes.Text);
            MathData.trackBarColorMoverValue = trackBarColor.Value;
            MathData.method = comboBoxMethod.SelectedIndex;
            // 每次繪製取新的亂數。
            MathData.rand = random.Next(MathData.RAND_MAX + 1);

            switch (MathData.method)
            {
                case 0: MathClass.DrawColorfulJulia(pictureBox); break;
                case 1: MathClass.DrawColorfulMandelbrot(pictureBox); break;
                case 2: MathClass.DecimalJulia(pictureBox); break;
                case 3: MathClass.DecimalMandelbrot(pictureBox); break;
                case 4:
                    {
                        // Scene_Update runs only after rand is set, since it chooses its settings
                        // from MathData.rand.
                        MathClass.Scene_Update(0, 1.0);
                        MathClass.DrawNewton_Beta(pictureBox);
                        break;
                    }
            }
        }

        #endregion
    }
}
