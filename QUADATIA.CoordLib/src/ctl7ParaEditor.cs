/*
 * A user control that edits the seven values of a QUADATIASevenPar held in SPs: three shifts in
 * metres, three rotations in arc seconds and a scale in ppm, as the labels show. Show2UI copies
 * SPs into seven text boxes and SaveFromUI parses the boxes back into SPs, so a caller sets SPs,
 * calls Show2UI, lets the user edit, then calls SaveFromUI. SPs is the only state shared between
 * the two directions.
 */
using System.Windows.Forms;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 求布尔莎七参数的控件
    /// </summary>
    public class ctl7ParaEditor : UserControl
    {
        /// <summary>
        /// Each label and text box pair forms one row. Labels sit at x=3 and boxes at x=64, with
        /// rows 24 pixels apart from top to bottom.
        /// </summary>
        System.Windows.Forms.Label label1;
        System.Windows.Forms.TextBox tbdx;

        System.Windows.Forms.Label label2;
        System.Windows.Forms.TextBox tbdy;

        System.Windows.Forms.Label label3;
        System.Windows.Forms.TextBox tbdz;

        System.Windows.Forms.Label label4;
        System.Windows.Forms.TextBox tbrx;

        System.Windows.Forms.Label label5;
        System.Windows.Forms.TextBox tbry;

        System.Windows.Forms.Label label6;
        System.Windows.Forms.TextBox tbrz;

        System.Windows.Forms.Label label7;
        System.Windows.Forms.TextBox tbk;
        

        /// <summary>
        /// InitializeComponent never assigns components, so it stays null here and only the base
        /// class disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// The text boxes get TabIndex 1 to 7 from top to bottom, so Tab moves down the column.
        /// Positions are absolute, so the reversed Controls.Add order affects only z-order, not
        /// layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.tbdx = new System.Windows.Forms.TextBox();

            this.label2 = new System.Windows.Forms.Label();
            this.tbdy = new System.Windows.Forms.TextBox();

            this.label3 = new System.Windows.Forms.Label();
            this.tbdz = new System.Windows.Forms.TextBox();

            this.label4 = new System.Windows.Forms.Label();
            this.tbrx = new System.Windows.Forms.TextBox();

            this.label5 = new System.Windows.Forms.Label();
            this.tbry = new System.Windows.Forms.TextBox();

            this.label6 = new System.Windows.Forms.Label();
            this.tbrz = new System.Windows.Forms.TextBox();

            this.label7 = new System.Windows.Forms.Label();
            this.tbk = new System.Windows.Forms.TextBox();

            this.SuspendLayout();

            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 18);
            this.label1.Text = "DX(m)";

            this.tbdx.Location = new System.Drawing.Point(64, 3);
            this.tbdx.Name = "tbdx";
            this.tbdx.Size = new System.Drawing.Size(151, 23);
            this.tbdx.TabIndex = 1;

            this.label2.Location = new System.Drawing.Point(3, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 18);
            this.label2.Text = "DY(m)";

            this.tbdy.Location = new System.Drawing.Point(64, 27);
            this.tbdy.Name = "tbdy";
            this.tbdy.Size = new System.Drawing.Size(151, 23);
            this.tbdy.TabIndex = 2;

            this.label3.Location = new System.Drawing.Point(3, 54);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 18);
            this.label3.Text = "DZ(m)";

            this.tbdz.Location = new System.Drawing.Point(64, 51);
            this.tbdz.Name = "tbdz";
            this.tbdz.Size = new System.Drawing.Size(151, 23);
            this.tbdz.TabIndex = 3;

            this.label4.Location = new System.Drawing.Point(3, 78);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 18);
            this.label4.Text = "RX(\")";

            this.tbrx.Location = new System.Drawing.Point(64, 75);
            this.tbrx.Name = "tbrx";
            this.tbrx.Size = new System.Drawing.Size(151, 23);
            this.tbrx.TabIndex = 4;

            this.label5.Location = new System.Drawing.Point(3, 102);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 18);
            this.label5.Text = "RY(\")";

            this.tbry.Location = new System.Drawing.Point(64, 99);
            this.tbry.Name = "tbry";
            this.tbry.Size = new System.Drawing.Size(151, 23);
            this.tbry.TabIndex = 5;

            this.label6.Location = new System.Drawing.Point(3, 126);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(56, 18);
            this.label6.Text = "RZ(\")";

            this.tbrz.Location = new System.Drawing.Point(64, 123);
            this.tbrz.Name = "tbrz";
            this.tbrz.Size = new System.Drawing.Size(151, 23);
            this.tbrz.TabIndex = 6;

            this.label7.Location = new System.Drawing.Point(3, 150);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(56, 18);
            this.label7.Text = "K(ppm)";

            this.tbk.Location = new System.Drawing.Point(64, 147);
            this.tbk.Name = "tbk";
            this.tbk.Size = new System.Drawing.Size(151, 23);
            this.tbk.TabIndex = 7;
            
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);            
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

            this.Controls.Add(this.tbk);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tbrz);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tbry);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.tbrx);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbdz);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbdy);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbdx);
            this.Controls.Add(this.label1);

            this.Name = "ctl7ParaEditor";            
            
            this.Size = new System.Drawing.Size(218, 174);

            this.ResumeLayout(false);
        }
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 7参数
        /// </summary>
        public QUADATIASevenPar SPs = new QUADATIASevenPar();

        /// <summary>
        /// 构造函数
        /// </summary>
        public ctl7ParaEditor()
        {
            // The text boxes exist only after this call, so SaveFromUI and Show2UI must not run
            // before construction finishes.
            this.InitializeComponent();
        }

        /// <summary>
        /// 从界面保存
        /// </summary>
        public void SaveFromUI()
        {
            // The bare rethrow passes the exception on unchanged, so this behaves as if there were
            // no try block.
            try
            {
                // Any parse failure is passed on to the caller. Fields assigned before the bad box
                // keep their new values and the rest keep their old ones.
                this.SPs.DX = this.TextToDouble(this.tbdx.Text);
                this.SPs.DY = this.TextToDouble(this.tbdy.Text);
                this.SPs.DZ = this.TextToDouble(this.tbdz.Text);

                // The rotation boxes labelled RX, RY and RZ feed sWX, sWY and sWZ.
                this.SPs.sWX = this.TextToDouble(this.tbrx.Text);
                this.SPs.sWY = this.TextToDouble(this.tbry.Text);
                this.SPs.sWZ = this.TextToDouble(this.tbrz.Text);

                // K is written last, so it is the value most likely to stay old when an earlier
                // box fails to parse.
                this.SPs.K = this.TextToDouble(this.tbk.Text);
            }
            catch
            {
                throw;
            }            
        }

        /// <summary>
        /// 显示到界面
        /// </summary>
        public void Show2UI()
        {
            // ToString uses the current culture, which matches double.Parse in TextToDouble, so a value shown
            // here reads back the same way on the same device.
            this.tbdx.Text = this.SPs.DX.ToString();
            this.tbdy.Text = this.SPs.DY.ToString();
            this.tbdz.Text = this.SPs.DZ.ToString();

            // Rotations are read from sWX, sWY and sWZ, the same fields SaveFromUI writes, so a
            // save followed by a show round-trips them.
            this.tbrx.Text = this.SPs.sWX.ToString();
            this.tbry.Text = this.SPs.sWY.ToString();
            this.tbrz.Text = this.SPs.sWZ.ToString();

            this.tbk.Text = this.SPs.K.ToString();
        }

        /// <summary>
        /// An empty box gives 0. Whitespace or non-numeric text makes double.Parse throw, and
        /// SaveFromUI passes that on. For example, "" gives 0 and "1.5" gives 1.5.
        /// </summary>
        private double TextToDouble(string strText)
        {
            double dValue;

            // Only the exact empty string maps to 0. A single space goes to double.Parse and
            // throws.
            if (strText == "")
                dValue = 0;
            else
                dValue = double.Parse(strText);

            return dValue;
        }
    }
}
