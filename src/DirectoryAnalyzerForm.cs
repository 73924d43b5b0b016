/*
 * Measures a folder and shows where its space goes: one entry per direct file and per direct
 * subfolder, with each subfolder's size summed recursively. The results appear in a pie chart and
 * a sortable three-column list. Analyze resets the shared counters and starts backgroundWorker1.
 * On that thread, DoWork calls GetDirectoryData, which calls GetDirectorySize for each subfolder
 * and reports each path as progress. RunWorkerCompleted then passes the list to DrawChart on the
 * UI thread. Each list item keeps its SizeAndPath in Tag, and the sorting, double-click and
 * context-menu handlers read it from there.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Text;

namespace DirectoryAnalyzer
{
    internal sealed class DirectoryAnalyzerForm : Form
    {
        /// <summary>
        /// Folder shown or about to be analyzed. It stays empty when the command-line path is
        /// missing or invalid, and Analyze then does nothing on Shown.
        /// </summary>
        string strDirectoryPath = string.Empty;

        /// <summary>
        /// Running totals written by the worker thread during a scan and read by ProgressChanged
        /// and DrawChart; Analyze zeroes all three before each run.
        /// </summary>
        int iCount_Files;
        int iCount_Folders;
        long lTotalSize;
        /// <summary>
        /// When true, GetDirectoryData lists only the root's own files. It is set by the
        /// constructor and again on each Browse, from whether Ctrl is held.
        /// </summary>
        bool fExcludeFolders;
        ImageListManager imageListManager;
        /// <summary>
        /// Item the context menu acts on; null makes contextMenuStrip1_ItemClicked do nothing.
        /// </summary>
        ListViewItem lviRightClicked;

        /// <summary>
        /// One direction flag per list column. Each starts false, so the first click on a column
        /// sorts it descending, because the comparer negates results when its flag is false.
        /// </summary>
        bool[] fSortingDirs = new bool[3];

        IContainer components;
        Button buttonBrowse;
        Button buttonExit;
        PieChart pieChart1;
        Label labelMessage;
        ProgressBar progressBar1;
        Label labelPath;
        Button buttonAbort;
        BackgroundWorker backgroundWorker1;
        ListView listView1;
        ColumnHeader columnHeader1;
        ColumnHeader columnHeader2;
        ColumnHeader columnHeader3;
        ImageList imageList1;
        ContextMenuStrip contextMenuStrip1;
        ToolStripMenuItem analyzeToolStripMenuItem;
        ToolStripMenuItem openToolStripMenuItem;
        ToolStripMenuItem propertiesToolStripMenuItem;
        Button buttonCopy;
        TableLayoutPanel panelMessage;
        Label labelCounter;
        TextBox textBoxResult;

        public DirectoryAnalyzerForm(string[] args, bool fExcludeFolders)
        {
            // Forces cross-thread control access to throw, so the worker-side code touches the UI
            // only through ReportProgress and RunWorkerCompleted.
            Control.CheckForIllegalCrossThreadCalls = true;

            if (args.Length > 0)
            {
                string strPath = args[0];

                if (!string.IsNullOrEmpty(strPath))
                {
                    // A bare drive such as "D:" becomes "D:\", the drive root, before the
                    // existence check.
                    if (strPath.Length == 2 && strPath.EndsWith(":"))
                        strPath += @"\";

                    if (Directory.Exists(strPath))
                        strDirectoryPath = strPath;
                }
            }

            this.fExcludeFolders = fExcludeFolders;

            InitializeComponent();

            // DrawChart and the comparer test the key "folder" to tell folders from files, so this
            // image must be added under exactly that key.
            imageList1.Images.Add("folder", PInvoke.GetItemIcon(string.Empty));
            imageListManager = new ImageListManager(imageList1);

            pieChart1.SetImageList(imageListManager);
        }

        /// <summary>
        /// Returns at once when a scan starts, and the results arrive in RunWorkerCompleted. An
        /// empty path only clears the result text. A path that doesn't exist shows an error and
        /// clears strDirectoryPath.
        /// </summary>
        void Analyze(string path)
        {
            textBoxResult.Text = string.Empty;

            if (!string.IsNullOrEmpty(path))
            {
                strDirectoryPath = path;
                iCount_Folders = iCount_Files = 0;
                lTotalSize = 0;

                labelMessage.Text = "Now analyzing.\r\nPlease wait...";
                progressBar1.Visible = true;
                progressBar1.Value = 0;
                panelMessage.BringToFront();

                listView1.Items.Clear();
                buttonCopy.Enabled = false;

                // Paints the message panel and the cleared list now, before the worker starts.
                Refresh();

                DirectoryInfo di = new DirectoryInfo(strDirectoryPath);

                if (di.Exists)
                {
                    buttonAbort.Visible = true;
                    buttonAbort.Enabled = true;
                    buttonBrowse.Enabled = false;
                    backgroundWorker1.RunWorkerAsync(di);

                    return;
                }
                else
                {
                    labelMessage.Text = "Error. The folder doesn't exist.";
                    strDirectoryPath = string.Empty;
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread. Cancellation is checked before each file and each folder, and
        /// a partial list is returned, which DoWork then marks as cancelled. Any exception while
        /// sizing a subfolder drops that folder from the list and from iCount_Folders. An exception
        /// from the root's own GetFiles reaches RunWorkerCompleted as e.Error. Example: a root
        /// holding a.txt (100 bytes) and sub, which holds two 50-byte files, gives (100, a.txt,
        /// false) and (100, sub, true), with lTotalSize 200, 3 files and 1 folder.
        /// </summary>
        List<SizeAndPath> GetDirectoryData(DirectoryInfo diRoot)
        {
            List<SizeAndPath> lstSizeAndPath = new List<SizeAndPath>();

            foreach (FileInfo file in diRoot.GetFiles())
            {
                if (backgroundWorker1.CancellationPending)
                    return lstSizeAndPath;

                long lSize = file.Length;
                string path = file.FullName;

                lTotalSize += lSize;
                iCount_Files++;

                lstSizeAndPath.Add(new SizeAndPath(lSize, path, false));
                // The percentage is always 0. The path travels as UserState for labelPath.
                backgroundWorker1.ReportProgress(0, path);
            }

            if (!fExcludeFolders)
            {
                foreach (DirectoryInfo subDirectory in diRoot.GetDirectories())
                {
                    if (backgroundWorker1.CancellationPending)
                        return lstSizeAndPath;

                    try
                    {
                        long lSize = GetDirectorySize(subDirectory);
                        string path = subDirectory.FullName;

                        lTotalSize += lSize;
                        iCount_Folders++;

                        lstSizeAndPath.Add(new SizeAndPath(lSize, path, true));
                        backgroundWorker1.ReportProgress(0, path);
                    }
                    catch
                    {
                    }
                }
            }

            return lstSizeAndPath;
        }

        /// <summary>
        /// Runs on the UI thread. A null list does nothing.
        /// </summary>
        void DrawChart(List<SizeAndPath> lstDatasource)
        {
            if (lstDatasource == null)
                return;

            // Each sweep angle is read by the same index as its entry, so Draw's list lines up
            // with lstDatasource.
            List<float> lstSweepAngle = pieChart1.Draw(lstDatasource, strDirectoryPath);
            // For a drive root such as "C:\", GetFileName returns an empty string, so the title
            // ends after the colon.
            this.Text = "Folder Analyzer : " + Path.GetFileName(strDirectoryPath);

            listView1.BeginUpdate();

            for (int iItem = 0; iItem < lstDatasource.Count; iItem++)
            {
                ListViewItem lvi = new ListViewItem(Path.GetFileName(lstDatasource[iItem].Path));
                lvi.SubItems.Add(PieChart.FormatSizeString(lstDatasource[iItem].Size) + 
                    " (" + lstDatasource[iItem].Size + " bytes )");
                // 360 degrees is 100 percent, so the angle is divided by 3.6. For example, 90
                // degrees shows as 25%.
                lvi.SubItems.Add(Math.Round(lstSweepAngle[iItem] / 3.6, 1) + "%");

                // Sorting and the menu read the raw size and full path from Tag instead of parsing
                // the displayed text.
                lvi.Tag = lstDatasource[iItem];
                if (lstDatasource[iItem].IsFolder)
                    lvi.ImageKey = "folder";
                else
                    lvi.ImageKey = imageListManager.GetKey(lstDatasource[iItem].Path);

                listView1.Items.Add(lvi);
            }

            listView1.EndUpdate();
            textBoxResult.Text = "Total Size: " + PieChart.FormatSizeString(lTotalSize)
                + " ( " + lTotalSize + " bytes )  " + iCount_Files + " Files, " + iCount_Folders + " Folders";
            buttonCopy.Enabled = true;
        }

        /// <summary>
        /// Adds up every file length below di and bumps the shared file and folder counters as it
        /// goes. A pending cancellation at any level returns 0 for that subtree, so totals are
        /// partial once cancelled. Only UnauthorizedAccessException from a nested folder is
        /// swallowed. Other exceptions, and any exception from di itself, go to the caller.
        /// </summary>
        long GetDirectorySize(DirectoryInfo di)
        {
            long lFileTotalSize = 0;

            if (backgroundWorker1.CancellationPending)
                return 0;

            foreach (FileInfo file in di.GetFiles())
            {
                iCount_Files++;
                lFileTotalSize += file.Length;
            }

            foreach (DirectoryInfo dirSub in di.GetDirectories())
            {
                iCount_Folders++;
                backgroundWorker1.ReportProgress(0, dirSub.FullName);

                try
                {
                    lFileTotalSize += GetDirectorySize(dirSub);
                }
                catch (UnauthorizedAccessException)
                {
                    // A nested folder that may not be read adds nothing; the rest of its parent
                    // still counts.
                }
            }

            return lFileTotalSize;
        }

        #region eventhandler
        void DirectoryAnalyzerForm_Shown(object sender, EventArgs e)
        {
            // Starts the scan for the command-line folder once the window is visible. An empty
            // path is ignored.
            Analyze(strDirectoryPath);
        }

        void DirectoryAnalyzerForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees Escape first. Escape cancels a running scan, and
            // otherwise closes the window.
            if (e.KeyCode == Keys.Escape)
            {
                if (backgroundWorker1.IsBusy)
                {
                    backgroundWorker1.CancelAsync();
                }
                else
                {
                    this.Close();
                }
            }
        }

        void buttonBrowse_Click(object sender, EventArgs e)
        {
            // Ignored while a scan runs.
            if (backgroundWorker1.IsBusy)
                return;

            using (FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog())
            {
                folderBrowserDialog1.SelectedPath = strDirectoryPath;
                folderBrowserDialog1.ShowNewFolderButton = false;
            
                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {
                    // Holding Ctrl as the dialog closes with OK limits this scan to the folder's
                    // own files.
                    fExcludeFolders = (Control.ModifierKeys == Keys.Control);

                    Analyze(folderBrowserDialog1.SelectedPath);
                }
            }
        }

        void buttonExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        void buttonAbort_Click(object sender, EventArgs e)
        {
            backgroundWorker1.CancelAsync();
        }

        void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // e.Cancel is set after the list returns so that RunWorkerCompleted sees Cancelled and
            // doesn't read Result.
            e.Result = GetDirectoryData((DirectoryInfo)e.Argument);

            if (backgroundWorker1.CancellationPending)
                e.Cancel = true;
        }

        /// <summary>
        /// Runs on the UI thread. Any exception from DoWork shows the same authorization message,
        /// whatever its type. In all three cases Browse is enabled again and Abort is disabled but
        /// stays visible.
        /// </summary>
        void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                labelMessage.Text = "Analyzing aborted.";
                labelPath.Text = string.Empty;
                progressBar1.Value = 0;
            }
            else if (e.Error != null)
            {
                labelMessage.Text = "Authorization Error.";
            }
            else
            {
                DrawChart((List<SizeAndPath>)e.Result);
            }

            buttonAbort.Enabled = false;
            buttonBrowse.Enabled = true;
        }

        void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The bar only shows activity: one step per report, wrapping at its Maximum.
            // The percentage passed to ReportProgress is always 0 and is ignored.
            progressBar1.Increment(1);
            if (progressBar1.Value == progressBar1.Maximum)
                progressBar1.Value = 0;

            // Shows the running file count, which includes files inside subfolders.
            labelCounter.Text = iCount_Files.ToString();
            labelPath.Text = (string)e.UserState;
        }

        /// <summary>
        /// Sorts by the column's current direction, then flips the flag so the next click on the
        /// same column reverses it.
        /// </summary>
        void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            listView1.BeginUpdate();
            listView1.ListViewItemSorter = new ListViewItemComparer(e.Column, fSortingDirs[e.Column]);
            listView1.EndUpdate();

            fSortingDirs[e.Column] = !fSortingDirs[e.Column];
        }

        /// <summary>
        /// Column 0 always puts folders before files, in either direction, because those returns
        /// happen before the direction is applied; names are then compared. Every other column
        /// compares the byte size from Tag, so Size and Percentage sort alike.
        /// </summary>
        private class ListViewItemComparer : IComparer
        {
            int iColumn;
            bool fDir;

            public ListViewItemComparer(int iColumn, bool fAscend)
            {
                this.iColumn = iColumn;
                this.fDir = fAscend;
            }

            const string FOLDER = "folder";

            public int Compare(object x, object y)
            {
                int i = 0;
                if (iColumn == 0)
                {
                    ListViewItem lviX = (ListViewItem)x;
                    ListViewItem lviY = (ListViewItem)y;

                    if (lviX.ImageKey == FOLDER)
                    {
                        if (lviY.ImageKey != FOLDER)
                            return -1;
                    }
                    else
                    {
                        if (lviY.ImageKey == FOLDER)
                            return 1;
                    }

                    i = string.Compare(lviX.SubItems[iColumn].Text, lviY.SubItems[iColumn].Text);
                }
                else
                {
                    double compX = ((SizeAndPath)((ListViewItem)x).Tag).Size;
                    double compY = ((SizeAndPath)((ListViewItem)y).Tag).Size;
                    i = compX.CompareTo(compY);
                }
                
                // A false flag means descending, so the result is negated.
                if (!fDir)
                    return -i;

                return i;
            }
        }

        /// <summary>
        /// Double-click or Enter on a single selected folder re-analyzes that folder; files are
        /// ignored.
        /// </summary>
        void listView1_ItemActivate(object sender, EventArgs e)
        {
            // double click support
            if (listView1.SelectedItems.Count == 1)
            {
                ListViewItem lvi = listView1.SelectedItems[0];
                if (lvi.ImageKey == "folder")
                {
                    Analyze(((SizeAndPath)lvi.Tag).Path);
                }
            }
        }

        /// <summary>
        /// Opens the menu only when the right-click lands on the single selected item, and
        /// otherwise clears lviRightClicked so a stale item isn't used. Analyze and Open are
        /// enabled only for folders; Properties stays enabled for files too.
        /// </summary>
        void listView1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && listView1.SelectedItems.Count == 1)
            {
                ListViewItem lvi = listView1.SelectedItems[0];

                analyzeToolStripMenuItem.Enabled = openToolStripMenuItem.Enabled = (lvi.ImageKey == "folder");

                // Without this, a right-click on empty space would open the menu for whatever item
                // is still selected.
                if (listView1.HitTest(e.Location).Item == lvi)
                {
                    lviRightClicked = lvi;
                    contextMenuStrip1.Show(Control.MousePosition);
                    return;
                }
            }

            lviRightClicked = null;
        }

        /// <summary>
        /// With the Apps key, only a selected folder opens the menu, placed at the item's
        /// bottom-left corner converted to screen coordinates.
        /// </summary>
        void listView1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Apps && listView1.SelectedItems.Count == 1)
            {
                ListViewItem lvi = listView1.SelectedItems[0];
                if (lvi.ImageKey == "folder")
                {
                    // A right-click on a file may have left these disabled.
                    analyzeToolStripMenuItem.Enabled = openToolStripMenuItem.Enabled = true;
                    lviRightClicked = lvi;
                    contextMenuStrip1.Show(listView1.PointToScreen(new Point(lvi.Bounds.Left, lvi.Bounds.Bottom)));
                    return;
                }
            }
        }

        /// <summary>
        /// Every action uses the full path stored in the remembered item's Tag. A failure to open
        /// it is ignored.
        /// </summary>
        void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (lviRightClicked == null)
                return;

            if (e.ClickedItem == analyzeToolStripMenuItem)
            {
                Analyze(((SizeAndPath)lviRightClicked.Tag).Path);
            }
            else if (e.ClickedItem == openToolStripMenuItem)
            {
                try
                {
                    System.Diagnostics.Process.Start(((SizeAndPath)lviRightClicked.Tag).Path);
                }
                catch { }
            }
            else if (e.ClickedItem == propertiesToolStripMenuItem)
            {
                PInvoke.ShowProperties(((SizeAndPath)lviRightClicked.Tag).Path);
            }
        }

        /// <summary>
        /// Copies the folder path in quotes on one line, then one line per list item in its current
        /// display order. Each line holds the name, size text and percentage text separated by
        /// tabs, for example "sub", a tab, the size column text, a tab, "25%". Passing true keeps
        /// the data on the clipboard after the program exits. Clipboard errors are ignored.
        /// </summary>
        void buttonCopy_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append('\"' + strDirectoryPath + "\"\r\n");
            foreach (ListViewItem lvi in listView1.Items)
            {
                sb.Append(lvi.Text).Append('\t').Append(lvi.SubItems[1].Text).Append('\t').Append(lvi.SubItems[2].Text + "\r\n");
            }
            try
            {
                Clipboard.SetDataObject(sb.ToString(), true);
            }
            catch { }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and wires the controls. panelMessage and pieChart1 share one rectangle, and
        /// Analyze brings the panel to the front. The progress bar's Maximum of 1000 sets how many
        /// reports it takes before ProgressChanged wraps it to zero.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DirectoryAnalyzerForm));
            this.buttonBrowse = new Button();
            this.buttonExit = new Button();
            this.labelMessage = new Label();
            this.buttonAbort = new Button();
            this.labelPath = new Label();
            this.progressBar1 = new ProgressBar();
            this.backgroundWorker1 = new BackgroundWorker();
            this.listView1 = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.imageList1 = new ImageList(this.components);
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.analyzeToolStripMenuItem = new ToolStripMenuItem();
            this.openToolStripMenuItem = new ToolStripMenuItem();
            this.propertiesToolStripMenuItem = new ToolStripMenuItem();
            this.buttonCopy = new Button();
            this.panelMessage = new TableLayoutPanel();
            this.labelCounter = new Label();
            this.textBoxResult = new TextBox();
            this.pieChart1 = new PieChart();
            this.contextMenuStrip1.SuspendLayout();
            this.panelMessage.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonBrowse.Location = new Point(419, 664);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new Size(87, 31);
            this.buttonBrowse.TabIndex = 2;
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new EventHandler(this.buttonBrowse_Click);
            // 
            // buttonExit
            // 
            this.buttonExit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonExit.DialogResult = DialogResult.Cancel;
            this.buttonExit.Location = new Point(513, 664);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new Size(87, 31);
            this.buttonExit.TabIndex = 1;
            this.buttonExit.Text = "Exit";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new EventHandler(this.buttonExit_Click);
            // 
            // labelMessage
            // 
            this.labelMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelMessage.SetColumnSpan(this.labelMessage, 3);
            this.labelMessage.Font = new Font("Tahoma", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelMessage.Location = new Point(47, 165);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new Size(490, 69);
            this.labelMessage.TabIndex = 14;
            this.labelMessage.Text = "Folder Analyzer\r\n";
            this.labelMessage.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // buttonAbort
            // 
            this.buttonAbort.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonAbort.Enabled = false;
            this.buttonAbort.Location = new Point(450, 407);
            this.buttonAbort.Name = "buttonAbort";
            this.buttonAbort.Size = new Size(87, 31);
            this.buttonAbort.TabIndex = 11;
            this.buttonAbort.Text = "Abort";
            this.buttonAbort.UseVisualStyleBackColor = true;
            this.buttonAbort.Visible = false;
            this.buttonAbort.Click += new EventHandler(this.buttonAbort_Click);
            // 
            // labelPath
            // 
            this.labelPath.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.labelPath.AutoEllipsis = true;
            this.panelMessage.SetColumnSpan(this.labelPath, 3);
            this.labelPath.Location = new Point(47, 325);
            this.labelPath.Name = "labelPath";
            this.labelPath.Size = new Size(490, 32);
            this.labelPath.TabIndex = 12;
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.progressBar1.Location = new Point(225, 273);
            this.progressBar1.Maximum = 1000;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(134, 26);
            this.progressBar1.TabIndex = 13;
            this.progressBar1.Visible = false;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // listView1
            // 
            this.listView1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listView1.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.LabelWrap = false;
            this.listView1.Location = new Point(14, 493);
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(586, 163);
            this.listView1.SmallImageList = this.imageList1;
            this.listView1.TabIndex = 9;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = View.Details;
            this.listView1.ColumnClick += new ColumnClickEventHandler(this.listView1_ColumnClick);
            this.listView1.ItemActivate += new EventHandler(this.listView1_ItemActivate);
            this.listView1.KeyUp += new KeyEventHandler(this.listView1_KeyUp);
            this.listView1.MouseUp += new MouseEventHandler(this.listView1_MouseUp);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 232;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Size";
            this.columnHeader2.Width = 151;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Percentage";
            this.columnHeader3.Width = 91;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new Size(16, 16);
            this.imageList1.TransparentColor = Color.Transparent;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.analyzeToolStripMenuItem,
            this.openToolStripMenuItem,
            this.propertiesToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.ShowImageMargin = false;
            this.contextMenuStrip1.Size = new Size(121, 76);
            this.contextMenuStrip1.ItemClicked += new ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            // 
            // analyzeToolStripMenuItem
            // 
            this.analyzeToolStripMenuItem.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold);
            this.analyzeToolStripMenuItem.Name = "analyzeToolStripMenuItem";
            this.analyzeToolStripMenuItem.Size = new Size(120, 24);
            this.analyzeToolStripMenuItem.Text = "&Analyze";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new Size(120, 24);
            this.openToolStripMenuItem.Text = "&Open";
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Size = new Size(120, 24);
            this.propertiesToolStripMenuItem.Text = "&Properties";
            // 
            // buttonCopy
            // 
            this.buttonCopy.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonCopy.Enabled = false;
            this.buttonCopy.Location = new Point(14, 664);
            this.buttonCopy.Name = "buttonCopy";
            this.buttonCopy.Size = new Size(87, 31);
            this.buttonCopy.TabIndex = 10;
            this.buttonCopy.Text = "Copy";
            this.buttonCopy.UseVisualStyleBackColor = true;
            this.buttonCopy.Click += new EventHandler(this.buttonCopy_Click);
            // 
            // panelMessage
            // 
            this.panelMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelMessage.ColumnCount = 5;
            this.panelMessage.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10F));
            this.panelMessage.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
            this.panelMessage.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140F));
            this.panelMessage.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
            this.panelMessage.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10F));
            this.panelMessage.Controls.Add(this.progressBar1, 2, 3);
            this.panelMessage.Controls.Add(this.labelMessage, 1, 1);
            this.panelMessage.Controls.Add(this.labelPath, 1, 5);
            this.panelMessage.Controls.Add(this.buttonAbort, 3, 6);
            this.panelMessage.Controls.Add(this.labelCounter, 1, 3);
            this.panelMessage.Location = new Point(14, 15);
            this.panelMessage.Name = "panelMessage";
            this.panelMessage.RowCount = 7;
            this.panelMessage.RowStyles.Add(new RowStyle(SizeType.Percent, 66.66666F));
            this.panelMessage.RowStyles.Add(new RowStyle(SizeType.Absolute, 69F));
            this.panelMessage.RowStyles.Add(new RowStyle(SizeType.Absolute, 36F));
            this.panelMessage.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.panelMessage.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            this.panelMessage.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.panelMessage.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33334F));
            this.panelMessage.Size = new Size(587, 441);
            this.panelMessage.TabIndex = 11;
            // 
            // labelCounter
            // 
            this.labelCounter.Location = new Point(47, 270);
            this.labelCounter.Name = "labelCounter";
            this.labelCounter.Size = new Size(153, 29);
            this.labelCounter.TabIndex = 15;
            this.labelCounter.TextAlign = ContentAlignment.MiddleRight;
            // 
            // textBoxResult
            // 
            this.textBoxResult.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxResult.BorderStyle = BorderStyle.None;
            this.textBoxResult.Location = new Point(14, 463);
            this.textBoxResult.Multiline = true;
            this.textBoxResult.Name = "textBoxResult";
            this.textBoxResult.ReadOnly = true;
            this.textBoxResult.Size = new Size(586, 23);
            this.textBoxResult.TabIndex = 12;
            // 
            // pieChart1
            // 
            this.pieChart1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pieChart1.Location = new Point(14, 15);
            this.pieChart1.Name = "pieChart1";
            this.pieChart1.Size = new Size(587, 441);
            this.pieChart1.TabIndex = 8;
            this.pieChart1.TabStop = false;
            // 
            // DirectoryAnalyzerForm
            // 
            this.AutoScaleDimensions = new SizeF(8F, 20F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(615, 708);
            this.Controls.Add(this.textBoxResult);
            this.Controls.Add(this.panelMessage);
            this.Controls.Add(this.buttonCopy);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.pieChart1);
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimumSize = new Size(488, 699);
            this.Name = "DirectoryAnalyzerForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Folder Analyzer";
            this.Shown += new EventHandler(this.DirectoryAnalyzerForm_Shown);
            this.KeyDown += new KeyEventHandler(this.DirectoryAnalyzerForm_KeyDown);
            this.contextMenuStrip1.ResumeLayout(false);
            this.panelMessage.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
