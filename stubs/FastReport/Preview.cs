/*
 * Stand-in for the FastReport preview window: draws each prepared page on a white sheet, one
 * under the other, in a scrolling window.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Preview
{
    public class PreviewForm : Form
    {
        public Report Report { get; }

        public PreviewForm(Report report)
        {
            Report = report;
            Text = "Preview - " + report.PreparedPages.Count + " page(s)";
            ClientSize = new Size(900, 700);
            StartPosition = FormStartPosition.CenterScreen;
            // Only the pages are shown here, at one fixed scale; FastReport's own preview also has
            // a toolbar for printing, exporting and zooming.
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, BackColor = Color.Gray };
            foreach (PreparedPage page in report.PreparedPages)
                panel.Controls.Add(new PictureBox { Image = Draw(page), SizeMode = PictureBoxSizeMode.AutoSize, Margin = new Padding(10) });
            Controls.Add(panel);
        }

        private static Bitmap Draw(PreparedPage page)
        {
            var bmp = new Bitmap((int)page.Size.Width, (int)page.Size.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                foreach (PreparedObject obj in page.Objects)
                {
                    RectangleF r = obj.Bounds;
                    if (obj.Source is LineObject)
                    {
                        g.DrawLine(Pens.Black, r.Left, r.Top, r.Right, r.Bottom);
                        continue;
                    }
                    if (obj.Source.Fill is SolidFill fill)
                        using (var brush = new SolidBrush(fill.Color)) g.FillRectangle(brush, r);
                    DrawBorder(g, obj.Source.Border, r);
                    var text = obj.Source as TextObject;
                    if (text == null) continue;
                    var format = new StringFormat
                    {
                        Alignment = (StringAlignment)(int)text.HorzAlign,
                        LineAlignment = (StringAlignment)(int)text.VertAlign
                    };
                    Color color = (text.TextFill as SolidFill)?.Color ?? Color.Black;
                    using (var brush = new SolidBrush(color))
                        g.DrawString(obj.Text, text.Font, brush, r, format);
                }
            }
            return bmp;
        }

        private static void DrawBorder(Graphics g, Border border, RectangleF r)
        {
            using (var pen = new Pen(border.Color))
            {
                if ((border.Lines & BorderLines.Left) != 0) g.DrawLine(pen, r.Left, r.Top, r.Left, r.Bottom);
                if ((border.Lines & BorderLines.Right) != 0) g.DrawLine(pen, r.Right, r.Top, r.Right, r.Bottom);
                if ((border.Lines & BorderLines.Top) != 0) g.DrawLine(pen, r.Left, r.Top, r.Right, r.Top);
                if ((border.Lines & BorderLines.Bottom) != 0) g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Bottom);
            }
        }
    }
}
