/*
 * Builds FastReport documents in code and opens them for preview: a list report from any DataTable
 * and a column list, and a purchase or sales bill read from View_ProcessDetail. Both paths follow
 * the same steps. They register the table under the DS alias and build one A4 page with title,
 * page header, data and page footer bands. They then lay header and data cells left to right,
 * shrinking widths to fit the printable width, and show the report. AddText places every fixed
 * label, and any exception is caught and passed to cs_accessories.ShowError instead of reaching
 * the caller. RenameColumns is a separate helper that copies a table under new column names.
 */
using System;
using System.Data;
using System.Drawing;
using FastReport;
using FastReport.Utils;
namespace PelmeLio.Core
{
    public static class ReportHelper
    {
        /// <summary>
        /// Alias the table is registered under. The data band lookup and every [DS.Field] cell
        /// expression use this same text, so changing it here changes all of them together.
        /// </summary>
        private const string DS = "DS";

        /// <summary>
        /// Builds a new table whose i-th column is named newNames[i] and keeps the type and values
        /// of source column originalNames[i]. newNames sets the column count, so originalNames
        /// needs at least as many entries. A name missing from source makes the column lookup
        /// return null, and the DataType read then throws. Rows are copied into fresh DataRows, so
        /// the result is detached from source. An empty source gives a table with the columns and
        /// no rows.
        /// </summary>
        public static DataTable RenameColumns(DataTable source, string[] originalNames, string[] newNames)
        {
            var dt = new DataTable();
            for (int i = 0; i < newNames.Length; i++)
            {
                dt.Columns.Add(newNames[i], source.Columns[originalNames[i]].DataType);
            }
            foreach (DataRow row in source.Rows)
            {
                var nr = dt.NewRow();
                for (int i = 0; i < newNames.Length; i++)
                {
                    nr[newNames[i]] = row[originalNames[i]];
                }
                dt.Rows.Add(nr);
            }
            return dt;
        }

