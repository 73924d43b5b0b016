using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DirectoryAnalyzer
{
    /// <summary>
    /// Pie chart of the analyzed entries, one slice per entry, with a legend of icon, name and
    /// share beside it.
    /// </summary>
    internal sealed class PieChart : Control
    {
        const int LEGEND_ROW = 20;

        List<SizeAndPath> lstData = new List<SizeAndPath>();
        List<float> lstSweepAngle = new List<float>();
        string strRootPath = string.Empty;
        ImageListManager imageListManager;

        public PieChart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public void SetImageList(ImageListManager imageListManager)
        {
            this.imageListManager = imageListManager;
        }

        /// <summary>
        /// Keeps the data, brings the chart in front of the message panel and repaints. Returns one
        /// sweep angle per entry in list order, in proportion to its size and adding up to 360.
        /// </summary>
        public List<float> Draw(List<SizeAndPath> data, string rootPath)
        {
            long lTotal = 0;
            foreach (SizeAndPath sap in data)
                lTotal += sap.Size;

            List<float> lstAngles = new List<float>();
            foreach (SizeAndPath sap in data)
            {
                // Without any bytes there is nothing to share out, and dividing by 0 gives NaN.
                lstAngles.Add(lTotal == 0 ? 0f : (float)(360.0 * sap.Size / lTotal));
            }

            lstData = data;
            lstSweepAngle = lstAngles;
            strRootPath = rootPath;

            BringToFront();
            Invalidate();

            return lstAngles;
        }

        public static string FormatSizeString(long size)
        {
            string[] strUnits = { "bytes", "KB", "MB", "GB", "TB" };
            double dSize = size;
            int iUnit = 0;

            while (dSize >= 1024 && iUnit < strUnits.Length - 1)
            {
                dSize /= 1024;
                iUnit++;
            }

            return Math.Round(dSize, 2) + " " + strUnits[iUnit];
        }

        /// <summary>
        /// Evenly spread hues round the colour wheel, so every slice has a colour of its own.
        /// </summary>
        static Color SliceColor(int iIndex, int iCount)
        {
            double dHue = 6.0 * iIndex / iCount;
            int iSector = (int)dHue;
            int iRise = 60 + (int)(180 * (dHue - iSector));
            int iFall = 300 - iRise;

            switch (iSector)
            {
                case 0: return Color.FromArgb(240, iRise, 60);
                case 1: return Color.FromArgb(iFall, 240, 60);
                case 2: return Color.FromArgb(60, 240, iRise);
                case 3: return Color.FromArgb(60, iFall, 240);
                case 4: return Color.FromArgb(iRise, 60, 240);
                default: return Color.FromArgb(240, 60, iFall);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            TextRenderer.DrawText(g, strRootPath, Font, new Rectangle(0, 0, Width, LEGEND_ROW), ForeColor,
                TextFormatFlags.PathEllipsis | TextFormatFlags.VerticalCenter);

            // The pie takes the left part, as large as the height allows; the legend the rest.
            int iDiameter = Math.Min(Height - LEGEND_ROW - 10, Width / 2) - 10;
            if (iDiameter <= 0)
                return;

            Rectangle rectPie = new Rectangle(5, LEGEND_ROW + 5, iDiameter, iDiameter);
            int iLegendLeft = rectPie.Right + 15;
            float fStart = -90f;

            for (int i = 0; i < lstData.Count; i++)
            {
                using (SolidBrush brush = new SolidBrush(SliceColor(i, lstData.Count)))
                {
                    if (lstSweepAngle[i] > 0)
                        g.FillPie(brush, rectPie, fStart, lstSweepAngle[i]);

                    fStart += lstSweepAngle[i];

                    // A long list stops at the bottom edge.
                    int iTop = LEGEND_ROW + 5 + i * LEGEND_ROW;
                    if (iTop + LEGEND_ROW > Height)
                        continue;

                    g.FillRectangle(brush, iLegendLeft, iTop + 4, 10, 10);

                    string strKey = lstData[i].IsFolder ? "folder" : imageListManager.GetKey(lstData[i].Path);
                    imageListManager.ImageList.Draw(g, iLegendLeft + 14, iTop + 1,
                        imageListManager.ImageList.Images.IndexOfKey(strKey));

                    string strText = Path.GetFileName(lstData[i].Path) + "  "
                        + Math.Round(lstSweepAngle[i] / 3.6, 1) + "%";
                    TextRenderer.DrawText(g, strText, Font,
                        new Rectangle(iLegendLeft + 34, iTop, Width - iLegendLeft - 34, LEGEND_ROW), ForeColor,
                        TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
                }
            }
        }
    }
}
