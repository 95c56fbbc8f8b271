/*
 * Stand-in for the FastReport report engine (its real build is not available here): the report
 * objects that the program builds in code, with only the members it sets. Report.cs lays them out
 * on pages and shows them; Preview.cs is the window that shows the pages.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace FastReport
{
    public enum HorzAlign { Left, Center, Right }
    public enum VertAlign { Top, Center, Bottom }

    [System.Flags]
    public enum BorderLines { None = 0, Left = 1, Right = 2, Top = 4, Bottom = 8, All = 15 }

    public class Border
    {
        public BorderLines Lines { get; set; }
        public Color Color { get; set; } = Color.Black;
    }

    public class FillBase { }

    public class SolidFill : FillBase
    {
        public Color Color { get; set; }
        public SolidFill(Color color) { Color = color; }
    }

    /// <summary>Anything with a name; CreateUniqueName gives it one such as TextObject3.</summary>
    public class Base
    {
        private static int counter;
        public string Name { get; set; }
        /// <summary>
        /// This counter is one static shared by every object type and every report, so it gives
        /// names such as TextObject3; FastReport instead numbers an object's base name, such as
        /// Text1, so that it is unique within its own report.
        /// </summary>
        public void CreateUniqueName() { Name = GetType().Name + (++counter); }
    }

    public class ReportComponentBase : Base
    {
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public FillBase Fill { get; set; }
        public Border Border { get; } = new Border();
    }

    public class TextObject : ReportComponentBase
    {
        public string Text { get; set; } = "";
        public Font Font { get; set; } = new Font("Tahoma", 10);
        public HorzAlign HorzAlign { get; set; }
        public VertAlign VertAlign { get; set; }
        public FillBase TextFill { get; set; } = new SolidFill(Color.Black);
        public Format.FormatBase Format { get; set; }
        public bool AllowExpressions { get; set; } = true;
    }

    public class LineObject : ReportComponentBase { }

    public class BandBase : ReportComponentBase
    {
        public List<ReportComponentBase> Objects { get; } = new List<ReportComponentBase>();
    }

    public class ReportTitleBand : BandBase { }
    public class PageHeaderBand : BandBase { }
    public class ReportSummaryBand : BandBase { }
    public class PageFooterBand : BandBase { }

    public class DataBand : BandBase
    {
        public Data.DataSourceBase DataSource { get; set; }
    }

    public class ReportPage : Base
    {
        public bool Landscape { get; set; }
        public float LeftMargin { get; set; } = 10;
        public float RightMargin { get; set; } = 10;
        public float TopMargin { get; set; } = 10;
        public float BottomMargin { get; set; } = 10;
        public ReportTitleBand ReportTitle { get; set; }
        public PageHeaderBand PageHeader { get; set; }
        public ReportSummaryBand ReportSummary { get; set; }
        public PageFooterBand PageFooter { get; set; }
        public List<BandBase> Bands { get; } = new List<BandBase>();
    }

    public class Dictionary
    {
        internal readonly Dictionary<string, Data.DataSourceBase> Sources = new Dictionary<string, Data.DataSourceBase>();

        /// <summary>
        /// The enabled argument is ignored and each table is registered the same way; in FastReport
        /// it sets whether the registered data source is enabled.
        /// </summary>
        public void RegisterData(DataTable data, string name, bool enabled)
        {
            Sources[name] = new Data.DataSourceBase(name, data);
        }
    }
}

namespace FastReport.Data
{
    public class DataSourceBase
    {
        public string Alias { get; }
        public DataTable Table { get; }
        public DataSourceBase(string alias, DataTable table) { Alias = alias; Table = table; }
    }
}

namespace FastReport.Utils
{
    /// <summary>Report units are screen pixels at 96 dpi.</summary>
    public static class Units
    {
        public const float Millimeters = 3.78f;
        public const float Centimeters = 37.8f;
    }
}

namespace FastReport.Format
{
    public abstract class FormatBase
    {
        public abstract string FormatValue(object value);
    }

    /// <summary>A number with DecimalDigits decimals and grouped thousands; without UseLocale the
    /// separators are "." and ",", whatever the machine's culture.</summary>
    public class NumberFormat : FormatBase
    {
        public int DecimalDigits { get; set; } = 2;
        /// <summary>
        /// With UseLocale off, this stub always uses invariant separators, while FastReport takes
        /// them from the format's DecimalSeparator and GroupSeparator properties, which this stub
        /// does not have.
        /// </summary>
        public bool UseLocale { get; set; } = true;

        public override string FormatValue(object value)
        {
            if (value == null || value is System.DBNull) return "";
            var culture = UseLocale ? System.Globalization.CultureInfo.CurrentCulture : System.Globalization.CultureInfo.InvariantCulture;
            return System.Convert.ToDecimal(value).ToString("N" + DecimalDigits, culture);
        }
    }
}
