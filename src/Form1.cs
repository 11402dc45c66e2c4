/*
 * Runs a normalisation table for the channels of an ER825 device, or a single offline calculator
 * row when no COM port is chosen. Device events reach handlers that use BeginInvoke to move onto
 * the form's thread, where they fill the per-channel Chans cache and write formatted text into
 * dgvTable. Grid edits go through dgvTable_CellValueChanged, which does one of three things:
 * copies a value from the final summary row into the ticked channel rows, sends an offset to the
 * device, or derives K1/K2 from two E readings. IgnoreChanges is raised around code-made writes
 * that must not re-enter that handler. Buttons load, save, zero or apply K1/K2, and a one-second
 * timer keeps raw readings coming.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ralviVo.Devices;

namespace ER825Normalisation
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Per-channel cache indexed by the grid row number, which is also the ch argument of the
        /// device callbacks.
        /// </summary>
        Chan[] Chans;
        /// <summary>
        /// Null when offline; the timer tick checks this before polling.
        /// </summary>
        ER825 Dev;
        /// <summary>
        /// While true, dgvTable_CellValueChanged returns at once, so values written by code do not
        /// send offsets, recalculate K1/K2 or blank E cells.
        /// </summary>
        bool IgnoreChanges;
        /// <summary>
        /// Non-null only while DoZeroing's modal progress dialog is open; OffsetReceived reports to
        /// it.
        /// </summary>
        ZeroingProgress ZP;
        /// <summary>
        /// Channel index whose offset reply ends the zeroing dialog; DoZeroing sets it to the last
        /// channel row.
        /// </summary>
        int ZeroingWaitFor;

        public Form1()
        {
            InitializeComponent();
            this.Icon = Properties.Resources.app;
            this.dgvTable.BackgroundColor = SystemColors.Control;     // Change the dgv background color
            foreach (DataGridViewColumn col in dgvTable.Columns)     // Disable column header setting
            {
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            // Eight Chan objects exist before the channel count is known, so callbacks can index
            // Chans directly.
            Chans = new Chan[8];
            for (int i = 0; i < Chans.Length; i++ )
            {
                Chans[i] = new Chan();
            }
        }

        private void Form1_Shown(object sender, EventArgs e)
        {
            DeviceSelect ds = new DeviceSelect(true, false);
            if (ds.NeedToShowDialog)
            {
                // Cancelling the selector closes the form instead of continuing.
                if (ds.ShowDialog() != DialogResult.OK)
                {
                    Close();
                    return;
                }
            }

            // A null port selects offline mode: only the summary row is built and no device is
            // opened.
            if (ds.COMPort == null)   // Offline
            {
                Offline = true;
                Dev = null;
                SetupForNChannels(0);
            }
            else
            {
                // Handlers are attached first; GetVersion then starts the request sequence that
                // continues in VersionReceived.
                Dev = new ER825(ds.COMPort);
                Dev.VersionReceived += new ER825.VersionReceivedDel(VersionReceived);
                Dev.ChannelCount += new ER825.ChannelCountDel(ChannelCount);
                Dev.HeadType += new ER825.HeadTypeDel(HeadType);
                Dev.E1E2 += new ER825.EDel(E1E2);
                Dev.K1K2 += new ER825.K1K2Del(K1K2);
                Dev.RawReading += new ER825.RawReadingDel(RawReading);
                Dev.Reading += new ER825.ReadingDel(Reading);
                Dev.Error += new ER825.ErrorDel(Error);
                Dev.NormSaveOK += new ER825.NormSaveOKDel(NormSaveOK);
                Dev.OffsetReceived += new ER825.OffsetDel(OffsetReceived);

                Dev.GetVersion();
            }

        }
        void NormSaveOK(int ch) { }

        void Error(string message)
        {
            MessageBox.Show(message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        bool _Offline = false;
        /// <summary>
        /// Going offline hides the load/save buttons, the zero/read/apply bar and the columns that
        /// need a live device, which leaves the channel, E and K columns.
        /// </summary>
        bool Offline
        {
            get { return _Offline; }
            set
            {
                _Offline = value;
                bool online = !Offline;
                bnLoad.Visible = online;
                bnSave.Visible = online;
                panel2.Visible = online;
                colHeadType.Visible = online;
                colOffset.Visible = online;
                colRaw.Visible = online;
                colCalculated.Visible = online;
                colUpdate.Visible = online;
            }
        }

        void VersionReceived(int versionx10)
        {
            // A reported value below 32 disables the whole form. Otherwise the method requests
            // head info, both E pairs, K1/K2 and offsets, then starts polling.
            if (versionx10 < 32)
            {
                MessageBox.Show("This hardware needs to be updated, " +
                    "before it can be used with this utility", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Enabled = false;
                return;
            }
            Dev.HInfo();
            Dev.GetE1();
            Dev.GetE2();
            Dev.GetK1K2();
            Dev.GetOffset();
            tmrReadings.Start();
        }

        /// <summary>
        /// Stays -1 until SetupForNChannels runs. After that it is both the channel count and the
        /// summary row's index, so loops over 0..NChans-1 visit channel rows only.
        /// </summary>
        int NChans = -1;
        void ChannelCount(int n)
        {
            // BeginInvoke queues the grid change on the form's thread instead of running it inside
            // the device callback.
            this.BeginInvoke((MethodInvoker)(() =>
            {
                SetupForNChannels(n);
            }));
        }

        /// <summary>
        /// Builds n channel rows (labelled 1..n, Update ticked) and then one trailing summary row
        /// labelled All or Offline. For n = 4, rows 0-3 are channels, the summary row gets index 4
        /// and NChans becomes 4.
        /// </summary>
        private void SetupForNChannels(int n)
        {
            dgvTable.Enabled = true;
            for (int i = 0; i < n; i++)
            {
                dgvTable.Rows.Add(new object[] { i + 1, "", true, "", "", "", "", "", "" });
            }
            IgnoreChanges = true;
            NChans = dgvTable.Rows.Add(new object[] { Offline ? "Offline" : "All", "", true, "", "", "", "", "", "" });
            SizeDGV();
            IgnoreChanges = false;
            // A thicker divider under the last channel row sets it apart from the summary row;
            // with no channels there is no such row.
            if (NChans > 0)
            {
                dgvTable.Rows[NChans - 1].DividerHeight = 2;
            }

            // The summary row has no raw reading, head type or result of its own, so those cells
            // are greyed.
            var r = dgvTable.Rows[NChans];
            DataGridViewCell[] cells = { r.Cells[colRaw.Index], r.Cells[colHeadType.Index], r.Cells[colCalculated.Index] };
            foreach (DataGridViewCell item in cells)
            {
                item.Style.ForeColor = System.Drawing.Color.DarkGray;
                item.Style.BackColor = System.Drawing.Color.Gainsboro;
            }
            // Offline, the single row acts as a calculator: offset is greyed and K1/K2 are
            // read-only, so they can only come from TryCalcK1K2.
            if (Offline)
            {
                DataGridViewCell[] cells2 = { r.Cells[colOffset.Index] };
                foreach (DataGridViewCell item in cells2)
                {
                    item.Style.ForeColor = System.Drawing.Color.DarkGray;
                    item.Style.BackColor = System.Drawing.Color.Gainsboro;
                }
                DataGridViewCell[] cells3 = { r.Cells[colK1.Index], r.Cells[colK2.Index] };
                foreach (DataGridViewCell item in cells3)
                {
                    item.ReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Sizes the grid to fit all rows, the header and the visible columns, plus two pixels,
        /// then moves the Close button so its right edge meets the grid's right edge.
        /// </summary>
        private void SizeDGV()
        {
            int height = 0;
            foreach (DataGridViewRow item in dgvTable.Rows)
            {
                height += item.Height;
            }
            height += dgvTable.ColumnHeadersHeight;
            int width = 0;
            foreach (DataGridViewColumn col in dgvTable.Columns)
            {
                if (col.Visible) width += col.Width;
            }
            dgvTable.ClientSize = new System.Drawing.Size(width + 2, height + 2);
            bnClose.Left = width - bnClose.Width + 2;
        }

        private void LineUpButtonWithColumn(Button button, DataGridViewTextBoxColumn col)
        {
            // Row index -1 gives the column header's rectangle, so the button spans the same
            // horizontal extent as the column.
            var rect = dgvTable.GetCellDisplayRectangle(col.Index, -1, false);
            button.Left = rect.Left;
            button.Width = rect.Width;
        }


        void K1K2(int ch, double k1, double k2)
        {
            this.BeginInvoke((MethodInvoker)(() =>
            {
                Chans[ch].K1 = k1;
                Chans[ch].K2 = k2;
                // Fenced with IgnoreChanges because an edit to K1 or K2 would otherwise blank the
                // row's E cells.
                IgnoreChanges = true;
                dgvTable[colK1.Index, ch].Value = k1.ToString("F4");
                dgvTable[colK2.Index, ch].Value = k2.ToString("F4");
                IgnoreChanges = false;
            }));
        }

        void OffsetReceived(int ch, double percent)
        {
            this.BeginInvoke((MethodInvoker)(() =>
            {
                Chans[ch].Offset = percent;
                // Fenced so an offset read back from the device is not sent straight back through
                // SetOffset.
                IgnoreChanges = true;
                dgvTable.Rows[ch].Cells[colOffset.Index].Value = percent.ToString("F2");
                IgnoreChanges = false;
                // During zeroing, each offset reply advances the dialog, and the reply for
                // ZeroingWaitFor finishes it.
                if (ZP != null)
                {
                    if (ZeroingWaitFor == ch)
                        ZP.Done();
                    else
                        ZP.Progress(ch);
                }
            }));
        }

        void E1E2(int ch, int e1e2, double e, double s)
        {
            this.BeginInvoke((MethodInvoker)(() =>
            {
                // A value of 1 selects the E1 pair and any other value the E2 pair; NaN shows as
                // an empty cell. These writes are not fenced, so each one reruns TryCalcK1K2 for
                // the row through dgvTable_CellValueChanged.
                if (e1e2 == 1)
                {
                    Chans[ch].E1 = e;
                    Chans[ch].S1 = s;
                    dgvTable.Rows[ch].Cells[colE1V.Index].Value = double.IsNaN(e) ? "" : e.ToString("F3");
                    dgvTable.Rows[ch].Cells[colE1cond.Index].Value = double.IsNaN(s) ? "" : s.ToString("F3");
                }
                else
                {
                    Chans[ch].E2 = e;
                    Chans[ch].S2 = s;
                    dgvTable.Rows[ch].Cells[colE2V.Index].Value = double.IsNaN(e) ? "" : e.ToString("F3");
                    dgvTable.Rows[ch].Cells[colE2cond.Index].Value = double.IsNaN(s) ? "" : s.ToString("F3");
                }
            }));
        }

        void Reading(int ch, double v)
        {
            this.BeginInvoke((MethodInvoker)(() =>
            {
                // Only channel 8 is used here, shown as the temperature; values for other channels
                // are dropped.
                if (ch == 8)  // Temperature
                {
                    txtTemperature.Text = v.ToString("F1") + "°C";
                    pnlTemp.Visible = true;
                }
            }));
        }

        void RawReading(int ch, double v)
        {
            this.BeginInvoke((MethodInvoker)(() =>
            {
                // The raw value is also cached in Chans, and ReadE1E2 copies it from there into an
                // E column.
                dgvTable.Rows[ch].Cells[colRaw.Index].Value = v.ToString("F4");
                double sigma = CalcSigma(ch, v);
                dgvTable.Rows[ch].Cells[colCalculated.Index].Value = double.IsNaN(sigma) ? "---" : sigma.ToString("F4");
                Chans[ch].Raw = v;

            }));
        }

        void HeadType(int ch, string type)
        {
            this.BeginInvoke((MethodInvoker)(() =>
            {
                var r = dgvTable.Rows[ch];
                r.Cells[colHeadType.Index].Value = type;
                // A head type of "None" unticks Update, locks the row and greys its K, E and
                // result cells. Forbidden stops values from the summary row being copied into it.
                if (type == "None")
                {
                    r.Cells[colUpdate.Index].Value = false;
                    r.ReadOnly = true;
                    DataGridViewCell[] cells = { r.Cells[colK1.Index], r.Cells[colK2.Index],
                        r.Cells[colE1V.Index], r.Cells[colE1cond.Index],
                        r.Cells[colE2V.Index], r.Cells[colE2cond.Index],r.Cells[colCalculated.Index] };
                    foreach (DataGridViewCell item in cells)
                    {
                        item.Style.ForeColor = System.Drawing.Color.DarkGray;
                        item.Style.BackColor = System.Drawing.Color.Gainsboro;
                    }
                    Chans[ch].Forbidden = true;
                }
                else
                    Chans[ch].Forbidden = false;
            }));
        }

        /// <summary>
        /// Ticks every second from form start, but nothing is polled until a device exists.
        /// </summary>
        private void tmrReadings_Tick(object sender, EventArgs e)
        {
            if (Dev == null) return;
            Dev.Info();
            Dev.R();
        }

        bool ChanSelected(int n)
        {
            // Reads the Update checkbox of row n as a bool.
            return (bool)dgvTable[colUpdate.Index, n].Value;
        }
        bool AllSelected()
        {
            // Returns true when no channel row is unticked, including when there are no channel
            // rows at all.
            for (int i = 0; i < NChans; i++)
            {
                if (!ChanSelected(i)) return false;
            }
            return true;
        }

        /// <summary>
        /// Return a list of selected channel numbers.
        /// </summary>
        List<int> SelectedChannels()
        {
            var v = new List<int>();
            for (int i = 0; i < NChans; i++)
            {
                if (ChanSelected(i)) v.Add(i);
            }
            return v;
        }

        private void bnLoad_Click(object sender, EventArgs e)
        {
            // When every row is ticked, a single call with -1 replaces one call per channel.
            if (AllSelected())
            {
                Dev.Load(-1);
            }
            else
            {
                for (int i = 0; i < NChans; i++)
                {
                    if (ChanSelected(i)) Dev.Load(i);
                }
            }
        }

        private void bnSave_Click(object sender, EventArgs e)
        {
            if (AllSelected())
            {
                Dev.Save(-1);
            }
            else
            {
                for (int i = 0; i < NChans; i++)
                {
                    if (ChanSelected(i)) Dev.Save(i);

                }
            }
        }

        private void bnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        double CalcSigma(int ch, double x)
        {
            // Converts a raw reading x into σ = K1·x / (1 − K2·x). With K1 = 2, K2 = 0.1 and x = 1
            // this gives 2 / 0.9 ≈ 2.2222. A K1 of 0 yields NaN, which RawReading shows as "---".
            if (Chans[ch].K1 == 0) return double.NaN;
            return Chans[ch].K1 * x / (1.0 - Chans[ch].K2 * x);
        }

        private void dgvTable_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (IgnoreChanges) return;               // Don't ignore but also don't enter recursive mode!!!!
            if (e.RowIndex == -1) return;
            // True only for an edit in the summary row once the grid has been built.
            bool updatelinechanged = NChans != -1 && e.RowIndex == NChans;

            // Online, a summary-row value is copied to each ticked non-Forbidden row, or to every
            // non-Forbidden row when the edited cell is Update itself. Each copy fires this
            // handler again for that row, so offsets are sent and K1/K2 recalculated row by row.
            if (updatelinechanged && !Offline)     // Make all rows have the same flag
            {
                var v = dgvTable[e.ColumnIndex, e.RowIndex].Value;
                bool isnotupdatecell = e.ColumnIndex != colUpdate.Index;
                for (int i = 0; i < dgvTable.RowCount - 1; i++)
                {
                    if ((ChanSelected(i)) || (!isnotupdatecell))
                    {
                        if (!Chans[i].Forbidden) dgvTable[e.ColumnIndex, i].Value = v;
                    }
                }
                // Other summary cells are then blanked under IgnoreChanges so the summary row
                // stays empty; the checkbox keeps its state.
                if (isnotupdatecell)     // Can't clear a Checkbox
                {
                    IgnoreChanges = true;
                    dgvTable[e.ColumnIndex, e.RowIndex].Value = "";
                    IgnoreChanges = false;
                }
            }
            else
            {
                double d;
                // An offset edit is sent with the row index plus one, and text that does not parse
                // is not sent. This branch returns before IgnoreChanges is raised.
                if (e.ColumnIndex == colOffset.Index)
                {
                    if (double.TryParse(dgvTable[e.ColumnIndex, e.RowIndex].Value as string, out d))
                    {
                        Dev.SetOffset(e.RowIndex + 1, d);
                    }
                    return;
                }
                IgnoreChanges = true;
                var e1es = new DataGridViewTextBoxColumn[] { colE1V, colE1cond, colE2V, colE2cond };
                var k1k2s = new DataGridViewTextBoxColumn[] { colK1, colK2 };
                // A changed E value tries to derive K1/K2. A typed K1 or K2 blanks the E cells,
                // since they no longer match the new constants.
                if (Array.Exists(e1es, x => x.Index == e.ColumnIndex))    // E1 or E2 changed
                {
                    TryCalcK1K2(e.RowIndex);
                }
                else if (Array.Exists(k1k2s, x => x.Index == e.ColumnIndex))    // K1 or K2 changed
                {
                    foreach (var col in e1es)
                    {
                        dgvTable[col.Index, e.RowIndex].Value = "";
                    }
                }
                // Unticking greys the row and makes every cell except Update read-only; channel,
                // head type, raw and σ stay read-only either way.
                if (e.ColumnIndex == colUpdate.Index)       // Update. Color the row as appropriate
                {
                    var v = (bool)(dgvTable[colUpdate.Index, e.RowIndex].Value);
                    foreach (DataGridViewCell cell in dgvTable.Rows[e.RowIndex].Cells)
                    {
                        cell.Style.BackColor = v ? dgvTable.RowsDefaultCellStyle.BackColor : System.Drawing.Color.Gainsboro;
                        cell.ReadOnly = (!v && cell.ColumnIndex != colUpdate.Index) ||
                            cell.ColumnIndex == colHeadType.Index || cell.ColumnIndex == colChannel.Index ||
                            cell.ColumnIndex == colRaw.Index || cell.ColumnIndex == colCalculated.Index;
                    }
                }
                IgnoreChanges = false;
            }

        }

        /// <summary>
        /// Fits σ = K1·x / (1 − K2·x) through the points (E1 V, E1 σ) and (E2 V, E2 σ). If any of
        /// the four cells does not parse, K1 and K2 are blanked instead.
        /// </summary>
        void TryCalcK1K2(int tableRow)
        {
            DataGridViewCellCollection cells = dgvTable.Rows[tableRow].Cells;
            double e1v, e1s, e2v, e2s;

            if (double.TryParse(cells[colE1V.Index].Value as string, out e1v) &&
                double.TryParse(cells[colE1cond.Index].Value as string, out e1s) &&
                double.TryParse(cells[colE2V.Index].Value as string, out e2v) &&
                double.TryParse(cells[colE2cond.Index].Value as string, out e2s))
            {
                var y1 = e1s; var x1 = e1v;
                var y2 = e2s; var x2 = e2v;
                // The pair with the larger σ becomes (x1, y1).
                if (y1 < y2)
                {
                    y2 = e1s; x2 = e1v;
                    y1 = e2s; x1 = e2v;
                }


                // Rearranging gives y/x − K2·y = K1 for both points; subtracting the two removes
                // K1 and leaves K2, and K1 then follows from the first point. With points (2, 5)
                // and (1, 2.2222): K2 = (5·1 − 2.2222·2) / (2·1·2.7778) = 0.1 and K1 = 5 / (2 /
                // 0.8) = 2.
                var k2 = (y1 * x2 - y2 * x1) / (x1 * x2 * (y1 - y2));
                var k1 = y1 / (x1 / (1.0 - k2 * x1));
                IgnoreChanges = true;
                dgvTable[colK1.Index, tableRow].Value = k1.ToString("F4");
                dgvTable[colK2.Index, tableRow].Value = k2.ToString("F4");
                IgnoreChanges = false;
            }
            else
            {
                var k1k2s = new DataGridViewTextBoxColumn[] { colK1, colK2 };
                foreach (var col in k1k2s)
                {
                    dgvTable[col.Index, tableRow].Value = "";
                }
            }
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Each button is placed under the header of the column it fills; Load runs before
            // Shown, so this happens before any rows exist.
            LineUpButtonWithColumn(bnReadE1, colE1V);
            LineUpButtonWithColumn(bnReadE2, colE2V);
            LineUpButtonWithColumn(bnZero, colOffset);
            LineUpButtonWithColumn(bnApply, colK2);

            bnExtraZeroActions.Left = bnZero.Right;
        }

        private void bnReadE1_Click(object sender, EventArgs e)
        {
            ReadE1E2(1);
        }

        private void bnReadE2_Click(object sender, EventArgs e)
        {
            ReadE1E2(2);
        }

        void ReadE1E2(int which)
        {
            // Copies each ticked channel's latest raw reading into the chosen E V column. The
            // write is not fenced, so TryCalcK1K2 reruns for each row.
            var col = which == 1 ? colE1V.Index : colE2V.Index;
            for (int ch = 0; ch < NChans; ch++)
            {
                if (ChanSelected(ch))
                {
                    dgvTable[col, ch].Value = Chans[ch].Raw.ToString("F4");
                }
            }
        }

        private void dgvTable_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Committing on click makes an Update checkbox toggle raise CellValueChanged at once,
            // not only when the cell loses focus.
            dgvTable.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void bnZero_Click(object sender, EventArgs e)
        {
            DoZeroing();
        }

        void DoZeroing()
        {
            // Whether all rows were ticked is captured first, because unticked rows get their old
            // offsets back afterwards.
            var is_all = AllSelected();

            // Polling pauses during zeroing, and the current offsets are saved so they can be
            // restored.
            tmrReadings.Stop();
            var origvals = new double[NChans];
            for (int ch = 0; ch < NChans; ch++)
            {
                origvals[ch] = Chans[ch].Offset;
            }

            // ZP is assigned before ShowDialog starts pumping messages, and OffsetReceived runs
            // only through BeginInvoke on this thread, so no reply is handled before ZP exists.
            ZeroingWaitFor = NChans - 1;
            Dev.Zero();

            ZP = new ZeroingProgress(-1);
            ZP.ShowDialog();
            ZP = null;

            // Dev.Zero takes no channel list, so unticked channels are written back to their saved
            // offsets and all offsets are re-read.
            if (!is_all)
            {
                for (int ch = 0; ch < NChans; ch++)
                {
                    if (!ChanSelected(ch))
                        Dev.SetOffset(ch + 1, origvals[ch]);
                }
                Dev.GetOffset();
            }
            tmrReadings.Start();
        }

        private void zeroNowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DoZeroing();
        }

        private void removeZeroToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemoveZeroing();
        }

        void RemoveZeroing()
        {
            // Sets each ticked channel's offset to 0, then re-reads offsets so the grid shows the
            // result.
            foreach (var ch in SelectedChannels())
            {
                Dev.SetOffset(ch + 1, 0.0);
            }
            Dev.GetOffset();
        }

        private void bnExtraZeroActions_Click(object sender, EventArgs e)
        {
            // Opens the Zero Now / Remove Zero menu at the cursor.
            zeroContextMenu.Show(MousePosition);
        }

        private void bnApply_Click(object sender, EventArgs e)
        {
            ApplyValues();
        }

        /// <summary>
        /// Sends K1/K2 for every channel row whose two cells parse, ticked or not, passing the
        /// zero-based row index where SetOffset calls pass the row plus one.
        /// </summary>
        void ApplyValues()
        {
            for (int tableRow = 0; tableRow < NChans; tableRow++)
            {
                var cells = dgvTable.Rows[tableRow].Cells;
                double k1, k2;
                if (double.TryParse(cells[colK1.Index].Value as string, out k1) &&
                    double.TryParse(cells[colK2.Index].Value as string, out k2))
                {
                    Dev.SetK1K2(tableRow, k1, k2);
                }
            }
        }
    }
}
