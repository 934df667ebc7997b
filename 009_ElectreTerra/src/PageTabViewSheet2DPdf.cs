/*
 * Lays out the node and quadripole tables as text rows and writes them to PDF through one shared
 * routine. Each generator turns its rows into string arrays in the same column order as its
 * headers. WriteTablePdf then pages them on A4, repeating the title and headers on every page.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace Electre_Terra
{
    /// <summary>
    /// PDF pages of the node and quadripole tables, sent to the printer by the print buttons.
    /// </summary>
    public partial class PageTabViewSheet2D
    {
        /// <summary>
        /// Four columns: id, then X, Y and Z, each formatted by F.
        /// </summary>
        void GenerateNodePDF(string filename)
        {
            WriteTablePdf(filename, Properties.Resources.Nodes,
                new[] { Properties.Resources.NodeHeaderViewSheet, Properties.Resources.XHeaderViewSheet, Properties.Resources.YHeaderViewSheet, Properties.Resources.ZHeaderViewSheet },
                Nodes.Select(n => new[] { n.NodeId.ToString(), F(n.X), F(n.Y), F(n.Z) }));
        }

        /// <summary>
        /// Nine columns; the electrode and level fields use default ToString, while depth and K
        /// factor go through F.
        /// </summary>
        void GenerateQuadripolePDF(string filename)
        {
            WriteTablePdf(filename, Properties.Resources.Quadripoles,
                new[] { Properties.Resources.QuadHeaderViewSheet, Properties.Resources.CaHeaderViewSheet, Properties.Resources.CbHeaderViewSheet,
                        Properties.Resources.PmHeaderViewSheet, Properties.Resources.PnHeaderViewSheet, Properties.Resources.SpacCoefHeaderViewSheet,
                        Properties.Resources.LevelHeaderViewSheet, Properties.Resources.DepthHeaderViewSheet, Properties.Resources.KFactorHeaderViewSheet },
                Quadripoles.Select(q => new[] { q.QuadripoleId.ToString(), q.A.ToString(), q.B.ToString(), q.M.ToString(), q.N.ToString(),
                                                q.SpacingCoef.ToString(), q.Level.ToString(), F(q.Depth), F(q.KFactor) }));
        }

        /// <summary>
        /// Up to three decimals in the current culture, with trailing zeros dropped: 12.34567 gives
        /// "12.346" and 2.0 gives "2".
        /// </summary>
        static string F(double value) => value.ToString("0.###", CultureInfo.CurrentCulture);

        /// <summary>
        /// Writes a table on A4 pages: the title and the header row on each page, then as many rows
        /// as fit, in columns of equal width.
        /// </summary>
        static void WriteTablePdf(string filename, string title, string[] headers, IEnumerable<string[]> rows)
        {
            // Fonts must resolve before an XFont is created. When neither Windows fonts nor a
            // resolver is set up, Windows fonts are turned on so "Arial" can be found.
            if (!GlobalFontSettings.UseWindowsFontsUnderWindows && GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.UseWindowsFontsUnderWindows = true;

            const double margin = 40, rowHeight = 16;
            var titleFont = new XFont("Arial", 14, XFontStyleEx.Bold);
            var headerFont = new XFont("Arial", 9, XFontStyleEx.Bold);
            var font = new XFont("Arial", 9, XFontStyleEx.Regular);

            using PdfDocument document = new PdfDocument();
            document.Info.Title = title;
            // NewPage and DrawRow share gfx, y, columnWidth and bottom; NewPage resets them for
            // every page.
            XGraphics gfx = null;
            double y = 0, columnWidth = 0, bottom = 0;

            void NewPage()
            {
                gfx?.Dispose();
                PdfPage page = document.AddPage();
                page.Size = PdfSharp.PageSize.A4;
                gfx = XGraphics.FromPdfPage(page);
                // The page width is split evenly. On A4 (about 595 by 842 points) four columns are
                // about 129 points wide each, and nine about 57.
                columnWidth = (page.Width.Point - 2 * margin) / headers.Length;
                bottom = page.Height.Point - margin;
                gfx.DrawString(title, titleFont, XBrushes.Black, new XPoint(margin, margin + 14));
                // The header row starts at 70 points. After it, data starts at 86, and with the
                // bottom at about 802, at most 44 rows of 16 points fit on a page.
                y = margin + 30;
                DrawRow(headers, headerFont);
                gfx.DrawLine(XPens.Black, margin, y, margin + columnWidth * headers.Length, y);
            }

            void DrawRow(string[] cells, XFont rowFont)
            {
                // Each cell is right-aligned in a box 4 points narrower than its column, leaving a
                // gap before the next column.
                for (int i = 0; i < cells.Length; i++)
                    gfx.DrawString(cells[i], rowFont, XBrushes.Black,
                        new XRect(margin + i * columnWidth, y, columnWidth - 4, rowHeight), XStringFormats.CenterRight);
                y += rowHeight;
            }

            NewPage();
            foreach (string[] row in rows)
            {
                // A row starts a new page only when it would pass the bottom margin, so every page
                // holds as many rows as fit.
                if (y + rowHeight > bottom)
                    NewPage();
                DrawRow(row, font);
            }
            // Closes the last page's drawing before the document is saved. An empty row list still
            // produces one page with the title and headers.
            gfx.Dispose();
            document.Save(filename);
        }
    }
}
