/*
 * Edits one coordinate-system datum in a WinForms user control. The name, ellipsoid, projection
 * and transform fields sit in the left column, with the seven-parameter and polynomial-regression
 * editors to the right. The caller sets tempPar and calls InitControl, then sets datumPar and
 * DatumName and calls ShowDatum. SaveDatum later reads every field back into the same datumPar
 * object and writes it to a .dam file. Picking a transform enables the regression editor only for
 * the polynomial-regression model.
 */
using System;
using System.IO;
using System.Windows.Forms;
using QUADATIA.CoordLib;

namespace QUADATIA.CoordSetCE
{
    /// <summary>
    /// 坐标系统参数的编辑控件
    /// </summary>
    public class DatumSet : UserControl
    {
        System.Windows.Forms.Label label1;
        System.Windows.Forms.TextBox tbName;

        System.Windows.Forms.Label label2;
        System.Windows.Forms.ComboBox cbSouceEllips;

        System.Windows.Forms.Label label3;
        System.Windows.Forms.ComboBox cbLocalEllips;

        System.Windows.Forms.Label label4;
        System.Windows.Forms.ComboBox cbProjModel;

        System.Windows.Forms.Label label5;
        System.Windows.Forms.TextBox tbLo;

        System.Windows.Forms.Label label6;
        System.Windows.Forms.TextBox tbBo;

        System.Windows.Forms.Label label7;
        System.Windows.Forms.TextBox tbNF;

        System.Windows.Forms.Label label8;
        System.Windows.Forms.TextBox tbEF;

        System.Windows.Forms.Label label9;
        System.Windows.Forms.TextBox tbKo;

        System.Windows.Forms.Label label10;
        System.Windows.Forms.TextBox tbPH;

        System.Windows.Forms.Label label11;
        System.Windows.Forms.ComboBox cbConvertModel;

        System.Windows.Forms.Label label12;
        ctl7ParaEditor ctl7Para;

        System.Windows.Forms.Label label13;
        ctlParaPolyRegressionEditor ctlPolyRegression;


        /// <summary>
        /// Disposes the container only on an explicit Dispose, not from the finalizer; the child
        /// controls are disposed by the base class.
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
        /// Labels sit at x=3 and inputs at x=156, with rows 24 pixels apart. TabIndex runs 1 to 13
        /// in row order, so tabbing follows the rows. Layout is suspended until every control is
        /// placed and added.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();

            this.label2 = new System.Windows.Forms.Label();
            this.cbSouceEllips = new System.Windows.Forms.ComboBox();

            this.label3 = new System.Windows.Forms.Label();
            this.cbLocalEllips = new System.Windows.Forms.ComboBox();

            this.label4 = new System.Windows.Forms.Label();
            this.cbProjModel = new System.Windows.Forms.ComboBox();

            this.label5 = new System.Windows.Forms.Label();
            this.tbLo = new System.Windows.Forms.TextBox();

            this.label6 = new System.Windows.Forms.Label();
            this.tbBo = new System.Windows.Forms.TextBox();

            this.label7 = new System.Windows.Forms.Label();
            this.tbNF = new System.Windows.Forms.TextBox();

            this.label8 = new System.Windows.Forms.Label();
            this.tbEF = new System.Windows.Forms.TextBox();

            this.label9 = new System.Windows.Forms.Label();
            this.tbKo = new System.Windows.Forms.TextBox();

            this.label10 = new System.Windows.Forms.Label();
            this.tbPH = new System.Windows.Forms.TextBox();

            this.label11 = new System.Windows.Forms.Label();
            this.cbConvertModel = new System.Windows.Forms.ComboBox();

            this.label12 = new System.Windows.Forms.Label();
            this.ctl7Para = new ctl7ParaEditor();

            this.label13 = new System.Windows.Forms.Label();
            this.ctlPolyRegression = new ctlParaPolyRegressionEditor();

            this.SuspendLayout();

            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 18);
            this.label1.Text = "Datum name";

            this.tbName.Location = new System.Drawing.Point(156, 3);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(176, 23);
            this.tbName.TabIndex = 1;