        /// <summary>
        /// Builds and previews a one-table list. cols decides which fields of dt appear, in which
        /// order, with which header text, nominal width and cell alignment, while dt is registered
        /// whole under DS. Failures are reported through cs_accessories.ShowError and nothing is
        /// rethrown.
        /// </summary>
        public static void ShowListReport(string title, DataTable dt, ColumnDef[] cols, bool landscape = false)
        {
            try
            {
                var report = new FastReport.Report();
                // [TotalPages] is known only after a first pass over the whole report.
                report.DoublePass = true;
                report.Dictionary.RegisterData(dt, DS, true);

                var page = new ReportPage();
                report.Pages.Add(page);
                page.CreateUniqueName();
                page.Landscape = landscape;
                page.LeftMargin = page.RightMargin = 15;
                page.TopMargin  = page.BottomMargin = 15;
                // Printable width: A4 is 210 mm wide in portrait or 297 mm in landscape, less the
                // two 15 mm side margins. That gives 180 mm or 267 mm, converted to report units.
                float pw = (landscape ? 297f - 30f : 210f - 30f) * Units.Millimeters;

                // Report Title
                var titleBand = new ReportTitleBand();
                titleBand.CreateUniqueName();
                titleBand.Height = Units.Centimeters * 2.4f;
                page.ReportTitle = titleBand;

                AddText(titleBand, Program.Company_Name,
                    0, 0, pw, Units.Centimeters * 0.9f,
                    new Font("Tahoma", 14, FontStyle.Bold), HorzAlign.Center);
                AddText(titleBand, title,
                    0, Units.Centimeters * 1.0f, pw, Units.Centimeters * 0.8f,
                    new Font("Tahoma", 12, FontStyle.Bold), HorzAlign.Center);
                // The row count is read from dt when the report is built, so it is the number of
                // rows passed in.
                AddText(titleBand,
                    string.Format("วันที่พิมพ์ : {0:dd/MM/yyyy HH:mm น.}   จำนวน {1} รายการ", DateTime.Now, dt.Rows.Count),
                    0, Units.Centimeters * 1.9f, pw, Units.Centimeters * 0.4f,
                    new Font("Tahoma", 8), HorzAlign.Right);

                // Page Header (Column Headers)
                var pageHeader = new PageHeaderBand();
                pageHeader.CreateUniqueName();
                pageHeader.Height = Units.Centimeters * 0.75f;
                page.PageHeader = pageHeader;

                // Data Band
                var dataBand = new DataBand();
                dataBand.CreateUniqueName();
                // Binding the band to the registered source makes it repeat once per row of dt.
                dataBand.DataSource = report.GetDataSource(DS);
                dataBand.Height = Units.Centimeters * 0.65f;
                page.Bands.Add(dataBand);

                // Page Footer
                var pageFooter = new PageFooterBand();
                pageFooter.CreateUniqueName();
                pageFooter.Height = Units.Centimeters * 0.5f;
                page.PageFooter = pageFooter;
                // [Page] and [TotalPages] are FastReport system variables filled in at render
                // time; the page footer is the only band whose fixed text is read as expressions.
                AddText(pageFooter, "หน้า [Page] / [TotalPages]",
                    0, 0, pw, Units.Centimeters * 0.5f,
                    new Font("Tahoma", 8), HorzAlign.Right);

                float totalCmW = 0f;
                foreach (var col in cols) totalCmW += col.WidthCm;
                // Columns shrink in proportion only when their total is wider than the page, and
                // they are never stretched. Example: portrait gives 180 mm, so columns totalling
                // 20 cm (200 mm) get a factor of 0.9 and a 5 cm column is drawn at 4.5 cm. Columns
                // totalling 15 cm keep factor 1.
                float scaleFactor = (totalCmW * Units.Centimeters) > pw
                    ? pw / (totalCmW * Units.Centimeters) : 1f;

                float xHeader = 0;
                foreach (var col in cols)
                {
                    // xHeader is the running left edge shared by the header cell and the data
                    // cell, so each header sits exactly above its column.
                    float w = col.WidthCm * Units.Centimeters * scaleFactor;
                    // Header text
                    var txtH = new TextObject();
                    pageHeader.Objects.Add(txtH);
                    txtH.CreateUniqueName();
                    txtH.Text = col.Header;
                    txtH.Left = xHeader; txtH.Top = 0;
                    txtH.Width = w; txtH.Height = Units.Centimeters * 0.75f;
                    txtH.Font = new Font("Tahoma", 9, FontStyle.Bold);
                    txtH.HorzAlign = HorzAlign.Center;
                    txtH.VertAlign = VertAlign.Center;
                    txtH.Fill = new SolidFill(Color.FromArgb(68, 114, 196));
                    txtH.TextFill = new SolidFill(Color.White);
                    txtH.Border.Lines = BorderLines.All;
                    txtH.Border.Color = Color.FromArgb(40, 80, 160);

                    // Data cell
                    var txtD = new TextObject();
                    dataBand.Objects.Add(txtD);
                    txtD.CreateUniqueName();
                    // Bracket expression resolved per row against the DS source; col.Field must
                    // match a column name of dt exactly.
                    txtD.Text = "[DS." + col.Field + "]";
                    txtD.Left = xHeader; txtD.Top = 0;
                    txtD.Width = w; txtD.Height = Units.Centimeters * 0.65f;
                    txtD.Font = new Font("Tahoma", 9);
                    // Only data cells use the column's alignment; headers are always centred.
                    txtD.HorzAlign = col.Align;
                    txtD.VertAlign = VertAlign.Center;
                    // Data cells have no top border, so each row shares the line drawn by the row
                    // above it.
                    txtD.Border.Lines = BorderLines.Left | BorderLines.Right | BorderLines.Bottom;
                    txtD.Border.Color = Color.LightGray;

                    xHeader += w;
                }

                // Opens the preview; the false argument is the modal flag.
                report.Show(false);
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, "ReportHelper : ShowListReport");
            }
        }

        /// <summary>
        /// Adds one fixed text object to a band at the given position and size in report units,
        /// vertically centred. fillColor defaults to default(Color), which equals Color.Empty, so
        /// no background is set unless a colour is passed; none of the calls here pass one. The
        /// text is shown as it is, brackets included, except in the page footer, where [Page] and
        /// [TotalPages] are filled in.
        /// </summary>
        private static void AddText(BandBase band, string text,
            float left, float top, float width, float height,
            Font font, HorzAlign horzAlign, Color fillColor = default)
        {
            var txt = new TextObject();
            band.Objects.Add(txt);
            txt.CreateUniqueName();
            txt.Text = text;
            txt.AllowExpressions = band is PageFooterBand;
            txt.Left = left; txt.Top = top;
            txt.Width = width; txt.Height = height;
            txt.Font = font;
            txt.HorzAlign = horzAlign;
            txt.VertAlign = VertAlign.Center;
            if (fillColor != Color.Empty)
                txt.Fill = new SolidFill(fillColor);
        }

