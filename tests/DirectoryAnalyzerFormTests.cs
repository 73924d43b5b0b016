/*
 * Drives the whole form through private fields and handlers found by reflection, on temporary
 * folder trees built per test. Each test shows a form as Program does, pumps messages until its
 * background scan ends, then checks the list rows, the summary text, the title and button states.
 * On Linux the tests call libc to change permissions, switch the effective user and redirect
 * native standard output. The tests read private members by name, so renaming a form field or
 * handler breaks them here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// One form at a time: the forms share the display and the clipboard.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DirectoryAnalyzer.Tests
{
    public sealed class DirectoryAnalyzerFormTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own empty folder under
        /// the temp path.
        /// </summary>
        readonly string strRoot = Path.Combine(Path.GetTempPath(), "da-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Every opened form is kept here so Dispose can release it before the folder it was
        /// scanning is deleted.
        /// </summary>
        readonly List<Form> lstForms = new List<Form>();

        public DirectoryAnalyzerFormTests()
        {
            Directory.CreateDirectory(strRoot);
        }

        public void Dispose()
        {
            foreach (Form form in lstForms)
                form.Dispose();
            // Deletes the whole tree recursively; this only works once every folder in it is
            // readable again.
            Directory.Delete(strRoot, true);
        }

        #region helpers
        void MakeFile(string relativePath, int iSize)
        {
            string path = Path.Combine(strRoot, relativePath);
            // Creates any missing parent folders first, so a path such as sub/deep/c.dat builds
            // the nested tree in one call.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, new byte[iSize]);
        }

        /// <summary>
        /// The sample tree: 1000 + 3000 bytes of files and a subfolder of 6000 bytes in depth.
        /// </summary>
        void MakeSampleTree()
        {
            MakeFile("a.txt", 1000);
            MakeFile("b.bin", 3000);
            MakeFile(Path.Combine("sub", "deep", "c.dat"), 6000);
        }

        static T Get<T>(Form form, string strName)
        {
            // GetField returns null for an unknown name, so a misspelt or renamed field fails here
            // with a NullReferenceException rather than an assertion.
            return (T)typeof(DirectoryAnalyzerForm).GetField(strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        static void Call(Form form, string strHandler, EventArgs e)
        {
            // Handlers take (sender, e), and the form itself is passed as the sender.
            typeof(DirectoryAnalyzerForm).GetMethod(strHandler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { form, e });
        }

        static void Pump(Func<bool> fnDone)
        {
            // The limit only stops the loop; a timeout does not fail by itself, the assertions
            // after it do.
            DateTime dtEnd = DateTime.Now.AddSeconds(30);
            while (!fnDone() && DateTime.Now < dtEnd)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            // One more pass handles messages that arrived as the condition turned true.
            Application.DoEvents();
        }

        static void WaitForScan(Form form)
        {
            // IsBusy turns false once the worker has finished.
            Pump(() => !Get<BackgroundWorker>(form, "backgroundWorker1").IsBusy);
        }

        /// <summary>
        /// Creates and shows the form as Program does and waits for the scan the Shown event
        /// starts; onShown runs right after the form's own Shown handler.
        /// </summary>
        DirectoryAnalyzerForm Open(string[] args, bool fExcludeFolders = false, Action<DirectoryAnalyzerForm> onShown = null)
        {
            DirectoryAnalyzerForm form = new DirectoryAnalyzerForm(args, fExcludeFolders);
            lstForms.Add(form);
            bool fShown = false;
            form.Shown += delegate
            {
                fShown = true;
                if (onShown != null)
                    onShown(form);
            };
            form.Show();
            Pump(() => fShown);
            WaitForScan(form);
            return form;
        }

        static ListView List(Form form)
        {
            return Get<ListView>(form, "listView1");
        }

        static string[] Rows(Form form)
        {
            // Each row becomes name|size|share, so a whole row can be compared as one string.
            return List(form).Items.Cast<ListViewItem>()
                .Select(lvi => lvi.Text + "|" + lvi.SubItems[1].Text + "|" + lvi.SubItems[2].Text).ToArray();
        }

        static ListViewItem Row(Form form, string strName)
        {
            return List(form).Items.Cast<ListViewItem>().Single(lvi => lvi.Text == strName);
        }

        static string Message(Form form)
        {
            return Get<Label>(form, "labelMessage").Text;
        }

        [DllImport("libc")]
        static extern int dup(int fd);

        [DllImport("libc")]
        static extern int dup2(int fd, int fd2);

        [DllImport("libc")]
        static extern int open(string path, int flags, int mode);

        [DllImport("libc")]
        static extern int close(int fd);

        /// <summary>
        /// What native code writes to standard output while the action runs.
        /// </summary>
        static string CaptureNativeOutput(Action action)
        {
            string strFile = Path.GetTempFileName();
            int fdSaved = dup(1);
            // Redirects descriptor 1 to the file, so writes by native code land there instead of
            // on the console.
            int fdFile = open(strFile, 1 | 0x200, 0); // O_WRONLY | O_TRUNC
            dup2(fdFile, 1);
            try
            {
                action();
            }
            finally
            {
                // Standard output is restored in finally, so a failing action does not leave the
                // rest of the run writing into the temp file.
                dup2(fdSaved, 1);
                close(fdFile);
                close(fdSaved);
            }
            string strOutput = File.ReadAllText(strFile);
            File.Delete(strFile);
            return strOutput;
        }
        #endregion

        [Fact]
        public void AnalyzesTheFolderGivenOnTheCommandLine()
        {
            MakeSampleTree();

            DirectoryAnalyzerForm form = Open(new[] { strRoot });

            // The rows are sorted here because this test does not check the list's own order.
            // Sizes are 1000, 3000 and 6000 of 10000 bytes, giving 10, 30 and 60 percent; 3000 /
            // 1024 = 2.9296 rounds to 2.93 KB. The numbers are joined as doubles so the decimal
            // separator follows the current culture, as FormatSizeString's does.
            Assert.Equal(new[]
            {
                "a.txt|1000 bytes (1000 bytes )|10%",
                "b.bin|" + 2.93 + " KB (3000 bytes )|30%",
                "sub|" + 5.86 + " KB (6000 bytes )|60%",
            }, Rows(form).OrderBy(s => s));
            // 10000 / 1024 = 9.7656 rounds to 9.77 KB; the two folders are sub and sub/deep.
            Assert.Equal("Total Size: " + 9.77 + " KB ( 10000 bytes )  3 Files, 2 Folders",
                Get<TextBox>(form, "textBoxResult").Text);
            Assert.Equal("Folder Analyzer : " + Path.GetFileName(strRoot), form.Text);
            Assert.True(Get<Button>(form, "buttonCopy").Enabled);

            // The chart has come in front of the message panel, and every row has its icon.
            Assert.True(form.Controls.GetChildIndex(Get<Control>(form, "pieChart1"))
                < form.Controls.GetChildIndex(Get<Control>(form, "panelMessage")));
            // A lower child index is nearer the front, which is where PieChart.Draw's BringToFront
            // puts the chart.
            Assert.Equal("folder", Row(form, "sub").ImageKey);
            ImageList imageList = Get<ImageList>(form, "imageList1");
            foreach (ListViewItem lvi in List(form).Items)
                Assert.True(imageList.Images.ContainsKey(lvi.ImageKey));
        }

        [Fact]
        public void CtrlAtStartListsOnlyTheFilesDirectlyInTheFolder()
        {
            MakeSampleTree();

            DirectoryAnalyzerForm form = Open(new[] { strRoot }, true);

            // The subfolder's 6000 bytes are left out along with the folder itself.
            Assert.Equal(new[] { "a.txt", "b.bin" }, List(form).Items.Cast<ListViewItem>().Select(lvi => lvi.Text).OrderBy(s => s));
            Assert.EndsWith("2 Files, 0 Folders", Get<TextBox>(form, "textBoxResult").Text);
        }

        [Fact]
        public void StartsIdleWithoutAnExistingFolder()
        {
            // No argument and a path that does not exist both have to leave the form idle.
            foreach (string[] args in new[] { new string[0], new[] { Path.Combine(strRoot, "missing") } })
            {
                DirectoryAnalyzerForm form = Open(args);

                Assert.Equal("Folder Analyzer", form.Text);
                Assert.Equal("Folder Analyzer\r\n", Message(form));
                Assert.Empty(List(form).Items);
                Assert.False(Get<Button>(form, "buttonCopy").Enabled);
            }
        }

        [DllImport("libc")]
        static extern int chmod(string path, int mode);

        [DllImport("libc")]
        static extern int geteuid();

        [DllImport("libc")]
        static extern int seteuid(int euid);

        [Fact]
        public void AnUnreadableRootEndsInAnErrorWhileAnUnreadableSubfolderIsLeftOut()
        {
            MakeFile(Path.Combine("ok", "a.txt"), 10);
            string strLocked = Path.Combine(strRoot, "locked");
            string strLockedInOk = Path.Combine(strRoot, "ok", "locked");
            Directory.CreateDirectory(strLocked);
            Directory.CreateDirectory(strLockedInOk);
            chmod(strLocked, 0);
            chmod(strLockedInOk, 0);
            // Root reads any folder, so the scans run as nobody (the effective user of the whole
            // process) and the folders are made readable again before they are deleted. The
            // display is opened first, while its authority file can still be read.
            new Control().Dispose();
            int iEuid = geteuid();
            seteuid(65534);
            try
            {
                // A locked folder inside "ok" adds nothing, but "ok" itself still counts.
                DirectoryAnalyzerForm form = Open(new[] { strRoot });
                // The locked folder at the root and the one inside ok both drop out without an
                // error, and ok's 10 bytes make up all of the total.
                Assert.Equal(new[] { "ok|10 bytes (10 bytes )|100%" }, Rows(form));

                // When the folder given on the command line cannot be read, the form shows the
                // error and leaves Browse enabled so another folder can be picked.
                form = Open(new[] { strLocked });
                Assert.Equal("Authorization Error.", Message(form));
                Assert.Empty(List(form).Items);
                Assert.True(Get<Button>(form, "buttonBrowse").Enabled);
            }
            finally
            {
                // The user is switched back first, because only the folders' owner may chmod them
                // back, and Dispose needs them readable to delete them.
                seteuid(iEuid);
                chmod(strLocked, 0x1ED); // 0755
                chmod(strLockedInOk, 0x1ED);
            }
        }

        [Fact]
        public void AbortAndEscapeStopTheScanAndEscapeWhenIdleCloses()
        {
            // 2000 files make the scan long enough to still be running when the Shown hook aborts
            // it.
            for (int i = 0; i < 2000; i++)
                MakeFile(Path.Combine("many", "f" + i), 1);
            string strMany = Path.Combine(strRoot, "many");

            // The click happens inside Shown, right after the form's own handler has started the
            // scan.
            DirectoryAnalyzerForm form = Open(new[] { strMany }, onShown: f => Get<Button>(f, "buttonAbort").PerformClick());
            Assert.Equal("Analyzing aborted.", Message(form));
            Assert.Empty(List(form).Items);
            Assert.False(Get<Button>(form, "buttonCopy").Enabled);

            KeyEventArgs escape = new KeyEventArgs(Keys.Escape);
            form = Open(new[] { strMany }, onShown: f => Call(f, "DirectoryAnalyzerForm_KeyDown", escape));
            Assert.Equal("Analyzing aborted.", Message(form));

            // The same key on an idle form closes it, and the close is seen only once messages
            // have been pumped.
            Call(form, "DirectoryAnalyzerForm_KeyDown", escape);
            Pump(() => form.IsDisposed);
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void NameColumnClicksSortFoldersFirstAndFlipTheDirection()
        {
            MakeFile("b.txt", 5);
            MakeFile("m.txt", 50);
            // The folders get 20 and 1 bytes, so neither name order nor size order alone would put
            // both folders before both files.
            MakeFile(Path.Combine("a_dir", "x"), 20);
            MakeFile(Path.Combine("z_dir", "x"), 1);
            DirectoryAnalyzerForm form = Open(new[] { strRoot });
            Func<string> order = () => string.Join(",", List(form).Items.Cast<ListViewItem>().Select(lvi => lvi.Text));

            // Folders stay ahead of files whichever way the names run; the first click gives
            // descending names and the second flips to ascending.
            Call(form, "listView1_ColumnClick", new ColumnClickEventArgs(0));
            Assert.Equal("z_dir,a_dir,m.txt,b.txt", order());
            Call(form, "listView1_ColumnClick", new ColumnClickEventArgs(0));
            Assert.Equal("a_dir,z_dir,b.txt,m.txt", order());
        }

        [Fact]
        public void DoubleClickOnAFolderAnalyzesItAndOnAFileDoesNothing()
        {
            MakeSampleTree();
            DirectoryAnalyzerForm form = Open(new[] { strRoot });

            // Activating a file keeps the three rows of the root scan, so no new scan has started.
            Row(form, "a.txt").Selected = true;
            Call(form, "listView1_ItemActivate", EventArgs.Empty);
            Assert.Equal(3, List(form).Items.Count);

            Row(form, "a.txt").Selected = false;
            Row(form, "sub").Selected = true;
            Call(form, "listView1_ItemActivate", EventArgs.Empty);
            WaitForScan(form);

            Assert.Equal("Folder Analyzer : sub", form.Text);
            Assert.Equal(new[] { "deep|" + 5.86 + " KB (6000 bytes )|100%" }, Rows(form));
        }

        [Fact]
        public void ContextMenuAnalyzesFoldersAndShowsPropertiesOfAnyRow()
        {
            MakeSampleTree();
            DirectoryAnalyzerForm form = Open(new[] { strRoot });
            ContextMenuStrip menu = Get<ContextMenuStrip>(form, "contextMenuStrip1");
            Action<string, string> rightClick = (strName, strItem) =>
            {
                ListViewItem lvi = Row(form, strName);
                lvi.Selected = true;
                // A point just inside the item's label makes the mouse-up land on that row.
                System.Drawing.Rectangle rect = lvi.GetBounds(ItemBoundsPortion.Label);
                Call(form, "listView1_MouseUp", new MouseEventArgs(MouseButtons.Right, 1, rect.X + 2, rect.Y + 2, 0));
                Call(form, "contextMenuStrip1_ItemClicked", new ToolStripItemClickedEventArgs(Get<ToolStripItem>(form, strItem)));
                menu.Close();
                lvi.Selected = false;
            };

            // The Properties item calls into native code, and the assertion expects that call to
            // print the verb and the file's full path on one line.
            string strOutput = CaptureNativeOutput(() => rightClick("a.txt", "propertiesToolStripMenuItem"));
            Assert.Equal("properties: " + Path.Combine(strRoot, "a.txt") + "\n", strOutput);
            // After a right-click on a file, Analyze stays disabled.
            Assert.False(Get<ToolStripItem>(form, "analyzeToolStripMenuItem").Enabled);

            // The menu key opens the menu for folders only.
            Row(form, "a.txt").Selected = true;
            Call(form, "listView1_KeyUp", new KeyEventArgs(Keys.Apps));
            Assert.False(menu.Visible);
            Row(form, "a.txt").Selected = false;
            Row(form, "sub").Selected = true;
            Call(form, "listView1_KeyUp", new KeyEventArgs(Keys.Apps));
            Assert.True(menu.Visible);
            menu.Close();
            Row(form, "sub").Selected = false;

            rightClick("sub", "analyzeToolStripMenuItem");
            WaitForScan(form);
            Assert.Equal("Folder Analyzer : sub", form.Text);
        }

        [Fact]
        public void CopyPutsTheRootAndTheRowsInTheirSortedOrderOnTheClipboard()
        {
            MakeFile("a.txt", 1000);
            MakeFile(Path.Combine("sub", "c.dat"), 3000);
            DirectoryAnalyzerForm form = Open(new[] { strRoot });
            // Clicking the size column puts the 3000-byte folder above the 1000-byte file, and
            // Copy must follow that displayed order.
            Call(form, "listView1_ColumnClick", new ColumnClickEventArgs(1));

            Get<Button>(form, "buttonCopy").PerformClick();

            // The root comes first in quotes, then one tab-separated row per entry with CRLF
            // endings; 3000 of 4000 bytes is 75 percent.
            Assert.Equal("\"" + strRoot + "\"\r\n"
                + "sub\t" + 2.93 + " KB (3000 bytes )\t75%\r\n"
                + "a.txt\t1000 bytes (1000 bytes )\t25%\r\n", Clipboard.GetText());
        }
    }
}