            this.label2.Location = new System.Drawing.Point(3, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(150, 18);
            this.label2.Text = "Source ellipsoid";

            this.cbSouceEllips.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSouceEllips.Location = new System.Drawing.Point(156, 27);
            this.cbSouceEllips.Name = "cbSouceEllips";
            this.cbSouceEllips.Size = new System.Drawing.Size(176, 23);
            this.cbSouceEllips.TabIndex = 2;

            this.label3.Location = new System.Drawing.Point(3, 54);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(150, 18);
            this.label3.Text = "Local ellipsoid";

            this.cbLocalEllips.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLocalEllips.Location = new System.Drawing.Point(156, 51);
            this.cbLocalEllips.Name = "cbLocalEllips";
            this.cbLocalEllips.Size = new System.Drawing.Size(176, 23);
            this.cbLocalEllips.TabIndex = 3;

            this.label4.Location = new System.Drawing.Point(3, 78);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(150, 18);
            this.label4.Text = "Projection";

            this.cbProjModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProjModel.Location = new System.Drawing.Point(156, 75);
            this.cbProjModel.Name = "cbProjModel";
            this.cbProjModel.Size = new System.Drawing.Size(176, 23);
            this.cbProjModel.TabIndex = 4;

            this.label5.Location = new System.Drawing.Point(3, 102);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(150, 18);
            this.label5.Text = "Central meridian(d:m:s)";

            this.tbLo.Location = new System.Drawing.Point(156, 99);
            this.tbLo.Name = "tbLo";
            this.tbLo.Size = new System.Drawing.Size(176, 23);
            this.tbLo.TabIndex = 5;

            this.label6.Location = new System.Drawing.Point(3, 126);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(150, 18);
            this.label6.Text = "Origin latitude(d:m:s)";

            this.tbBo.Location = new System.Drawing.Point(156, 123);
            this.tbBo.Name = "tbBo";
            this.tbBo.Size = new System.Drawing.Size(176, 23);
            this.tbBo.TabIndex = 6;

            this.label7.Location = new System.Drawing.Point(3, 150);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(150, 18);
            this.label7.Text = "False northing(m)";

            this.tbNF.Location = new System.Drawing.Point(156, 147);
            this.tbNF.Name = "tbNF";
            this.tbNF.Size = new System.Drawing.Size(176, 23);
            this.tbNF.TabIndex = 7;

            this.label8.Location = new System.Drawing.Point(3, 174);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(150, 18);
            this.label8.Text = "False easting(m)";

            this.tbEF.Location = new System.Drawing.Point(156, 171);
            this.tbEF.Name = "tbEF";
            this.tbEF.Size = new System.Drawing.Size(176, 23);
            this.tbEF.TabIndex = 8;

            this.label9.Location = new System.Drawing.Point(3, 198);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(150, 18);
            this.label9.Text = "Scale factor";

            this.tbKo.Location = new System.Drawing.Point(156, 195);
            this.tbKo.Name = "tbKo";
            this.tbKo.Size = new System.Drawing.Size(176, 23);
            this.tbKo.TabIndex = 9;

            this.label10.Location = new System.Drawing.Point(3, 222);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(150, 18);
            this.label10.Text = "Projection height(m)";

            this.tbPH.Location = new System.Drawing.Point(156, 219);
            this.tbPH.Name = "tbPH";
            this.tbPH.Size = new System.Drawing.Size(176, 23);
            this.tbPH.TabIndex = 10;

            this.label11.Location = new System.Drawing.Point(3, 246);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(150, 18);
            this.label11.Text = "Datum transform";

            this.cbConvertModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbConvertModel.Location = new System.Drawing.Point(156, 243);
            this.cbConvertModel.Name = "cbConvertModel";
            this.cbConvertModel.Size = new System.Drawing.Size(176, 23);
            this.cbConvertModel.TabIndex = 11;
            this.cbConvertModel.SelectedIndexChanged += new System.EventHandler(this.cbConvertModel_SelectedIndexChanged);

            this.label12.Location = new System.Drawing.Point(340, 6);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(218, 18);
            this.label12.Text = "Seven parameters";

            this.ctl7Para.Location = new System.Drawing.Point(340, 27);
            this.ctl7Para.Name = "ctl7Para";
            this.ctl7Para.Size = new System.Drawing.Size(218, 174);
            this.ctl7Para.TabIndex = 12;

            this.label13.Location = new System.Drawing.Point(570, 6);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(206, 18);
            this.label13.Text = "Polynomial regression";

            this.ctlPolyRegression.Location = new System.Drawing.Point(570, 27);
            this.ctlPolyRegression.Name = "ctlPolyRegression";
            this.ctlPolyRegression.Size = new System.Drawing.Size(206, 294);
            this.ctlPolyRegression.TabIndex = 13;

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

            this.Controls.Add(this.ctlPolyRegression);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.ctl7Para);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.cbConvertModel);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.tbPH);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.tbKo);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.tbEF);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.tbNF);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tbBo);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tbLo);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cbProjModel);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbLocalEllips);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbSouceEllips);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.label1);

            this.Name = "DatumSet";
            this.Size = new System.Drawing.Size(780, 324);

            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 坐标系统文件(*.dam)所在的目录
        /// </summary>
        public string GeoPath { get; set; } = Application.StartupPath + "\\CoordSet";
        public string SysPath { get; set; } = Application.StartupPath + "\\CoordSet";
        /// <summary>
        /// 工程目录, OK saves the datum there as DatumName.dam
        /// </summary>
        public string ProjPath { get; set; }
        /// <summary>
        /// Shown in tbName and used as the file name when saving.
        /// </summary>
        public string DatumName { get; set; }

        /// <summary>
        /// 椭球表
        /// </summary>
        public QUADATIATempPar tempPar { get; set; }
        /// <summary>
        /// 坐标系统参数, written only on OK
        /// </summary>
        public QUADATIADatumPar datumPar { get; set; } = new QUADATIADatumPar();

        /// <summary>
        /// 构造函数
        /// </summary>
        public DatumSet()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Fills the choice lists. The item index is the value stored in the datum: the ellipsoids in
        /// the order of tempPar.pEllipser, the projections and transforms in enum order.
        /// </summary>
        public void InitControl()
        {
            // tempPar must be set first. Both ellipsoid lists get the same entries, so one index
            // means the same ellipsoid in either box.
            this.cbSouceEllips.Items.Clear();
            this.cbSouceEllips.Items.AddRange(this.tempPar.pEllipser);
            this.cbLocalEllips.Items.Clear();
            this.cbLocalEllips.Items.AddRange(this.tempPar.pEllipser);
            this.cbProjModel.Items.Clear();
            this.cbProjModel.Items.AddRange(Enum.GetNames(typeof(Coord.ProjectionEnum)));
            this.cbConvertModel.Items.Clear();
            this.cbConvertModel.Items.AddRange(Enum.GetNames(typeof(Coord.ConvertEnum)));
        }

        /// <summary>
        /// 显示到界面
        /// </summary>
        public void ShowDatum()
        {
            this.tbName.Text = this.DatumName;
            // The lists must already be filled by InitControl, or an index beyond the item count
            // throws; -1 clears the selection.
            this.cbSouceEllips.SelectedIndex = this.datumPar.SouceEllips;
            this.cbLocalEllips.SelectedIndex = this.datumPar.LocalEllips;
            this.cbProjModel.SelectedIndex = this.datumPar.ProjModel;

            // Angles are kept in radians and shown in the d:m:s form that DMSParser reads back in
            // SaveDatum.
            this.tbLo.Text = Coord.Radian2DMS(3, this.datumPar.ProjParams.Lo, false, false);
            this.tbBo.Text = Coord.Radian2DMS(3, this.datumPar.ProjParams.Bo, false, true);
            this.tbNF.Text = this.datumPar.ProjParams.NF.ToString();
            this.tbEF.Text = this.datumPar.ProjParams.EF.ToString();
            this.tbKo.Text = this.datumPar.ProjParams.Ko.ToString();
            this.tbPH.Text = this.datumPar.ProjParams.PH.ToString();

            // Setting the index raises SelectedIndexChanged when the value changes, so the
            // regression editor's enabled state follows the loaded model.
            this.cbConvertModel.SelectedIndex = this.datumPar.ConvertModel;
            // The editors receive the datum's own objects and then display them.
            this.ctl7Para.SPs = this.datumPar.SevenParams;
            this.ctl7Para.Show2UI();
            this.ctlPolyRegression.PolyRegression = this.datumPar.PolyRegression;
            this.ctlPolyRegression.Show2UI();
        }

        /// <summary>
        /// Writes the shown values back into datumPar and saves it as ProjPath\DatumName.dam. As in
        /// the editor controls, a box that does not parse stops the rest, which keep their values.
        /// </summary>
        internal void SaveDatum()
        {
            // Taken before the try block, so the name is always updated and always used for the
            // file name.
            this.DatumName = this.tbName.Text;
            try
            {
                // An empty selection is stored as -1.
                this.datumPar.SouceEllips = this.cbSouceEllips.SelectedIndex;
                this.datumPar.LocalEllips = this.cbLocalEllips.SelectedIndex;

                this.datumPar.ProjParams.Lo = Coord.DMSParser(3, this.tbLo.Text);
                this.datumPar.ProjParams.Bo = Coord.DMSParser(3, this.tbBo.Text);
                this.datumPar.ProjParams.NF = double.Parse(this.tbNF.Text);
                this.datumPar.ProjParams.EF = double.Parse(this.tbEF.Text);
                this.datumPar.ProjParams.Ko = double.Parse(this.tbKo.Text);
                this.datumPar.ProjParams.PH = double.Parse(this.tbPH.Text);
                // Set after Lo: the setter takes the zone number from the central meridian.
                this.datumPar.ProjModel = this.cbProjModel.SelectedIndex;

                this.datumPar.ConvertModel = this.cbConvertModel.SelectedIndex;
                // SaveFromUI must run before SPs is read, so the datum receives the values typed
                // in the editor.
                this.ctl7Para.SaveFromUI();
                this.datumPar.SevenParams = this.ctl7Para.SPs;
                this.ctlPolyRegression.SaveFromUI();
                this.datumPar.PolyRegression = this.ctlPolyRegression.PolyRegression;
            }
            catch
            {
            }

            // The file is written even when parsing stopped early, with whatever values datumPar
            // then holds. An existing file of the same name is overwritten.
            StreamWriter sw = new StreamWriter(this.ProjPath + "\\" + this.DatumName + ".dam");
            this.datumPar.DataTextOut(sw, null, true);
            sw.Close();
        }

        /// <summary>
        /// The regression coefficients are used only by the polynomial-regression model.
        /// </summary>
        void cbConvertModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This works because the items are the enum names in enum order, so the selected index
            // matches the enum value.
            this.ctlPolyRegression.Enabled = this.cbConvertModel.SelectedIndex == (int)Coord.ConvertEnum.PolynomialRegression;
        }
    }
}