        /// <summary>
        /// Loads one bill by number and previews it as a purchase or sales document, with a detail
        /// table and weight and amount totals. Both queries run on a single db_local opened from
        /// sConstr and closed before the report is built.
        /// </summary>
        public static void PrintBill(string billNo, string sConstr)
        {
            try
            {
                DataTable dtHeader = null;
                DataTable dtDetail = null;

                using (var local = new db_local(sConstr))
                {
                    // Header fields come from the first row of the same view as the details, so a
                    // bill with no rows in the view yields no header and stops below.
                    dtHeader = local.GetDataTable(
                        @"SELECT TOP 1 Bill_No, WType, Date_start, time_start,
                          Customer_ID, Customer_Name, Member_Type, main_desc, user_save, isFinish
                          FROM View_ProcessDetail WHERE Bill_No=@BillNo",
                        new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>
                        { new System.Data.SqlClient.SqlParameter("@BillNo", SqlDbType.VarChar) { Value = billNo } });

                    // Only detail rows with Detail_isDel=0 are listed, in Seq_ID order, and these
                    // same rows feed the totals.
                    dtDetail = local.GetDataTable(
                        @"SELECT Seq_ID, Pro_ID, Pro_Name, Qty,
                          Weight_gross, Weight_tare, Weight_Net, Unit_Name,
                          Price, Amount
                          FROM View_ProcessDetail
                          WHERE Bill_No=@BillNo AND Detail_isDel=0
                          ORDER BY Seq_ID",
                        new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>
                        { new System.Data.SqlClient.SqlParameter("@BillNo", SqlDbType.VarChar) { Value = billNo } });
                }

                // When the bill is not found, a message is shown and no report is built.
                if (dtHeader == null || dtHeader.Rows.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show(
                        "ไม่พบข้อมูลบิล " + billNo, "แจ้งเตือน");
                    return;
                }

                var hrow = dtHeader.Rows[0];
                string wType      = hrow["WType"].ToString();
                // Only the exact value BUY picks the purchase title and the blue header fill; any
                // other WType picks the sales title and the green fill.
                string wTypeName  = wType == "BUY" ? "ใบรับซื้อ" : "ใบขาย";
                string custName   = hrow["Customer_Name"].ToString();
                string memberType = hrow["Member_Type"].ToString();
                // A null Date_start makes Convert.ToDateTime throw. Control then lands in the
                // catch, which shows an error instead of the bill.
                string dateStr    = Convert.ToDateTime(hrow["Date_start"]).ToString("dd/MM/yyyy");
                string timeStr    = hrow["time_start"].ToString();
                string userSave   = hrow["user_save"].ToString();
                string mainDesc   = hrow["main_desc"].ToString();

                decimal totalWeight = 0, totalAmount = 0;
                // Null weights or amounts count as zero. Example: net weights of 10.5, null and
                // 4.25 give a total of 14.75.
                foreach (DataRow dr in dtDetail.Rows)
                {
                    totalWeight += dr["Weight_Net"] == DBNull.Value ? 0 : Convert.ToDecimal(dr["Weight_Net"]);
                    totalAmount += dr["Amount"]     == DBNull.Value ? 0 : Convert.ToDecimal(dr["Amount"]);
                }

                var report = new FastReport.Report();
                report.DoublePass = true;
                report.Dictionary.RegisterData(dtDetail, DS, true);

                var page = new ReportPage();
                report.Pages.Add(page);
                page.CreateUniqueName();
                page.Landscape = false;
                page.LeftMargin = page.RightMargin = 15;
                page.TopMargin  = page.BottomMargin = 15;
                float pw = (210f - 30f) * Units.Millimeters;

                var titleBand = new ReportTitleBand();
                titleBand.CreateUniqueName();
                titleBand.Height = Units.Centimeters * 4.5f;
                page.ReportTitle = titleBand;

                AddText(titleBand, Program.Company_Name,
                    0, 0, pw, Units.Centimeters * 0.9f,
                    new Font("Tahoma", 14, FontStyle.Bold), HorzAlign.Center);
                AddText(titleBand, wTypeName,
                    0, Units.Centimeters * 1.0f, pw, Units.Centimeters * 0.8f,
                    new Font("Tahoma", 12, FontStyle.Bold), HorzAlign.Center);

                float rowH = Units.Centimeters * 0.55f;
                // Header info is laid out in two halves: left-aligned text on the left half and
                // right-aligned text on the right half, in three rows 0.6 cm apart starting at 2.1
                // cm.
                float halfW = pw / 2f;

                AddText(titleBand, "เลขบิล : " + billNo,
                    0, Units.Centimeters * 2.1f, halfW, rowH, new Font("Tahoma", 9), HorzAlign.Left);
                AddText(titleBand, "วันที่ : " + dateStr + "  " + timeStr,
                    halfW, Units.Centimeters * 2.1f, halfW, rowH, new Font("Tahoma", 9), HorzAlign.Right);
                AddText(titleBand, "ลูกค้า : " + custName,
                    0, Units.Centimeters * 2.7f, halfW, rowH, new Font("Tahoma", 9), HorzAlign.Left);
                AddText(titleBand, "ประเภท : " + memberType,
                    halfW, Units.Centimeters * 2.7f, halfW, rowH, new Font("Tahoma", 9), HorzAlign.Right);
                AddText(titleBand, "หมายเหตุ : " + mainDesc,
                    0, Units.Centimeters * 3.3f, halfW, rowH, new Font("Tahoma", 9), HorzAlign.Left);
                AddText(titleBand, "ผู้บันทึก : " + userSave,
                    halfW, Units.Centimeters * 3.3f, halfW, rowH, new Font("Tahoma", 9), HorzAlign.Right);

                var pageHeader = new PageHeaderBand();
                pageHeader.CreateUniqueName();
                pageHeader.Height = Units.Centimeters * 0.7f;
                page.PageHeader = pageHeader;

                var cols = new[] {
                    new { Header="ลำดับ",         Field="Seq_ID",     Wcm=1.2f, Align=HorzAlign.Center },
                    new { Header="สินค้า",         Field="Pro_Name",   Wcm=5.5f, Align=HorzAlign.Left   },
                    new { Header="จำนวน",         Field="Qty",        Wcm=1.8f, Align=HorzAlign.Right  },
                    new { Header="น้ำหนัก(กก.)", Field="Weight_Net", Wcm=2.5f, Align=HorzAlign.Right  },
                    new { Header="ราคา/กก.",      Field="Price",      Wcm=2.2f, Align=HorzAlign.Right  },
                    new { Header="ยอดเงิน",        Field="Amount",     Wcm=2.8f, Align=HorzAlign.Right  },
                };
                // The six widths add up to 16 cm (160 mm), which is under the 180 mm portrait
                // width. The factor therefore stays 1 unless the widths here are raised past 18 cm
                // in total.
                float totalCmW = 0f;
                foreach (var c in cols) totalCmW += c.Wcm;
                float scaleFactor = (totalCmW * Units.Centimeters) > pw
                    ? pw / (totalCmW * Units.Centimeters) : 1f;

                var dataBand = new DataBand();
                dataBand.CreateUniqueName();
                dataBand.DataSource = report.GetDataSource(DS);
                dataBand.Height = Units.Centimeters * 0.6f;
                page.Bands.Add(dataBand);

                var summaryBand = new ReportSummaryBand();
                summaryBand.CreateUniqueName();
                summaryBand.Height = Units.Centimeters * 2.0f;
                page.ReportSummary = summaryBand;

                var pageFooter = new PageFooterBand();
                pageFooter.CreateUniqueName();
                pageFooter.Height = Units.Centimeters * 0.5f;
                page.PageFooter = pageFooter;
                AddText(pageFooter, "หน้า [Page] / [TotalPages]",
                    0, 0, pw, Units.Centimeters * 0.5f, new Font("Tahoma", 8), HorzAlign.Right);

                // Columns
                float xH = 0;
                float weightX = 0, weightW = 0, amtX = 0, amtW = 0;
                foreach (var col in cols)
                {
                    float w = col.Wcm * Units.Centimeters * scaleFactor;
                    // Records where the weight and amount columns land so the summary totals can
                    // be placed under them. At factor 1, weight starts at 1.2+5.5+1.8 = 8.5 cm and
                    // is 2.5 cm wide, and amount starts at 8.5+2.5+2.2 = 13.2 cm and is 2.8 cm
                    // wide. Renaming either Field leaves both values at zero.
                    if (col.Field == "Weight_Net") { weightX = xH; weightW = w; }
                    if (col.Field == "Amount")     { amtX    = xH; amtW    = w; }

                    var txtH = new TextObject();
                    pageHeader.Objects.Add(txtH);
                    txtH.CreateUniqueName();
                    txtH.Text = col.Header;
                    txtH.Left = xH; txtH.Top = 0;
                    txtH.Width = w; txtH.Height = Units.Centimeters * 0.7f;
                    txtH.Font = new Font("Tahoma", 9, FontStyle.Bold);
                    txtH.HorzAlign = HorzAlign.Center;
                    txtH.VertAlign = VertAlign.Center;
                    txtH.Fill = new SolidFill(wType == "BUY"
                        ? Color.FromArgb(68, 114, 196) : Color.FromArgb(70, 140, 70));
                    txtH.TextFill = new SolidFill(Color.White);
                    txtH.Border.Lines = BorderLines.All;
                    txtH.Border.Color = Color.FromArgb(40, 80, 130);

                    var txtD = new TextObject();
                    dataBand.Objects.Add(txtD);
                    txtD.CreateUniqueName();
                    txtD.Text = "[DS." + col.Field + "]";
                    txtD.Left = xH; txtD.Top = 0;
                    txtD.Width = w; txtD.Height = Units.Centimeters * 0.6f;
                    txtD.Font = new Font("Tahoma", 9);
                    txtD.HorzAlign = col.Align;
                    txtD.VertAlign = VertAlign.Center;
                    txtD.Border.Lines = BorderLines.Left | BorderLines.Right | BorderLines.Bottom;
                    txtD.Border.Color = Color.LightGray;
                    // Weight, price and amount get two decimals and Qty gets none. With UseLocale
                    // off, the format's own settings apply instead of the system culture.
                    if (col.Field == "Weight_Net" || col.Field == "Price" || col.Field == "Amount")
                        txtD.Format = new FastReport.Format.NumberFormat { DecimalDigits = 2, UseLocale = false };
                    else if (col.Field == "Qty")
                        txtD.Format = new FastReport.Format.NumberFormat { DecimalDigits = 0, UseLocale = false };

                    xH += w;
                }

                float xS      = 0, yS = Units.Centimeters * 0.35f;
                float totalW  = xH; // xH หลัง loop = ความกว้างรวม table
                
                // Rule drawn across the full table width (16 cm at factor 1) at the top of the
                // summary band; a height of 0 keeps it horizontal.
                var lineObj = new LineObject();
                summaryBand.Objects.Add(lineObj);
                lineObj.CreateUniqueName();
                lineObj.Left = xS; lineObj.Top = 0f; lineObj.Width = totalW; lineObj.Height = 0f;
                // The label spans from the left edge to the start of the weight column and is
                // right-aligned, so it ends next to the weight total. The price column under the
                // totals stays blank.
                AddText(summaryBand, "รวมทั้งหมด",
                    xS, yS, weightX, Units.Centimeters * 0.75f,
                    new Font("Tahoma", 10, FontStyle.Bold), HorzAlign.Right);
                // Totals use the current culture's N2 format, unlike the detail cells, which
                // ignore locale.
                AddText(summaryBand, totalWeight.ToString("N2") + " กก.",
                    weightX, yS, weightW, Units.Centimeters * 0.75f,
                    new Font("Tahoma", 10, FontStyle.Bold), HorzAlign.Right);
                AddText(summaryBand, totalAmount.ToString("N2") + " บาท",
                    amtX, yS, amtW, Units.Centimeters * 0.75f,
                    new Font("Tahoma", 10, FontStyle.Bold), HorzAlign.Right);

                // Two signature lines share the row at 1.3 cm, each centred in half of the
                // printable width.
                AddText(summaryBand, "ลายเซ็นผู้รับ ..................................",
                    0, Units.Centimeters * 1.3f, pw / 2f, Units.Centimeters * 0.55f, new Font("Tahoma", 9), HorzAlign.Center);
                AddText(summaryBand, "ลายเซ็นผู้จ่าย ..................................",
                    pw / 2f, Units.Centimeters * 1.3f, pw / 2f, Units.Centimeters * 0.55f, new Font("Tahoma", 9), HorzAlign.Center);

                report.Show(false);
            }
            catch (Exception ex)
            {
                cs_accessories.ShowError(ex.Message, "ReportHelper : PrintBill");
            }
        }

        /// <summary>
        /// Describes one column for ShowListReport: the source field, header text, nominal width in
        /// centimetres before it is fitted to the page, and data alignment, which is left by
        /// default.
        /// </summary>
        public class ColumnDef
        {
            public string Field    { get; set; }
            public string Header   { get; set; }
            public float  WidthCm  { get; set; }
            public HorzAlign Align { get; set; }
            public ColumnDef(string field, string header, float widthCm, HorzAlign align = HorzAlign.Left)
            { Field = field; Header = header; WidthCm = widthCm; Align = align; }
        }
    }
}
