/*
 * Shows the numbered points from CoordForTide.txt under the project root in a grid and lets the
 * user edit, mark and save them. The grid columns are, in order, a mark cell, the number, X and Y.
 * Loading parses "n,X,Y" lines into g_nXY and copies them into the grid. Clicking mark cells
 * toggles "O"; Save rewrites the file from the grid, and OK gathers the marked rows' X and Y into
 * arrPtForTideArea, then closes with DialogResult.OK so the caller can read that array.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;
using System.Resources;

namespace OdataP
{
    public class frmCoordForTide : Form
    {
        /// <summary>
        /// Starts at 29 entries, but ReadCoordTideToArr resizes it to the number of lines read (none
        /// when the file is missing).
        /// </summary>
        public nXY[] g_nXY = new nXY[29];
        /// <summary>
        /// Concatenated directly with "CoordForTide.txt" with no separator added, so it must
        /// already end with one.
        /// </summary>
        string m_ProjRootCoord = "";

        /// <summary>
        /// After OK it holds the marked points, or a single (0,0) point when two or fewer rows were
        /// marked.
        /// </summary>
        public PointF[] arrPtForTideArea = new PointF[10];

        /// <summary>
        /// The root given here is the folder both the load and the save paths are built from.
        /// </summary>
        public frmCoordForTide(String strMainProjRoot)
        {
            InitializeComponent();
            m_ProjRootCoord = strMainProjRoot;
        }

        /// <summary>
        /// Fills arrNXY from lines of the form "n,X,Y", growing the array one element at a time and
        /// trimming it to the line count at the end. If the file is missing, the array is emptied.
        /// If a line fails to parse, the array is trimmed to the rows read before it.
        /// </summary>
        private void ReadCoordTideToArr(String PathCoord, ref nXY[] arrNXY)
        {
            //Define Local variable
            string strBuffr = "";
            string[] arrBuffr;
            int intFNum = 0;
            int i = 0;

            if (!File.Exists(PathCoord))
            {
                MessageBox.Show(PathCoord + DataProcessEnCHs.strCoordTideNotExist);
                arrNXY = new nXY[0];
                return;
            }
            StreamReader da = new StreamReader(PathCoord, System.Text.Encoding.Default);
            try
            {
                strBuffr = da.ReadLine();
                // intFNum tracks the current array length, which grows one slot at a time.
                intFNum = arrNXY.Length;
                i = 0;
                while (strBuffr != null)
                {

                    arrBuffr = strBuffr.Split(',');
                    // Convert.ToInt16 throws for numbers outside -32768 to 32767, and a line with
                    // fewer than three fields throws too; both land in the catch.
                    arrNXY[i].n = Convert.ToInt16(arrBuffr[0]);
                    arrNXY[i].X = Convert.ToDouble(arrBuffr[1]);
                    arrNXY[i].Y = Convert.ToDouble(arrBuffr[2]);

                    strBuffr = da.ReadLine();
                    i++;
                    // With the default 29 slots, the 29th row makes i 29, so the array grows to 30
                    // before the next row; a 5-line file ends trimmed to 5.
                    if (intFNum <= i)
                    {
                        intFNum++;
                        Array.Resize(ref arrNXY, intFNum);
                    }
                }
                Array.Resize(ref arrNXY, i);
            }
            catch (Exception ee1)
            {
                // i counts only rows fully read, so a row that failed partway is cut off.
                Array.Resize(ref arrNXY, i);
                MessageBox.Show(ee1.ToString());
            }
            finally
            {
                da.Close();
            }
        }

        /// <summary>
        /// The mark column is left blank, so no point starts marked; rows are appended to whatever
        /// the grid already holds.
        /// </summary>
        private void ArrCoordTideToDgrd(nXY[] arrNXY, DataGridView dgrd)
        {
            string strA = "";
            string strN = "";
            string strX = "";
            string strY = "";

            for (int i = 0; i <= arrNXY.Length - 1; i++)
            {
                strN = arrNXY[i].n.ToString();
                strX = arrNXY[i].X.ToString();
                strY = arrNXY[i].Y.ToString();
                dgrd.Rows.Add(strA, strN, strX, strY);
            }
        }

        private void frmCoordForTide_Load(object sender, EventArgs e)
        {
            // Reading must come first, as the grid is filled from the array it produces.
            ReadCoordTideToArr(m_ProjRootCoord + "CoordForTide.txt", ref g_nXY);

            ArrCoordTideToDgrd(g_nXY, dgrdCoordTide);
        }

        private void btnCoordTideDel_Click(object sender, EventArgs e)
        {
            if (dgrdCoordTide.SelectedRows.Count == 0) { return; }
            foreach (DataGridViewRow RowSel in dgrdCoordTide.SelectedRows)
            {
                dgrdCoordTide.Rows.RemoveAt(RowSel.Index);
            }
            // The button stays disabled until the grid's Click handler enables it again for a new
            // selection.
            btnCoordTideDel.Enabled = false;
        }

        private void btnCoordTideInsert_Click(object sender, EventArgs e)
        {
            int RowSelIndex = 0;
            RowSelIndex = dgrdCoordTide.CurrentRow.Index;//當前滑鼠點取的列索引
            if (RowSelIndex == dgrdCoordTide.Rows.Count - 1) { return; }//最後一行的新建行
            dgrdCoordTide.Rows.Insert(RowSelIndex + 1, "", "", "", "");//在指定行加入空白列
        }

        /// <summary>
        /// The grid is saved as it stands, including edits, inserts and deletions not yet saved.
        /// </summary>
        private void btnCoordTideSave_Click(object sender, EventArgs e)
        {
            DgrdCoordTideToTxt(m_ProjRootCoord + "CoordForTide.txt");//寫入指定專案路徑下CoordForTide.txt
            MessageBox.Show(DataProcessEnCHs.strwMsgCoordTidePath + m_ProjRootCoord + "CoordForTide.txt");
        }

        /// <summary>
        /// 將dgrd資訊轉為txt並寫入指定路徑下
        /// </summary>
        /// <param name="strPathTo">輸出txt路徑及檔名</param>
        private void DgrdCoordTideToTxt(string strPathTo)
        {
            if (File.Exists(strPathTo))
            {
                FileSystem.DeleteFile(strPathTo, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);//若已有檔案則丟入資源回收桶
            }
            using StreamWriter Writ = new StreamWriter(strPathTo);//檔案寫入對象
            string strCr = "";
            // Stops at Rows.Count - 2 to skip the new-row placeholder. A row with an empty number,
            // X or Y cell is left out, as the reader could not read it back.
            for (int i = 0; i <= dgrdCoordTide.Rows.Count - 2; i++)
            {
                if (Convert.ToString(dgrdCoordTide[1, i].Value) == "" || Convert.ToString(dgrdCoordTide[2, i].Value) == ""
                    || Convert.ToString(dgrdCoordTide[3, i].Value) == "") { continue; }
                // The space after each comma is accepted by the number parsing in
                // ReadCoordTideToArr, so a saved file loads back.
                strCr = dgrdCoordTide[1, i].Value.ToString() + ", ";
                strCr = strCr + dgrdCoordTide[2, i].Value.ToString() + ", ";
                strCr = strCr + dgrdCoordTide[3, i].Value.ToString();
                Writ.WriteLine(strCr);
            }
            Writ.Close();
        }

        private void btnCoordTideExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Walks every real row, skipping the new-row placeholder, and collects X and Y from
        /// columns 2 and 3 of rows marked "O"; the number column is not used.
        /// </summary>
        private void btnCoordTideOK_Click(object sender, EventArgs e)
        {
            int j = 0;

            // Reset so points from an earlier OK press do not remain.
            arrPtForTideArea = new PointF[10];//使用固定大小數值，不需downsizing

            for (int i = 0; i <= dgrdCoordTide.Rows.Count - 2; i++)
            {
                if (dgrdCoordTide[0, i].Value != null && dgrdCoordTide[0, i].Value.ToString() == "O")
                {
                    //若限制區域選中點數大於10時，給提示
                    if (j >= 10)
                    {
                        // On the eleventh marked row the user is warned and the form stays open
                        // with no DialogResult set.
                        MessageBox.Show(DataProcessEnCHs.strMsgPolygonLimite);
                        arrPtForTideArea = new PointF[10];
                        //參數不傳值
                        return;
                    }
                    arrPtForTideArea[j].X = Convert.ToSingle(dgrdCoordTide[2, i].Value);
                    arrPtForTideArea[j].Y = Convert.ToSingle(dgrdCoordTide[3, i].Value);
                    j++;
                }
            }

            // Example: 0, 1 or 2 marked rows give a one-element array holding (0,0); 4 marked rows
            // give length 4.
            if (j <= 2)
            {
                Array.Resize(ref arrPtForTideArea, 1);
            }
            else
            {
                Array.Resize(ref arrPtForTideArea, j);
            }

            // Setting DialogResult is what tells the ShowDialog caller to read arrPtForTideArea;
            // Exit closes without it.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Enables delete only when whole rows are selected and none of them is the new-row
        /// placeholder, which cannot be removed.
        /// </summary>
        private void dgrdCoordTide_Click(object sender, EventArgs e)
        {
            if (dgrdCoordTide.SelectedRows.Count == 0)//當刪除鍵啟用時，點選空白區會將刪除鍵反灰        
            {
                btnCoordTideDel.Enabled = false;
                return;
            }
            bool isSel = false;//是否選中新建行
            foreach (DataGridViewRow selRow in dgrdCoordTide.SelectedRows)
            {
                if (selRow.Index == dgrdCoordTide.Rows.Count - 1)
                {
                    //若選中新建行
                    isSel = true;
                    break;
                }
            }
            if (!isSel)
            {
                btnCoordTideDel.Enabled = true;
            }
            else
            {
                btnCoordTideDel.Enabled = false;
            }
        }

        private void dgrdCoordTide_CellClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// When the current cell is in the mark column, flips each selected cell's row between "O"
        /// and blank; Rows.Count &gt;= 2 means at least one real row exists besides the
        /// placeholder.
        /// </summary>
        private void dgrdCoordTide_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (dgrdCoordTide.Rows.Count >= 2 && dgrdCoordTide.CurrentCell.ColumnIndex == 0)//滑鼠選中第一欄時            
            {
                int Row = 0;
                if (dgrdCoordTide.SelectedCells.Count < 1) { return; }
                foreach (DataGridViewCell CellSel in dgrdCoordTide.SelectedCells)
                {
                    Row = CellSel.RowIndex;
                    // Reaching the placeholder row stops the loop, leaving any later selected
                    // cells unchanged.
                    if (Row >= dgrdCoordTide.Rows.Count - 1) { return; }
                    if (dgrdCoordTide[0, Row].Value == null || dgrdCoordTide[0, Row].Value.ToString() == "")
                    {
                        dgrdCoordTide[0, Row].Value = "O";
                    }
                    else
                    {
                        dgrdCoordTide[0, Row].Value = "";
                    }
                }
            }
        }
        #region 多語系轉換
        private ResourceManager LocRM = new ResourceManager("OdataP.DataProcessEnCHs", typeof(frmDataProc).Assembly);
        #endregion

        #region 清理所有正在使用的資源。
        /// <summary>
        /// 清理所有正在使用的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form 設計工具產生的程式碼

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.DataGridView dgrdCoordTide;
        private System.Windows.Forms.Button btnCoordTideDel;
        private System.Windows.Forms.Button btnCoordTideInsert;
        private System.Windows.Forms.Button btnCoordTideSave;
        private System.Windows.Forms.Button btnCoordTideOK;
        private System.Windows.Forms.Button btnCoordTideExit;
        /// <summary>
        /// Other methods address cells by index, so this column order (mark, number, X, Y) must be
        /// kept.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colCoordTideSel;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCoordTideNum;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColCoordTideX;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCoordTideY;

        /// <summary>
        /// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器
        /// 修改這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCoordForTide));
            this.dgrdCoordTide = new System.Windows.Forms.DataGridView();
            this.btnCoordTideDel = new System.Windows.Forms.Button();
            this.btnCoordTideInsert = new System.Windows.Forms.Button();
            this.btnCoordTideSave = new System.Windows.Forms.Button();
            this.btnCoordTideOK = new System.Windows.Forms.Button();
            this.btnCoordTideExit = new System.Windows.Forms.Button();
            this.colCoordTideSel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCoordTideNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColCoordTideX = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCoordTideY = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgrdCoordTide)).BeginInit();
            this.SuspendLayout();
            // 
            // dgrdCoordTide
            // 
            this.dgrdCoordTide.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgrdCoordTide.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCoordTideSel,
            this.colCoordTideNum,
            this.ColCoordTideX,
            this.colCoordTideY});
            resources.ApplyResources(this.dgrdCoordTide, "dgrdCoordTide");
            this.dgrdCoordTide.Name = "dgrdCoordTide";
            this.dgrdCoordTide.RowTemplate.Height = 23;
            this.dgrdCoordTide.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgrdCoordTide_CellClick);
            this.dgrdCoordTide.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgrdCoordTide_CellMouseUp);
            this.dgrdCoordTide.Click += new System.EventHandler(this.dgrdCoordTide_Click);
            // 
            // btnCoordTideDel
            // 
            resources.ApplyResources(this.btnCoordTideDel, "btnCoordTideDel");
            this.btnCoordTideDel.Name = "btnCoordTideDel";
            this.btnCoordTideDel.UseVisualStyleBackColor = true;
            this.btnCoordTideDel.Click += new System.EventHandler(this.btnCoordTideDel_Click);
            // 
            // btnCoordTideInsert
            // 
            resources.ApplyResources(this.btnCoordTideInsert, "btnCoordTideInsert");
            this.btnCoordTideInsert.Name = "btnCoordTideInsert";
            this.btnCoordTideInsert.UseVisualStyleBackColor = true;
            this.btnCoordTideInsert.Click += new System.EventHandler(this.btnCoordTideInsert_Click);
            // 
            // btnCoordTideSave
            // 
            resources.ApplyResources(this.btnCoordTideSave, "btnCoordTideSave");
            this.btnCoordTideSave.Name = "btnCoordTideSave";
            this.btnCoordTideSave.UseVisualStyleBackColor = true;
            this.btnCoordTideSave.Click += new System.EventHandler(this.btnCoordTideSave_Click);
            // 
            // btnCoordTideOK
            // 
            resources.ApplyResources(this.btnCoordTideOK, "btnCoordTideOK");
            this.btnCoordTideOK.Name = "btnCoordTideOK";
            this.btnCoordTideOK.UseVisualStyleBackColor = true;
            this.btnCoordTideOK.Click += new System.EventHandler(this.btnCoordTideOK_Click);
            // 
            // btnCoordTideExit
            // 
            resources.ApplyResources(this.btnCoordTideExit, "btnCoordTideExit");
            this.btnCoordTideExit.Name = "btnCoordTideExit";
            this.btnCoordTideExit.UseVisualStyleBackColor = true;
            this.btnCoordTideExit.Click += new System.EventHandler(this.btnCoordTideExit_Click);
            // 
            // colCoordTideSel
            // 
            resources.ApplyResources(this.colCoordTideSel, "colCoordTideSel");
            this.colCoordTideSel.Name = "colCoordTideSel";
            this.colCoordTideSel.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colCoordTideNum
            // 
            resources.ApplyResources(this.colCoordTideNum, "colCoordTideNum");
            this.colCoordTideNum.Name = "colCoordTideNum";
            this.colCoordTideNum.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColCoordTideX
            // 
            resources.ApplyResources(this.ColCoordTideX, "ColCoordTideX");
            this.ColCoordTideX.Name = "ColCoordTideX";
            this.ColCoordTideX.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colCoordTideY
            // 
            resources.ApplyResources(this.colCoordTideY, "colCoordTideY");
            this.colCoordTideY.Name = "colCoordTideY";
            this.colCoordTideY.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // frmCoordForTide
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCoordTideExit);
            this.Controls.Add(this.btnCoordTideOK);
            this.Controls.Add(this.btnCoordTideSave);
            this.Controls.Add(this.btnCoordTideInsert);
            this.Controls.Add(this.btnCoordTideDel);
            this.Controls.Add(this.dgrdCoordTide);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCoordForTide";
            this.Load += new System.EventHandler(this.frmCoordForTide_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgrdCoordTide)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
