namespace ER825Normalisation
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.bnSave = new System.Windows.Forms.Button();
            this.tmrReadings = new System.Windows.Forms.Timer(this.components);
            this.bnLoad = new System.Windows.Forms.Button();
            this.pnlTemp = new System.Windows.Forms.Panel();
            this.txtTemperature = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.bnClose = new System.Windows.Forms.Button();
            this.dgvTable = new System.Windows.Forms.DataGridView();
            this.colChannel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHeadType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUpdate = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colOffset = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colE1cond = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colE1V = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colE2cond = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colE2V = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colK1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colK2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRaw = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCalculated = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tmrSendChanges = new System.Windows.Forms.Timer(this.components);
            this.bnReadE1 = new System.Windows.Forms.Button();
            this.bnReadE2 = new System.Windows.Forms.Button();
            this.bnApply = new System.Windows.Forms.Button();
            this.bnZero = new System.Windows.Forms.Button();
            this.bnExtraZeroActions = new System.Windows.Forms.Button();
            this.zeroContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.zeroNowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeZeroToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlTemp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTable)).BeginInit();
            this.zeroContextMenu.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bnSave
            // 
            this.bnSave.Location = new System.Drawing.Point(81, 0);
            this.bnSave.Name = "bnSave";
            this.bnSave.Size = new System.Drawing.Size(75, 23);
            this.bnSave.TabIndex = 3;
            this.bnSave.Text = "Save";
            this.bnSave.UseVisualStyleBackColor = true;
            this.bnSave.Click += new System.EventHandler(this.bnSave_Click);
            // 
            // tmrReadings
            // 
            this.tmrReadings.Enabled = true;
            this.tmrReadings.Interval = 1000;
            this.tmrReadings.Tick += new System.EventHandler(this.tmrReadings_Tick);
            // 
            // bnLoad
            // 
            this.bnLoad.Location = new System.Drawing.Point(0, 0);
            this.bnLoad.Name = "bnLoad";
            this.bnLoad.Size = new System.Drawing.Size(75, 23);
            this.bnLoad.TabIndex = 2;
            this.bnLoad.Text = "Load";
            this.bnLoad.UseVisualStyleBackColor = true;
            this.bnLoad.Click += new System.EventHandler(this.bnLoad_Click);
            // 
            // pnlTemp
            // 
            this.pnlTemp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlTemp.Controls.Add(this.txtTemperature);
            this.pnlTemp.Controls.Add(this.label6);
            this.pnlTemp.Location = new System.Drawing.Point(260, 5);
            this.pnlTemp.Name = "pnlTemp";
            this.pnlTemp.Size = new System.Drawing.Size(112, 16);
            this.pnlTemp.TabIndex = 4;
            this.pnlTemp.Visible = false;
            // 
            // txtTemperature
            // 
            this.txtTemperature.AutoSize = true;
            this.txtTemperature.Location = new System.Drawing.Point(76, 0);
            this.txtTemperature.Name = "txtTemperature";
            this.txtTemperature.Size = new System.Drawing.Size(30, 13);
            this.txtTemperature.TabIndex = 1;
            this.txtTemperature.Text = "--- °C";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(0, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(70, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "Temperature:";
            // 
            // bnClose
            // 
            this.bnClose.Location = new System.Drawing.Point(790, 0);
            this.bnClose.Name = "bnClose";
            this.bnClose.Size = new System.Drawing.Size(75, 23);
            this.bnClose.TabIndex = 3;
            this.bnClose.Text = "Close";
            this.bnClose.UseVisualStyleBackColor = true;
            this.bnClose.Click += new System.EventHandler(this.bnClose_Click);
            // 
            // dgvTable
            // 
            this.dgvTable.AllowUserToAddRows = false;
            this.dgvTable.AllowUserToDeleteRows = false;
            this.dgvTable.AllowUserToOrderColumns = true;
            this.dgvTable.AllowUserToResizeColumns = false;
            this.dgvTable.AllowUserToResizeRows = false;
            this.dgvTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvTable.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colChannel,
            this.colHeadType,
            this.colUpdate,
            this.colOffset,
            this.colE1cond,
            this.colE1V,
            this.colE2cond,
            this.colE2V,
            this.colK1,
            this.colK2,
            this.colRaw,
            this.colCalculated});
            this.dgvTable.Enabled = false;
            this.dgvTable.Location = new System.Drawing.Point(3, 3);
            this.dgvTable.Name = "dgvTable";
            this.dgvTable.RowHeadersVisible = false;
            this.dgvTable.Size = new System.Drawing.Size(868, 62);
            this.dgvTable.TabIndex = 10;
            this.dgvTable.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTable_CellValueChanged);
            this.dgvTable.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTable_CellContentClick);
            // 
            // colChannel
            // 
            this.colChannel.HeaderText = "Channel";
            this.colChannel.Name = "colChannel";
            this.colChannel.ReadOnly = true;
            this.colChannel.Width = 75;
            // 
            // colHeadType
            // 
            this.colHeadType.HeaderText = "Head Type";
            this.colHeadType.Name = "colHeadType";
            this.colHeadType.ReadOnly = true;
            this.colHeadType.Width = 75;
            // 
            // colUpdate
            // 
            this.colUpdate.HeaderText = "Update";
            this.colUpdate.Name = "colUpdate";
            this.colUpdate.Width = 75;
            // 
            // colOffset
            // 
            this.colOffset.HeaderText = "Offset %";
            this.colOffset.Name = "colOffset";
            this.colOffset.Width = 75;
            // 
            // colE1cond
            // 
            this.colE1cond.HeaderText = "E1 σ";
            this.colE1cond.Name = "colE1cond";
            this.colE1cond.Width = 75;
            // 
            // colE1V
            // 
            this.colE1V.HeaderText = "E1 V";
            this.colE1V.Name = "colE1V";
            this.colE1V.Width = 75;
            // 
            // colE2cond
            // 
            this.colE2cond.HeaderText = "E2 σ";
            this.colE2cond.Name = "colE2cond";
            this.colE2cond.Width = 75;
            // 
            // colE2V
            // 
            this.colE2V.HeaderText = "E2 V";
            this.colE2V.Name = "colE2V";
            this.colE2V.Width = 75;
            // 
            // colK1
            // 
            this.colK1.HeaderText = "K1";
            this.colK1.Name = "colK1";
            this.colK1.Width = 75;
            // 
            // colK2
            // 
            this.colK2.HeaderText = "K2";
            this.colK2.Name = "colK2";
            this.colK2.Width = 75;
            // 
            // colRaw
            // 
            this.colRaw.HeaderText = "Raw V";
            this.colRaw.Name = "colRaw";
            this.colRaw.ReadOnly = true;
            this.colRaw.Width = 75;
            // 
            // colCalculated
            // 
            this.colCalculated.HeaderText = "σ";
            this.colCalculated.Name = "colCalculated";
            this.colCalculated.ReadOnly = true;
            this.colCalculated.Width = 75;
            // 
            // tmrSendChanges
            // 
            this.tmrSendChanges.Interval = 2000;
            // 
            // bnReadE1
            // 
            this.bnReadE1.Location = new System.Drawing.Point(156, -1);
            this.bnReadE1.Name = "bnReadE1";
            this.bnReadE1.Size = new System.Drawing.Size(75, 23);
            this.bnReadE1.TabIndex = 11;
            this.bnReadE1.Text = "Read E1";
            this.bnReadE1.UseVisualStyleBackColor = true;
            this.bnReadE1.Click += new System.EventHandler(this.bnReadE1_Click);
            // 
            // bnReadE2
            // 
            this.bnReadE2.Location = new System.Drawing.Point(306, -1);
            this.bnReadE2.Name = "bnReadE2";
            this.bnReadE2.Size = new System.Drawing.Size(75, 23);
            this.bnReadE2.TabIndex = 11;
            this.bnReadE2.Text = "Read E2";
            this.bnReadE2.UseVisualStyleBackColor = true;
            this.bnReadE2.Click += new System.EventHandler(this.bnReadE2_Click);
            // 
            // bnApply
            // 
            this.bnApply.Location = new System.Drawing.Point(445, -1);
            this.bnApply.Name = "bnApply";
            this.bnApply.Size = new System.Drawing.Size(75, 23);
            this.bnApply.TabIndex = 11;
            this.bnApply.Text = "Apply";
            this.bnApply.UseVisualStyleBackColor = true;
            this.bnApply.Click += new System.EventHandler(this.bnApply_Click);
            // 
            // bnZero
            // 
            this.bnZero.Location = new System.Drawing.Point(-1, -1);
            this.bnZero.Name = "bnZero";
            this.bnZero.Size = new System.Drawing.Size(75, 23);
            this.bnZero.TabIndex = 11;
            this.bnZero.Text = "Zero";
            this.bnZero.UseVisualStyleBackColor = true;
            this.bnZero.Click += new System.EventHandler(this.bnZero_Click);
            // 
            // bnExtraZeroActions
            // 
            this.bnExtraZeroActions.Image = ((System.Drawing.Image)(resources.GetObject("bnExtraZeroActions.Image")));
            this.bnExtraZeroActions.Location = new System.Drawing.Point(80, -1);
            this.bnExtraZeroActions.Name = "bnExtraZeroActions";
            this.bnExtraZeroActions.Size = new System.Drawing.Size(19, 23);
            this.bnExtraZeroActions.TabIndex = 13;
            this.bnExtraZeroActions.UseVisualStyleBackColor = true;
            this.bnExtraZeroActions.Click += new System.EventHandler(this.bnExtraZeroActions_Click);
            // 
            // zeroContextMenu
            // 
            this.zeroContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zeroNowToolStripMenuItem,
            this.removeZeroToolStripMenuItem});
            this.zeroContextMenu.Name = "zeroContextMenu";
            this.zeroContextMenu.Size = new System.Drawing.Size(145, 48);
            // 
            // zeroNowToolStripMenuItem
            // 
            this.zeroNowToolStripMenuItem.Name = "zeroNowToolStripMenuItem";
            this.zeroNowToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.zeroNowToolStripMenuItem.Text = "&Zero Now";
            this.zeroNowToolStripMenuItem.Click += new System.EventHandler(this.zeroNowToolStripMenuItem_Click);
            // 
            // removeZeroToolStripMenuItem
            // 
            this.removeZeroToolStripMenuItem.Name = "removeZeroToolStripMenuItem";
            this.removeZeroToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.removeZeroToolStripMenuItem.Text = "&Remove Zero";
            this.removeZeroToolStripMenuItem.Click += new System.EventHandler(this.removeZeroToolStripMenuItem_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.dgvTable, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(874, 126);
            this.tableLayoutPanel1.TabIndex = 14;
            // 
            // panel2
            // 
            this.panel2.AutoSize = true;
            this.panel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel2.Controls.Add(this.bnExtraZeroActions);
            this.panel2.Controls.Add(this.bnApply);
            this.panel2.Controls.Add(this.bnReadE2);
            this.panel2.Controls.Add(this.bnZero);
            this.panel2.Controls.Add(this.bnReadE1);
            this.panel2.Location = new System.Drawing.Point(3, 71);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(523, 25);
            this.panel2.TabIndex = 15;
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel1.Controls.Add(this.pnlTemp);
            this.panel1.Controls.Add(this.bnLoad);
            this.panel1.Controls.Add(this.bnSave);
            this.panel1.Controls.Add(this.bnClose);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 102);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(868, 26);
            this.panel1.TabIndex = 15;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(874, 126);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "Form1";
            this.Text = "ER815 and ER825 Normalisation";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.pnlTemp.ResumeLayout(false);
            this.pnlTemp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTable)).EndInit();
            this.zeroContextMenu.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button bnSave;
        private System.Windows.Forms.Timer tmrReadings;
        private System.Windows.Forms.Button bnLoad;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label txtTemperature;
        private System.Windows.Forms.Panel pnlTemp;
        private System.Windows.Forms.Button bnClose;
        private System.Windows.Forms.DataGridView dgvTable;
        private System.Windows.Forms.Timer tmrSendChanges;
        private System.Windows.Forms.Button bnReadE1;
        private System.Windows.Forms.Button bnReadE2;
        private System.Windows.Forms.Button bnApply;
        private System.Windows.Forms.Button bnZero;
        private System.Windows.Forms.DataGridViewTextBoxColumn colChannel;
        private System.Windows.Forms.DataGridViewTextBoxColumn colHeadType;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colUpdate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOffset;
        private System.Windows.Forms.DataGridViewTextBoxColumn colE1cond;
        private System.Windows.Forms.DataGridViewTextBoxColumn colE1V;
        private System.Windows.Forms.DataGridViewTextBoxColumn colE2cond;
        private System.Windows.Forms.DataGridViewTextBoxColumn colE2V;
        private System.Windows.Forms.DataGridViewTextBoxColumn colK1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colK2;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRaw;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCalculated;
        private System.Windows.Forms.Button bnExtraZeroActions;
        private System.Windows.Forms.ContextMenuStrip zeroContextMenu;
        private System.Windows.Forms.ToolStripMenuItem zeroNowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeZeroToolStripMenuItem;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
    }
}
