/*
 * A user control that edits a ParaPolyRegression held in PolyRegression: four coefficients, A00,
 * A01, A10 and A11, for each of the North, East and Up components. Show2UI writes the twelve
 * values into text boxes, and SaveFromUI parses them back through TextToDouble, where an empty box
 * becomes 0. The rows run NA00 to NA11, then EA00 to EA11, then UA00 to UA11 from top to bottom,
 * and the tab order 1 to 12 follows the same sequence. PolyRegression is the only state linking
 * display and storage. The two event handlers are wired in InitializeComponent and have empty
 * bodies.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 多项式拟合参数的编辑控件
    /// </summary>
    public class ctlParaPolyRegressionEditor : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The label field numbers do not follow row order. label11 is the EA11 row, label8 to
        /// label10 are UA00 to UA10, and label12 is UA11.
        /// </summary>
        System.Windows.Forms.Label label1;
        System.Windows.Forms.TextBox tbna00;

        System.Windows.Forms.Label label2;
        System.Windows.Forms.TextBox tbna01;

        System.Windows.Forms.Label label3;
        System.Windows.Forms.TextBox tbna10;

        System.Windows.Forms.Label label4;
        System.Windows.Forms.TextBox tbna11;

        System.Windows.Forms.Label label5;
        System.Windows.Forms.TextBox tbEa00;

        System.Windows.Forms.Label label6;
        System.Windows.Forms.TextBox tbEa01;

        System.Windows.Forms.Label label7;
        System.Windows.Forms.TextBox tbEa10;       

        System.Windows.Forms.Label label11;
        System.Windows.Forms.TextBox tbEa11;

        System.Windows.Forms.Label label8;
        System.Windows.Forms.TextBox tbua00;

        System.Windows.Forms.Label label9;
        System.Windows.Forms.TextBox tbua01;

        System.Windows.Forms.Label label10;
        System.Windows.Forms.TextBox tbua10;

        System.Windows.Forms.Label label12;
        System.Windows.Forms.TextBox tbua11;
        

        /// <summary>
        /// InitializeComponent never assigns components, so only base.Dispose releases the child
        /// controls.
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
        /// Several label Name strings differ from their field names. label1 is named "LABE", label5
        /// "label1", label6 "label5", label7 "label6", label11 "label7" and label12 "label11", so a
        /// lookup by Name finds a different row than the field suggests. Rows are 24 pixels apart.
        /// The last box ends at y=290, inside the control's height of 294.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.tbna00 = new System.Windows.Forms.TextBox();

            this.label2 = new System.Windows.Forms.Label();
            this.tbna01 = new System.Windows.Forms.TextBox();

            this.label3 = new System.Windows.Forms.Label();
            this.tbna10 = new System.Windows.Forms.TextBox();

            this.label4 = new System.Windows.Forms.Label();
            this.tbna11 = new System.Windows.Forms.TextBox();

            this.label5 = new System.Windows.Forms.Label();
            this.tbEa00 = new System.Windows.Forms.TextBox();

            this.label6 = new System.Windows.Forms.Label();
            this.tbEa01 = new System.Windows.Forms.TextBox();

            this.label7 = new System.Windows.Forms.Label();
            this.tbEa10 = new System.Windows.Forms.TextBox();

            this.label11 = new System.Windows.Forms.Label();
            this.tbEa11 = new System.Windows.Forms.TextBox();

            this.label8 = new System.Windows.Forms.Label();
            this.tbua00 = new System.Windows.Forms.TextBox();

            this.label9 = new System.Windows.Forms.Label();
            this.tbua01 = new System.Windows.Forms.TextBox();

            this.label10 = new System.Windows.Forms.Label();
            this.tbua10 = new System.Windows.Forms.TextBox();

            this.label12 = new System.Windows.Forms.Label();
            this.tbua11 = new System.Windows.Forms.TextBox();

            this.SuspendLayout();

            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "LABE";
            this.label1.Size = new System.Drawing.Size(56, 18);
            this.label1.Text = "NA00";

            this.tbna00.Location = new System.Drawing.Point(65, 3);
            this.tbna00.Name = "tbna00";
            this.tbna00.Size = new System.Drawing.Size(138, 23);
            this.tbna00.TabIndex = 1;

            this.label2.Location = new System.Drawing.Point(3, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 18);
            this.label2.Text = "NA01";
            this.label2.ParentChanged += new System.EventHandler(this.label2_ParentChanged);

            this.tbna01.Location = new System.Drawing.Point(65, 27);
            this.tbna01.Name = "tbna01";
            this.tbna01.Size = new System.Drawing.Size(138, 23);
            this.tbna01.TabIndex = 2;

            this.label3.Location = new System.Drawing.Point(3, 54);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 18);
            this.label3.Text = "NA10";

            this.tbna10.Location = new System.Drawing.Point(65, 51);
            this.tbna10.Name = "tbna10";
            this.tbna10.Size = new System.Drawing.Size(138, 23);
            this.tbna10.TabIndex = 3;

            this.label4.Location = new System.Drawing.Point(3, 78);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 18);
            this.label4.Text = "NA11";

            this.tbna11.Location = new System.Drawing.Point(65, 75);
            this.tbna11.Name = "tbna11";
            this.tbna11.Size = new System.Drawing.Size(138, 23);
            this.tbna11.TabIndex = 4;

            this.label5.Location = new System.Drawing.Point(3, 102);
            this.label5.Name = "label1";
            this.label5.Size = new System.Drawing.Size(56, 18);
            this.label5.Text = "EA00";

            this.tbEa00.Location = new System.Drawing.Point(65, 99);
            this.tbEa00.Name = "tbEa00";
            this.tbEa00.Size = new System.Drawing.Size(138, 23);
            this.tbEa00.TabIndex = 5;

            this.label6.Location = new System.Drawing.Point(3, 126);
            this.label6.Name = "label5";
            this.label6.Size = new System.Drawing.Size(56, 18);
            this.label6.Text = "EA01";
            this.label6.ParentChanged += new System.EventHandler(this.label2_ParentChanged);

            this.tbEa01.Location = new System.Drawing.Point(65, 123);
            this.tbEa01.Name = "tbEa01";
            this.tbEa01.Size = new System.Drawing.Size(138, 23);
            this.tbEa01.TabIndex = 6;

            this.label7.Location = new System.Drawing.Point(3, 150);
            this.label7.Name = "label6";
            this.label7.Size = new System.Drawing.Size(56, 18);
            this.label7.Text = "EA10";

            this.tbEa10.Location = new System.Drawing.Point(65, 147);
            this.tbEa10.Name = "tbEa10";
            this.tbEa10.Size = new System.Drawing.Size(138, 23);
            this.tbEa10.TabIndex = 7;

            this.label11.Location = new System.Drawing.Point(3, 174);
            this.label11.Name = "label7";
            this.label11.Size = new System.Drawing.Size(56, 18);
            this.label11.Text = "EA11";

            this.tbEa11.Location = new System.Drawing.Point(65, 171);
            this.tbEa11.Name = "tbEa11";
            this.tbEa11.Size = new System.Drawing.Size(138, 23);
            this.tbEa11.TabIndex = 8;

            this.label8.Location = new System.Drawing.Point(3, 198);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(56, 18);
            this.label8.Text = "UA00";

            this.tbua00.Location = new System.Drawing.Point(65, 195);
            this.tbua00.Name = "tbua00";
            this.tbua00.Size = new System.Drawing.Size(138, 23);
            this.tbua00.TabIndex = 9;

            this.label9.Location = new System.Drawing.Point(3, 222);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(56, 18);
            this.label9.Text = "UA01";
            this.label9.ParentChanged += new System.EventHandler(this.label2_ParentChanged);

            this.tbua01.Location = new System.Drawing.Point(65, 219);
            this.tbua01.Name = "tbua01";
            this.tbua01.Size = new System.Drawing.Size(138, 23);
            this.tbua01.TabIndex = 10;

            this.label10.Location = new System.Drawing.Point(3, 246);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(56, 18);
            this.label10.Text = "UA10";

            this.tbua10.Location = new System.Drawing.Point(65, 243);
            this.tbua10.Name = "tbua10";
            this.tbua10.Size = new System.Drawing.Size(138, 23);
            this.tbua10.TabIndex = 11;

            this.label12.Location = new System.Drawing.Point(3, 270);
            this.label12.Name = "label11";
            this.label12.Size = new System.Drawing.Size(56, 18);
            this.label12.Text = "UA11";

            this.tbua11.Location = new System.Drawing.Point(65, 267);
            this.tbua11.Name = "tbua11";
            this.tbua11.Size = new System.Drawing.Size(138, 23);
            this.tbua11.TabIndex = 12;

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

            this.Controls.Add(this.tbua11);
            this.Controls.Add(this.tbEa11);
            this.Controls.Add(this.tbna11);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbua10);
            this.Controls.Add(this.tbEa10);
            this.Controls.Add(this.tbna10);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbua01);
            this.Controls.Add(this.tbEa01);
            this.Controls.Add(this.tbna01);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbua00);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.tbEa00);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.tbna00);
            this.Controls.Add(this.label1);

            this.Name = "ctlParaPolyRegressionEditor";
            this.Size = new System.Drawing.Size(206, 294);
            this.Click += new System.EventHandler(this.ctlParaPolyRegressionEditor_Click);

            this.ResumeLayout(false);
        }

        /// <summary>
        /// This stays null for the control's lifetime, so the check in Dispose always skips.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        //最小二乘拟合
        public ParaPolyRegression PolyRegression = new ParaPolyRegression();
       
        /// <summary>
        /// 构造函数
        /// </summary>
        public ctlParaPolyRegressionEditor()
        {
            // The text boxes exist only after this call, so Show2UI and SaveFromUI must not run
            // before construction finishes.
            this.InitializeComponent();            
        }

        /// <summary>
        /// 从界面保存
        /// </summary>
        public void SaveFromUI()
        {
            // The bare rethrow leaves the exception and its stack trace unchanged.
            try
            {
                // Boxes are read in N, E, U order. The first unparsable box stops the rest, so
                // earlier coefficients update while later ones keep their previous values. The
                // catch passes the error on, so the caller keeps its own coefficients.
                this.PolyRegression.North.A00 = this.TextToDouble(this.tbna00.Text);
                this.PolyRegression.North.A01 = this.TextToDouble(this.tbna01.Text);
                this.PolyRegression.North.A10 = this.TextToDouble(this.tbna10.Text);
                this.PolyRegression.North.A11 = this.TextToDouble(this.tbna11.Text);

                // East follows North. If any North box fails to parse, none of the East or Up
                // values change.
                this.PolyRegression.East.A00 = this.TextToDouble(this.tbEa00.Text);                
                this.PolyRegression.East.A01 = this.TextToDouble(this.tbEa01.Text);
                this.PolyRegression.East.A10 = this.TextToDouble(this.tbEa10.Text);
                this.PolyRegression.East.A11 = this.TextToDouble(this.tbEa11.Text);

                // Up coefficients are written last, so they are the ones that keep old values most
                // often after a parse error.
                this.PolyRegression.Up.A00 = this.TextToDouble(this.tbua00.Text);
                this.PolyRegression.Up.A01 = this.TextToDouble(this.tbua01.Text);
                this.PolyRegression.Up.A10 = this.TextToDouble(this.tbua10.Text);
                this.PolyRegression.Up.A11 = this.TextToDouble(this.tbua11.Text);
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
            // Each coefficient goes to its own box, so the order of these assignments does not
            // matter.
            this.tbna00.Text = this.PolyRegression.North.A00.ToString();            
            // A10 is written before A01 here, while SaveFromUI reads A01 first. Each value still
            // lands in its own box.
            this.tbna10.Text = this.PolyRegression.North.A10.ToString();
            this.tbna01.Text = this.PolyRegression.North.A01.ToString();
            this.tbna11.Text = this.PolyRegression.North.A11.ToString();


            this.tbEa00.Text = this.PolyRegression.East.A00.ToString();
            this.tbEa10.Text = this.PolyRegression.East.A10.ToString();
            this.tbEa01.Text = this.PolyRegression.East.A01.ToString();
            this.tbEa11.Text = this.PolyRegression.East.A11.ToString();

            this.tbua00.Text = this.PolyRegression.Up.A00.ToString();
            this.tbua10.Text = this.PolyRegression.Up.A10.ToString();
            this.tbua01.Text = this.PolyRegression.Up.A01.ToString();
            this.tbua11.Text = this.PolyRegression.Up.A11.ToString();
        }

        /// <summary>
        /// An empty box gives 0. Any other text that double.Parse rejects throws through SaveFromUI
        /// to its caller.
        /// </summary>
        private double TextToDouble(string strText)
        {
            double dValue;

            // Only the exact empty string maps to 0. For example, "" gives 0, " " throws, and "-3"
            // gives -3.
            if (strText == "")
                dValue = 0;
            else
                dValue = double.Parse(strText);

            return dValue;
        }

        /// <summary>
        /// This handler is subscribed by label2, label6 and label9 in InitializeComponent. Removing
        /// it means removing those three subscriptions too.
        /// </summary>
        void label2_ParentChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// This handler is subscribed to the control's Click event in InitializeComponent. The two
        /// go together.
        /// </summary>
        void ctlParaPolyRegressionEditor_Click(object sender, EventArgs e)
        {
            
        }
    }
}
