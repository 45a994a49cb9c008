// Stand-in for Stimulsoft Reports (Stimulsoft.Report): a report is its pages, its dictionary (databases and data
// sources) and its variables. Render fills the SQL data sources from their databases; Show lists the data in a
// window, Print prints it as text lines and ExportDocument writes it to a file (PDF with plain text, or text).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report
{
    public enum StiExportFormat
    {
        Pdf,
        Text,
        Csv
    }

    public class StiPage
    {
        public StiPage(string name) { Name = name; }
        public string Name { get; set; }
    }

    public class StiPrinterSettings
    {
        public DialogResult PrintDialogResult { get; set; } = DialogResult.None;
    }

    public class StiReport
    {
        private readonly Dictionary<string, object> _variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public string ReportName { get; set; } = "";
        public StiDictionary Dictionary { get; } = new StiDictionary();
        public StiDataSourcesCollection DataSources { get { return Dictionary.DataSources; } }
        public List<StiPage> Pages { get; } = new List<StiPage>();
        public StiPrinterSettings PrinterSettings { get; } = new StiPrinterSettings();
        public bool IsRendered { get; private set; }

        /// <summary>Report variable (parameter) by name; its value replaces {name} in the SQL commands.</summary>
        public object this[string name]
        {
            get { object v; return _variables.TryGetValue(name, out v) ? v : null; }
            set { _variables[name] = value; IsRendered = false; }
        }

        /// <summary>
        /// A compiled report is an assembly holding a class derived from StiReport: that class is created.
        /// </summary>
        public static StiReport GetReportFromAssembly(string fileName)
        {
            Assembly asm = Assembly.LoadFrom(fileName);
            Type type = asm.GetTypes().FirstOrDefault(t => typeof(StiReport).IsAssignableFrom(t) && !t.IsAbstract);
            if (type == null)
                throw new InvalidOperationException("No report in " + fileName);
            StiReport report = (StiReport)Activator.CreateInstance(type);
            if (string.IsNullOrEmpty(report.ReportName))
                report.ReportName = Path.GetFileNameWithoutExtension(fileName);
            return report;
        }

        /// <summary>
        /// Reads a report template (.mrt, XML): its pages, databases (Name, ConnectionString) and SQL data
        /// sources (Name, NameInSource, SqlCommand, CommandTimeout), each told by its type attribute.
        /// </summary>
        public void Load(string fileName)
        {
            XDocument doc = XDocument.Load(fileName);
            ReportName = Path.GetFileNameWithoutExtension(fileName);
            foreach (XElement e in doc.Descendants())
            {
                string type = (string)e.Attribute("type") ?? "";
                string name = Child(e, "Name") ?? Child(e, "Alias") ?? e.Name.LocalName;
                if (type.EndsWith("Database"))
                {
                    string conn = Child(e, "ConnectionString") ?? "";
                    if (type.Contains("Firebird"))
                        Dictionary.Databases.Add(new StiFirebirdDatabase(name, conn));
                    else if (type.Contains("OleDb"))
                        Dictionary.Databases.Add(new StiOleDbDatabase(name, conn));
                    else
                        Dictionary.Databases.Add(new StiSqlDatabase(name, conn));
                }
                else if (type.EndsWith("Source"))
                {
                    StiSqlSource source = new StiSqlSource(Child(e, "NameInSource") ?? "", name, Child(e, "SqlCommand") ?? "");
                    int timeout;
                    if (int.TryParse(Child(e, "CommandTimeout"), out timeout))
                        source.CommandTimeout = timeout;
                    Dictionary.DataSources.Add(source);
                }
                else if (type.EndsWith("StiPage"))
                {
                    Pages.Add(new StiPage(name));
                }
            }
        }

        private static string Child(XElement e, string name)
        {
            XElement c = e.Element(name);
            return c == null ? null : c.Value;
        }

        /// <summary>
        /// Fills every SQL data source that has no data yet (or connects on start) from its database.
        /// </summary>
        public void Render()
        {
            foreach (StiDataSource source in DataSources)
            {
                StiSqlSource sql = source as StiSqlSource;
                if (sql == null || string.IsNullOrEmpty(sql.SqlCommand) || (source.DataTable != null && !source.ConnectOnStart))
                    continue;
                int index = Dictionary.Databases.IndexOf(sql.NameInSource);
                if (index < 0 && Dictionary.Databases.Count > 0)
                    index = 0;
                if (index < 0)
                    throw new InvalidOperationException("No database for data source " + sql.Name);
                using (DbConnection conn = Dictionary.Databases[index].CreateConnection())
                {
                    conn.Open();
                    using (DbCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = ReplaceVariables(sql.SqlCommand);
                        cmd.CommandTimeout = sql.CommandTimeout;
                        DataTable table = new DataTable(sql.Name);
                        using (DbDataReader reader = cmd.ExecuteReader())
                            table.Load(reader);
                        source.DataTable = table;
                    }
                }
            }
            IsRendered = true;
        }

        private string ReplaceVariables(string text)
        {
            foreach (KeyValuePair<string, object> v in _variables)
            {
                string value = v.Value is DateTime ? ((DateTime)v.Value).ToString("yyyy-MM-dd HH:mm:ss")
                    : Convert.ToString(v.Value, CultureInfo.InvariantCulture);
                text = text.Replace("{" + v.Key + "}", value);
            }
            return text;
        }

        /// <summary>The report as text lines: one block per data source, a header line and one line per row.</summary>
        public List<string> GetLines(string separator)
        {
            List<string> lines = new List<string>();
            lines.Add(ReportName);
            foreach (StiDataSource source in DataSources)
            {
                if (source.DataTable == null)
                    continue;
                lines.Add("");
                lines.Add(source.Name);
                lines.Add(string.Join(separator, source.DataTable.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
                foreach (DataRow row in source.DataTable.Rows)
                    lines.Add(string.Join(separator, row.ItemArray.Select(o => Convert.ToString(o, CultureInfo.CurrentCulture))));
            }
            return lines;
        }

        /// <summary>Shows the report's data in a window, one tab per data source; modal when dialogWindow.</summary>
        public void Show(bool dialogWindow)
        {
            if (!IsRendered)
                Render();
            Form form = new Form();
            form.Text = ReportName;
            form.Size = new Size(800, 600);
            TabControl tabs = new TabControl();
            tabs.Dock = DockStyle.Fill;
            foreach (StiDataSource source in DataSources)
            {
                TabPage page = new TabPage(source.Name);
                DataGridView grid = new DataGridView();
                grid.Dock = DockStyle.Fill;
                grid.ReadOnly = true;
                grid.AllowUserToAddRows = false;
                grid.DataSource = source.DataTable;
                page.Controls.Add(grid);
                tabs.TabPages.Add(page);
            }
            form.Controls.Add(tabs);
            if (dialogWindow)
            {
                form.ShowDialog();
                form.Dispose();
            }
            else
                form.Show();
        }

        public void Show()
        {
            Show(false);
        }

        /// <summary>Prints the report's lines; with showPrintDialog the print dialog asks first.</summary>
        public void Print(bool showPrintDialog)
        {
            Print(showPrintDialog, new PrinterSettings());
        }

        public void Print(bool showPrintDialog, PrinterSettings printerSettings)
        {
            if (!IsRendered)
                Render();
            using (PrintDocument document = new PrintDocument())
            {
                document.PrinterSettings = printerSettings;
                document.DocumentName = ReportName;
                if (showPrintDialog)
                {
                    using (PrintDialog dialog = new PrintDialog())
                    {
                        dialog.Document = document;
                        PrinterSettings.PrintDialogResult = dialog.ShowDialog();
                    }
                    if (PrinterSettings.PrintDialogResult != DialogResult.OK)
                        return;
                }
                List<string> lines = GetLines("  ");
                int next = 0;
                document.PrintPage += (s, e) =>
                {
                    using (Font font = new Font(FontFamily.GenericMonospace, 8))
                    {
                        float y = e.MarginBounds.Top;
                        while (next < lines.Count && y + font.Height <= e.MarginBounds.Bottom)
                        {
                            e.Graphics.DrawString(lines[next++], font, Brushes.Black, e.MarginBounds.Left, y);
                            y += font.Height;
                        }
                    }
                    e.HasMorePages = next < lines.Count;
                };
                document.Print();
                PrinterSettings.PrintDialogResult = DialogResult.OK;
            }
        }

        /// <summary>Writes the report to fileName: PDF (plain text pages) or text/CSV.</summary>
        public void ExportDocument(StiExportFormat format, string fileName)
        {
            if (!IsRendered)
                Render();
            if (format == StiExportFormat.Pdf)
                PdfText.Write(fileName, GetLines("  "));
            else
                File.WriteAllLines(fileName, GetLines(format == StiExportFormat.Csv ? ";" : "\t"), Encoding.UTF8);
        }
    }

    /// <summary>Smallest PDF writer for text lines in Courier, 60 lines a page.</summary>
    internal static class PdfText
    {
        public static void Write(string fileName, List<string> lines)
        {
            const int perPage = 60;
            List<List<string>> pages = new List<List<string>>();
            for (int i = 0; i < Math.Max(lines.Count, 1); i += perPage)
                pages.Add(lines.Skip(i).Take(perPage).ToList());

            List<string> objects = new List<string>();
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            string kids = string.Join(" ", Enumerable.Range(0, pages.Count).Select(i => (4 + i * 2) + " 0 R"));
            objects.Add("<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Count + " >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Courier /Encoding /WinAnsiEncoding >>");
            foreach (List<string> page in pages)
            {
                StringBuilder content = new StringBuilder("BT /F1 9 Tf 11 TL 40 800 Td\n");
                foreach (string line in page)
                    content.Append("(").Append(Escape(line)).Append(") '\n");
                content.Append("ET");
                int contentObj = objects.Count + 2;
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + contentObj + " 0 R >>");
                objects.Add("<< /Length " + Latin1.GetByteCount(content.ToString()) + " >>\nstream\n" + content + "\nendstream");
            }

            using (MemoryStream ms = new MemoryStream())
            {
                List<long> offsets = new List<long>();
                WriteText(ms, "%PDF-1.4\n");
                for (int i = 0; i < objects.Count; i++)
                {
                    offsets.Add(ms.Position);
                    WriteText(ms, (i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
                }
                long xref = ms.Position;
                StringBuilder sb = new StringBuilder("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
                foreach (long o in offsets)
                    sb.Append(o.ToString("0000000000")).Append(" 00000 n \n");
                sb.Append("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
                WriteText(ms, sb.ToString());
                File.WriteAllBytes(fileName, ms.ToArray());
            }
        }

        private static readonly Encoding Latin1 = Encoding.GetEncoding(1252);

        private static void WriteText(Stream s, string text)
        {
            byte[] b = Latin1.GetBytes(text);
            s.Write(b, 0, b.Length);
        }

        private static string Escape(string s)
        {
            return (s ?? "").Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
        }
    }
}
