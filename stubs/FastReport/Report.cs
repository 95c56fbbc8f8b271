/*
 * Stand-in for the FastReport report engine: lays a report out on A4 pages and shows them in the
 * preview window. On each page the title (first page only) and the page header come first, then
 * one data band per row of its data source with [DS.Field] filled in, the summary after the last
 * row, and the page footer at the bottom with [Page] and [TotalPages]. As in the real engine,
 * [TotalPages] is the page count only with DoublePass (0 without it), a text object reads its
 * brackets as expressions only when AllowExpressions is on, and an expression that names neither
 * a field of a registered table nor a page variable stops the report with an error.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using FastReport.Utils;

namespace FastReport
{
    /// <summary>One object placed on a prepared page, in report units from the page's corner.</summary>
    public class PreparedObject
    {
        public ReportComponentBase Source { get; set; }
        public RectangleF Bounds { get; set; }
        public string Text { get; set; }
    }

    public class PreparedPage
    {
        public SizeF Size { get; set; }
        public List<PreparedObject> Objects { get; } = new List<PreparedObject>();
    }

    public class Report : Base, IDisposable
    {
        private static readonly Regex Expression = new Regex(@"\[([^\[\]]+)\]");

        public Dictionary Dictionary { get; } = new Dictionary();
        public List<ReportPage> Pages { get; } = new List<ReportPage>();
        public List<PreparedPage> PreparedPages { get; } = new List<PreparedPage>();
        public bool DoublePass { get; set; }

        public Data.DataSourceBase GetDataSource(string alias)
        {
            Data.DataSourceBase source;
            return Dictionary.Sources.TryGetValue(alias, out source) ? source : null;
        }

        public void Prepare()
        {
            PreparedPages.Clear();
            foreach (ReportPage page in Pages)
                PreparePage(page);
            int total = DoublePass ? PreparedPages.Count : 0;
            for (int i = 0; i < PreparedPages.Count; i++)
                foreach (PreparedObject obj in PreparedPages[i].Objects)
                    if (obj.Text != null && ((TextObject)obj.Source).AllowExpressions)
                        obj.Text = obj.Text.Replace("[Page]", (i + 1).ToString()).Replace("[TotalPages]", total.ToString());
        }

        public void Show(bool modal)
        {
            Prepare();
            var preview = new Preview.PreviewForm(this);
            if (modal) preview.ShowDialog(); else preview.Show();
        }

        public void Dispose() { }

        private void PreparePage(ReportPage page)
        {
            float width = (page.Landscape ? 297 : 210) * Units.Millimeters;
            float height = (page.Landscape ? 210 : 297) * Units.Millimeters;
            float left = page.LeftMargin * Units.Millimeters;
            float top = page.TopMargin * Units.Millimeters;
            float footerHeight = page.PageFooter?.Height ?? 0;
            float bottom = height - page.BottomMargin * Units.Millimeters - footerHeight;
            PreparedPage current = null;
            float y = 0;

            Action newPage = () =>
            {
                if (current != null && page.PageFooter != null)
                    Place(current, page.PageFooter, left, bottom, null);
                current = new PreparedPage { Size = new SizeF(width, height) };
                PreparedPages.Add(current);
                y = top;
                if (PreparedPages.Count == 1 && page.ReportTitle != null)
                    y += Place(current, page.ReportTitle, left, y, null);
                if (page.PageHeader != null)
                    y += Place(current, page.PageHeader, left, y, null);
            };
            Action<BandBase, System.Data.DataRow> put = (band, row) =>
            {
                if (y + band.Height > bottom && y > top + (page.PageHeader?.Height ?? 0))
                    newPage();
                y += Place(current, band, left, y, row);
            };

            newPage();
            foreach (BandBase band in page.Bands)
            {
                var data = band as DataBand;
                if (data?.DataSource == null) { put(band, null); continue; }
                foreach (System.Data.DataRow row in data.DataSource.Table.Rows)
                    put(band, row);
            }
            if (page.ReportSummary != null)
                put(page.ReportSummary, null);
            if (page.PageFooter != null)
                Place(current, page.PageFooter, left, bottom, null);
        }

        private float Place(PreparedPage target, BandBase band, float x, float y, System.Data.DataRow row)
        {
            foreach (ReportComponentBase obj in band.Objects)
            {
                var text = obj as TextObject;
                target.Objects.Add(new PreparedObject
                {
                    Source = obj,
                    Bounds = new RectangleF(x + obj.Left, y + obj.Top, obj.Width, obj.Height),
                    Text = text == null ? null : Fill(text, row)
                });
            }
            return band.Height;
        }

        /// <summary>Replaces each [Alias.Field] with the row's value, formatted by the object's
        /// Format; [Page] and [TotalPages] stay until every page is laid out.</summary>
        private string Fill(TextObject text, System.Data.DataRow row)
        {
            if (!text.AllowExpressions) return text.Text ?? "";
            return Expression.Replace(text.Text ?? "", m =>
            {
                if (m.Value == "[Page]" || m.Value == "[TotalPages]") return m.Value;
                string[] parts = m.Groups[1].Value.Split(new[] { '.' }, 2);
                Data.DataSourceBase source = parts.Length == 2 ? GetDataSource(parts[0]) : null;
                if (source == null || !source.Table.Columns.Contains(parts[1]))
                    throw new InvalidOperationException(text.Name + ": cannot evaluate the expression " + m.Value);
                if (row == null || row.Table != source.Table)
                    return m.Value;
                object value = row[parts[1]];
                return text.Format != null ? text.Format.FormatValue(value) : Convert.ToString(value);
            });
        }
    }
}
