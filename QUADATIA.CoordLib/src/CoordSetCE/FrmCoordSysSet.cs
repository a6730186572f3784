/*
 * Shows a fixed-size dialog, centered on its parent, that holds a DatumSet editor above OK and
 * Cancel buttons. OK saves through datumSet1.SaveDatum and then returns DialogResult.OK. Cancel or
 * Escape returns DialogResult.Cancel without saving.
 */
using System;
using System.Windows.Forms;

namespace QUADATIA.CoordSetCE
{
    /// <summary>
    /// 坐标系统设置对话框; the caller sets datumSet1 up and gives the caption
    /// </summary>
    public class FrmCoordSysSet : Form
    {
        public DatumSet datumSet1;
        System.Windows.Forms.Button btnOK;
        System.Windows.Forms.Button btnCancel;


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.datumSet1 = new DatumSet();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();

            this.SuspendLayout();

            this.datumSet1.Location = new System.Drawing.Point(3, 3);
            this.datumSet1.Name = "datumSet1";
            this.datumSet1.Size = new System.Drawing.Size(780, 324);
            this.datumSet1.TabIndex = 1;

            this.btnOK.Location = new System.Drawing.Point(610, 333);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 27);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);

            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(696, 333);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 27);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(786, 366);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.datumSet1);

            this.Name = "FrmCoordSysSet";

            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmCoordSysSet()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Writes the edits into the datum and its .dam file, then closes with OK.
        /// </summary>
        void btnOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal dialog, so it is set after SaveDatum. If
            // SaveDatum throws, the result is never set to OK.
            this.datumSet1.SaveDatum();
            this.DialogResult = DialogResult.OK;
        }
    }
}
