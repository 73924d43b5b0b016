/*
 * Checks, without any form, the chart's angle arithmetic, the size formatter and the icon keys per
 * file type. Angles and sizes are plain numbers, while the icon test calls the shell interop to
 * fill a real ImageList.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace DirectoryAnalyzer.Tests
{
    public sealed class PieChartTests
    {
        static List<SizeAndPath> Entries(params long[] sizes)
        {
            List<SizeAndPath> lst = new List<SizeAndPath>();
            // Every entry is a file with a made-up path, so the drawing code never asks for a
            // folder icon.
            for (int i = 0; i < sizes.Length; i++)
                lst.Add(new SizeAndPath(sizes[i], "/f" + i, false));
            return lst;
        }

        [Fact]
        public void AnglesShareOutTheCircleBySizeAndAreZeroWithoutBytes()
        {
            using (PieChart chart = new PieChart())
            {
                // 100 and 300 of 400 bytes give 90 and 270 degrees; zero totals give zeros, not
                // NaN.
                Assert.Equal(new[] { 90f, 0f, 270f }, chart.Draw(Entries(100, 0, 300), "/"));
                Assert.Equal(new[] { 0f, 0f }, chart.Draw(Entries(0, 0), "/"));
                Assert.Empty(chart.Draw(Entries(), "/"));
            }
        }

        [Fact]
        public void SizesAreShownInTheLargestUnitBelow1024()
        {
            Assert.Equal("1023 bytes", PieChart.FormatSizeString(1023));
            Assert.Equal("1 KB", PieChart.FormatSizeString(1024));
            Assert.Equal(1.5 + " MB", PieChart.FormatSizeString(1536L * 1024));
            Assert.Equal("1 GB", PieChart.FormatSizeString(1L << 30));
            // TB is the last unit, so 2^50 bytes stop there as 1024 rather than moving up.
            Assert.Equal("1024 TB", PieChart.FormatSizeString(1L << 50));
        }

        [Fact]
        public void EachFileTypeGetsOneIconUnderAKeyThatIsNeverAFolders()
        {
            using (ImageList imageList = new ImageList())
            {
                imageList.Images.Add("folder", PInvoke.GetItemIcon(string.Empty));
                ImageListManager manager = new ImageListManager(imageList);

                string strKey = manager.GetKey("/a/x.TXT");
                // The extension is lowercased, so .TXT and .txt share one key and one image beside
                // folder.
                Assert.Equal(strKey, manager.GetKey("/b/y.txt"));
                Assert.Equal(2, imageList.Images.Count);

                // No extension gives the key ".", and .folder keeps its dot, so neither can clash
                // with folder.
                foreach (string path in new[] { "/a/folder", "/a/noext", "/a/.folder" })
                {
                    string strOther = manager.GetKey(path);
                    Assert.NotEqual("folder", strOther);
                    Assert.NotEqual(string.Empty, strOther);
                    Assert.Equal(strOther, imageList.Images.Keys[imageList.Images.IndexOfKey(strOther)]);
                }
            }
        }
    }
}
