// Stand-in for the Crystal Reports engine (CrystalDecisions.CrystalReports.Engine), a plain
// renderer with only the types and members that WELTERENCrystalReport calls.
//
// A report is a plain in-memory definition, read by Load from a small XML file and written by SaveAs.
// Its records are the rows that SetDataSource binds or, for a table that nothing was bound to, the
// rows that the table's location gives through System.Data.SqlClient (its server an ODBC DSN or a host): "Proc(name;1)" is a stored
// procedure called with the report's parameters, anything else is selected from. Records come from
// the first bound table, ordered by the groups and then the sorts; each shown section with objects
// prints one line per occurrence (report and page headers once, group headers and footers when the
// group's value changes, details per record, report and page footers once), objects left to right.
// Export writes those lines: CSV (each value quoted), tab-separated for the tab and both Excel
// formats, a minimal PDF of the text lines, the definition file itself for the report format, and
// fixed-width plain text for the text, Word and RTF formats, under the file name asked: a text
// rendering, not those formats. PrintToPrinter prints the text lines through System.Drawing.Printing.
//
// The definition file:
// <report subject="" comments="">
//   <table name="T" location="Proc(dbo.P_Name;1)" server="host,port" database="prism"
//          user="" password="" integratedSecurity="false">
//     <field name="Column" type="System.String"/>
//   </table>
//   <parameter name="@Id" default="1" linked="false"/>
//   <area name="ReportHeaderArea1">   the kind comes from the name: ReportHeader, PageHeader, Detail,
//                                     ReportFooter, PageFooter; a missing one is added, with one section
//     <section name="ReportHeaderSection1" width="11520" suppress="false">
//       <text name="ReportDesc" text="" left="0" top="0" width="1000" height="220"/>
//       <heading name="Heading1" text="Title" .../>   a field heading
//       <field name="Field1" source="{T.Column}" mask="0.00" currency="true" align="decimal" .../>
//     </section>
//   </area>
//   <group field="{T.Column}"> its header area, then its footer area </group>
//   <sort field="{T.Column}" descending="false"/>
//   <subreport> the same content as a report </subreport>
// </report>
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using CrystalDecisions.ReportAppServer.ClientDoc;
using CrystalDecisions.ReportAppServer.Controllers;
using CrystalDecisions.ReportAppServer.DataDefModel;
using CrystalDecisions.ReportAppServer.ReportDefModel;
using CrystalDecisions.Shared;
using Match = System.Text.RegularExpressions.Match;
using Regex = System.Text.RegularExpressions.Regex;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument : ISCDReportClientDocument
    {
        private static readonly Regex FieldForm = new Regex(@"^\{([^.}]*)\.([^}]*)\}$");
        private static readonly Regex SummaryForm = new Regex(@"^(\w+) \((\{[^}]*\})(, \{[^}]*\})?\)$");

        private bool _loaded;

        private struct Cell
        {
            public ISCRReportObject Obj;
            public string Text;
        }

        public ReportDocument()
        {
            Reset();
            ExportOptions = new ExportOptions();
            PrintOptions = new PrintOptions();
        }

        public Database Database { get; private set; }
        public DataDefinition DataDefinition { get; private set; }
        public ReportDefinition ReportDefinition { get; private set; }
        public List<ReportDocument> Subreports { get; private set; }
        public SummaryInfo SummaryInfo { get; private set; }
        public ExportOptions ExportOptions { get; private set; }
        public PrintOptions PrintOptions { get; private set; }
        /// <summary>
        /// The document is its own client document here, so DataDefController and
        /// ReportDefController act directly on it; in Crystal Reports this property returns a
        /// separate client document object.
        /// </summary>
        public ISCDReportClientDocument ReportClientDocument { get { return this; } }
        DataDefController ISCDReportClientDocument.DataDefController { get { return new DataDefController(this); } }
        ReportDefController ISCDReportClientDocument.ReportDefController { get { return new ReportDefController(this); } }

        public void Load(string filename)
        {
            // Reads an XML definition in this stub; Crystal Reports' Load opens a binary .rpt
            // file.
            Read(XDocument.Load(filename).Root);
        }

        public void SaveAs(string filename)
        {
            // Writes the XML definition in this stub, where Crystal Reports writes a binary .rpt
            // file.
            Write(new XElement("report")).Save(filename);
        }

        // Drops the bound records; the report must be loaded again before it is exported or printed.
        public void Close()
        {
            foreach (Table table in Database.Tables)
                table.Data = null;
            _loaded = false;
        }

        // A DataSet's tables bind to the report's tables of the same name, else in order; a DataTable binds to the first.
        public void SetDataSource(object dataSource)
        {
            var set = dataSource as DataSet;
            List<DataTable> tables = set != null ? set.Tables.Cast<DataTable>().ToList() : new List<DataTable> { (DataTable)dataSource };
            for (int i = 0; i < tables.Count; i++)
            {
                Table table = Database.Tables.Find(t => t.Name == tables[i].TableName) ?? Database.Tables.ElementAtOrDefault(i);
                if (table == null)
                    Database.Tables.Add(table = new Table { Name = tables[i].TableName });
                table.Bind(tables[i]);
            }
        }

        public void SetParameterValue(string name, object value)
        {
            ParameterFieldDefinition field = DataDefinition.ParameterFields.Find(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
            if (field == null)
                throw new ArgumentException("Invalid parameter name: " + name);
            field.Set(value);
            Refetch();
        }

        public void SetParameterValue(int index, object value)
        {
            DataDefinition.ParameterFields[index].Set(value);
            Refetch();
        }

        // A new parameter value reads the tables from their locations again.
        private void Refetch()
        {
            foreach (Table table in Database.Tables.Where(t => t.Location != ""))
                table.Data = null;
        }

        public void Export(ExportOptions options)
        {
            // Only disk files work in this stub: ExportDestinationType is never read and other
            // destination options fail the cast, whereas Crystal Reports sends the export to
            // whatever destination that type names.
            string file = ((DiskFileDestinationOptions)options.ExportDestinationOptions).DiskFileName;
            switch (options.ExportFormatType)
            {
                case ExportFormatType.CrystalReport:
                    SaveAs(file);
                    break;
                case ExportFormatType.CharacterSeparatedValues:
                    File.WriteAllLines(file, Render().Select(l => string.Join(",", l.Select(c => "\"" + c.Text.Replace("\"", "\"\"") + "\""))));
                    break;
                case ExportFormatType.TabSeperatedText:
                case ExportFormatType.Excel:
                case ExportFormatType.ExcelRecord:
                    File.WriteAllLines(file, Render().Select(l => string.Join("\t", l.Select(c => c.Text))));
                    break;
                case ExportFormatType.PortableDocFormat:
                    File.WriteAllBytes(file, Pdf(TextLines()));
                    break;
                default:
                    File.WriteAllLines(file, TextLines());
                    break;
            }
        }

        // Prints every page; the callers ask for all of them (0, 0).
        public void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
        {
            // startPageN and endPageN are ignored here, so every page prints, and the page shows
            // plain monospaced text lines; Crystal Reports prints only the page range asked, with
            // 0 and 0 for all pages, and prints the report's layout.
            List<string> lines = TextLines();
            int next = 0;
            using (var doc = new PrintDocument())
            using (var font = new System.Drawing.Font(FontFamily.GenericMonospace, 9))
            {
                if (!string.IsNullOrEmpty(PrintOptions.PrinterName))
                    doc.PrinterSettings.PrinterName = PrintOptions.PrinterName;
                doc.PrinterSettings.Copies = (short)nCopies;
                doc.PrinterSettings.Collate = collated;
                if (PrintOptions.CustomPaperSource != null)
                    doc.DefaultPageSettings.PaperSource = PrintOptions.CustomPaperSource;
                doc.PrintPage += (s, e) =>
                {
                    for (float y = e.MarginBounds.Top; next < lines.Count && y + font.Height <= e.MarginBounds.Bottom; y += font.Height)
                        e.Graphics.DrawString(lines[next++], font, Brushes.Black, e.MarginBounds.Left, y);
                    e.HasMorePages = next < lines.Count;
                };
                doc.Print();
            }
        }

        // The lines as fixed-width text, a character for every 120 twips of an object's place and width.
        internal List<string> TextLines()
        {
            var text = new List<string>();
            foreach (List<Cell> line in Render())
            {
                var chars = new StringBuilder();
                foreach (Cell cell in line)
                    chars.Append(' ', Math.Max(0, cell.Obj.Left / 120 - chars.Length)).Append(Pad(cell));
                text.Add(chars.ToString().TrimEnd());
                if (line.Any(c => c.Obj is TextObject && ((TextObject)c.Obj).Border.BottomLineStyle == LineStyle.SingleLine))
                    text.Add(new string('-', text.Last().Length));
            }
            return text;
        }

        private static string Pad(Cell cell)
        {
            int width = Math.Max(2, cell.Obj.Width / 120);
            string text = cell.Text.Length < width ? cell.Text : cell.Text.Substring(0, width - 1);
            var field = cell.Obj as FieldObject;
            bool right = field != null && field.Format.HorizontalAlignment == CrAlignmentEnum.crAlignmentDecimal;
            return (right ? text.PadLeft(width - 1) : text.PadRight(width - 1)) + " ";
        }

        #region Records and rendering

        private List<List<Cell>> Render()
        {
            if (!_loaded)
                throw new InvalidOperationException("The report is not loaded.");
            Fetch();
            List<DataRow> rows = Records();
            List<Group> groups = DataDefinition.Groups;
            var lines = new List<List<Cell>>();
            foreach (Area area in ReportDefinition.Fixed.Where(a => a.Kind < AreaKind.Detail))
                Print(lines, area, rows.Take(1));
            var start = new int[groups.Count];
            for (int i = 0; i < rows.Count; i++)
            {
                for (int g = i == 0 ? 0 : Break(rows[i - 1], rows[i]); g < groups.Count; g++)
                {
                    start[g] = i;
                    Print(lines, groups[g].Header, rows.Skip(i).Take(1));
                }
                Print(lines, ReportDefinition.DetailArea, rows.Skip(i).Take(1));
                int last = i == rows.Count - 1 ? 0 : Break(rows[i], rows[i + 1]);
                for (int g = groups.Count - 1; g >= last; g--)
                    Print(lines, groups[g].Footer, rows.Skip(start[g]).Take(i - start[g] + 1));
            }
            foreach (Area area in ReportDefinition.Fixed.Where(a => a.Kind > AreaKind.Detail))
                Print(lines, area, rows);
            return lines;
        }

        // The first group level whose value differs between the two records; the group count when none does.
        private int Break(DataRow a, DataRow b)
        {
            int g = 0;
            while (g < DataDefinition.Groups.Count && Equals(Value(a, DataDefinition.Groups[g].ConditionField.FormulaForm),
                                                             Value(b, DataDefinition.Groups[g].ConditionField.FormulaForm)))
                g++;
            return g;
        }

        private void Print(List<List<Cell>> lines, Area area, IEnumerable<DataRow> records)
        {
            List<DataRow> rows = records.ToList();
            foreach (Section section in area.Sections.Where(s => !s.SectionFormat.EnableSuppress && s.ReportObjects.Count > 0))
                lines.Add(section.ReportObjects.OrderBy(o => o.Top).ThenBy(o => o.Left).Select(o => new Cell
                {
                    Obj = o,
                    Text = o is TextObject ? ((TextObject)o).Text ?? "" : Format((FieldObject)o, Evaluate(((FieldObject)o).DataSource, rows))
                }).ToList());
        }

        // A field's value in the first record, or a summary over all the records.
        private static object Evaluate(string source, List<DataRow> rows)
        {
            Match summary = SummaryForm.Match(source ?? "");
            if (!summary.Success)
                return rows.Count == 0 ? null : Value(rows[0], source);
            var op = (CrSummaryOperationEnum)Enum.Parse(typeof(CrSummaryOperationEnum), "crSummaryOperation" + summary.Groups[1].Value);
            List<object> values = rows.Select(r => Value(r, summary.Groups[2].Value)).Where(v => v != null && v != DBNull.Value).ToList();
            switch (op)
            {
                case CrSummaryOperationEnum.crSummaryOperationCount:
                    return values.Count;
                case CrSummaryOperationEnum.crSummaryOperationMaximum:
                    return values.Max();
                case CrSummaryOperationEnum.crSummaryOperationMinimum:
                    return values.Min();
            }
            if (values.Count == 0)
                return null;
            List<decimal> numbers = values.Select(v => Convert.ToDecimal(v)).ToList();
            if (op == CrSummaryOperationEnum.crSummaryOperationSum)
                return numbers.Sum();
            if (op == CrSummaryOperationEnum.crSummaryOperationAverage)
                return numbers.Average();
            double mean = (double)numbers.Average();
            double variance = numbers.Count < 2 ? 0 : numbers.Sum(n => Math.Pow((double)n - mean, 2)) / (numbers.Count - 1);
            return op == CrSummaryOperationEnum.crSummaryOperationVariance ? variance : Math.Sqrt(variance);
        }

        private static string Column(string formula)
        {
            Match m = FieldForm.Match(formula ?? "");
            return m.Success ? m.Groups[2].Value : "";
        }

        private static object Value(DataRow row, string formula)
        {
            string column = Column(formula);
            return row.Table.Columns.Contains(column) ? row[column] : null;
        }

        private static string Format(FieldObject field, object value)
        {
            var number = value as IFormattable;
            NumericFormat format = field.FieldFormat.NumericFormat;
            if (number == null || value is DateTime)
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            if (format.Mask != null)
                return number.ToString(format.Mask, CultureInfo.CurrentCulture);
            bool currency = format.CurrencySymbolFormat == CrCurrencySymbolTypeEnum.crCurrencySymbolTypeFixedSymbol;
            return number.ToString(currency ? "C" : null, CultureInfo.CurrentCulture);
        }

        private List<DataRow> Records()
        {
            Table table = Database.Tables.FirstOrDefault(t => t.Data != null);
            if (table == null)
                return new List<DataRow>();
            var view = new DataView(table.Data);
            view.Sort = string.Join(", ", DataDefinition.Sorts.Where(s => table.Data.Columns.Contains(Column(s.SortField.FormulaForm)))
                .Select(s => "[" + Column(s.SortField.FormulaForm) + "]" + (s.Direction == CrSortDirectionEnum.crDescendingOrder ? " DESC" : "")));
            return view.Cast<DataRowView>().Select(v => v.Row).ToList();
        }

        // Reads each unbound table from its location, as its log-on information says.
        private void Fetch()
        {
            foreach (Table table in Database.Tables.Where(t => t.Data == null && !string.IsNullOrEmpty(t.Location)
                                                               && !string.IsNullOrEmpty(t.LogOnInfo.ConnectionInfo.ServerName)))
            {
                ConnectionInfo ci = table.LogOnInfo.ConnectionInfo;
                // A report made over ODBC names its DSN as the server; the DSN's keys say where that is.
                string server = ci.ServerName;
                using (Microsoft.Win32.RegistryKey dsn = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\ODBC\ODBC.INI\" + server))
                    server = dsn == null ? server : (string)dsn.GetValue("Server");
                string connection = string.Format("Data Source={0};Initial Catalog={1};", server, ci.DatabaseName)
                    + (ci.IntegratedSecurity ? "Integrated Security=SSPI;" : string.Format("User ID={0};Password={1};", ci.UserID, ci.Password));
                Match proc = new Regex(@"^Proc\((.*?)(;\d+)?\)$", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Match(table.Location);
                using (var conn = new SqlConnection(connection))
                using (var cmd = new SqlCommand(proc.Success ? proc.Groups[1].Value : "select * from " + table.Location, conn))
                {
                    if (proc.Success)
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        foreach (ParameterFieldDefinition p in DataDefinition.ParameterFields.Where(p => !p.IsLinked() && p.CurrentValues.Count > 0))
                            cmd.Parameters.AddWithValue(p.Name, ((ParameterDiscreteValue)p.CurrentValues[0]).Value ?? DBNull.Value);
                    }
                    var data = new DataTable(table.Name);
                    new SqlDataAdapter(cmd).Fill(data);
                    table.Bind(data);
                }
            }
        }

        // A minimal PDF: the text lines in Courier, 60 to a page.
        private static byte[] Pdf(List<string> lines)
        {
            var objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", "", "<< /Type /Font /Subtype /Type1 /BaseFont /Courier >>" };
            var kids = new List<string>();
            for (int first = 0; first == 0 || first < lines.Count; first += 60)
            {
                string content = "BT /F1 9 Tf 11 TL 36 806 Td\n" + string.Concat(lines.Skip(first).Take(60)
                    .Select(l => "(" + l.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") '\n")) + "ET";
                objects.Add("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents "
                            + objects.Count + " 0 R >>");
                kids.Add(objects.Count + " 0 R");
            }
            objects[1] = "<< /Type /Pages /Kids [" + string.Join(" ", kids) + "] /Count " + kids.Count + " >>";
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.GetEncoding(28591).GetBytes(pdf.ToString());
        }

        #endregion

        #region Definition file

        private void Reset()
        {
            Database = new Database();
            DataDefinition = new DataDefinition(Database);
            ReportDefinition = new ReportDefinition(DataDefinition);
            Subreports = new List<ReportDocument>();
            SummaryInfo = new SummaryInfo();
        }

        private void Read(XElement report)
        {
            Reset();
            SummaryInfo.ReportSubject = (string)report.Attribute("subject") ?? "";
            SummaryInfo.ReportComments = (string)report.Attribute("comments") ?? "";
            foreach (XElement e in report.Elements("table"))
            {
                var table = new Table { Name = (string)e.Attribute("name"), Location = (string)e.Attribute("location") ?? "" };
                ConnectionInfo ci = table.LogOnInfo.ConnectionInfo;
                ci.ServerName = (string)e.Attribute("server");
                ci.DatabaseName = (string)e.Attribute("database");
                ci.UserID = (string)e.Attribute("user");
                ci.Password = (string)e.Attribute("password");
                ci.IntegratedSecurity = (bool?)e.Attribute("integratedSecurity") ?? false;
                table.DataFields.AddRange(e.Elements("field").Select(f => (ISCRField)new DBField(table.Name, (string)f.Attribute("name"),
                    Type.GetType((string)f.Attribute("type") ?? "System.String"))));
                Database.Tables.Add(table);
            }
            foreach (XElement e in report.Elements("parameter"))
            {
                var field = new ParameterFieldDefinition { Name = (string)e.Attribute("name"), Linked = (bool?)e.Attribute("linked") ?? false };
                if (e.Attribute("default") != null)
                    field.DefaultValues.Add(new ParameterDiscreteValue { Value = (string)e.Attribute("default") });
                DataDefinition.ParameterFields.Add(field);
            }
            List<Area> areas = report.Elements("area").Select(ReadArea).ToList();
            foreach (AreaKind kind in new[] { AreaKind.ReportHeader, AreaKind.PageHeader, AreaKind.Detail, AreaKind.ReportFooter, AreaKind.PageFooter })
                if (!areas.Any(a => a.Kind == kind))
                    areas.Add(new Area(kind + "Area1", kind, new[] { new Section(kind + "Section1") }));
            ReportDefinition.Fixed.AddRange(areas.OrderBy(a => a.Kind));
            foreach (XElement e in report.Elements("group"))
            {
                List<Area> groupAreas = e.Elements("area").Select(ReadArea).ToList();
                new GroupController(DataDefinition).Add(-1, new Group { ConditionField = Field((string)e.Attribute("field")), Header = groupAreas[0], Footer = groupAreas[1] });
            }
            foreach (XElement e in report.Elements("sort"))
                DataDefinition.Sorts.Add(new Sort
                {
                    SortField = Field((string)e.Attribute("field")),
                    Direction = (bool?)e.Attribute("descending") == true ? CrSortDirectionEnum.crDescendingOrder : CrSortDirectionEnum.crAscendingOrder
                });
            foreach (XElement e in report.Elements("subreport"))
            {
                var subreport = new ReportDocument();
                subreport.Read(e);
                Subreports.Add(subreport);
            }
            _loaded = true;
        }

        private static ISCRField Field(string formula)
        {
            Match m = FieldForm.Match(formula ?? "");
            return new DBField(m.Groups[1].Value, m.Groups[2].Value, null);
        }

        private static Area ReadArea(XElement e)
        {
            string name = (string)e.Attribute("name");
            var kind = (AreaKind)Enum.Parse(typeof(AreaKind), Regex.Replace(name, @"Area\d*$", ""));
            return new Area(name, kind, e.Elements("section").Select(s =>
            {
                var section = new Section((string)s.Attribute("name")) { Width = (int?)s.Attribute("width") ?? 11520 };
                section.SectionFormat.EnableSuppress = (bool?)s.Attribute("suppress") ?? false;
                section.ReportObjects.AddRange(s.Elements().Select(ReadObject));
                return section;
            }).ToList());
        }

        private static ISCRReportObject ReadObject(XElement e)
        {
            ReportObject obj;
            if (e.Name == "field")
            {
                var field = new FieldObject { DataSource = (string)e.Attribute("source") };
                field.FieldFormat.NumericFormat.Mask = (string)e.Attribute("mask");
                if ((bool?)e.Attribute("currency") == true)
                    field.FieldFormat.NumericFormat.CurrencySymbolFormat = CrCurrencySymbolTypeEnum.crCurrencySymbolTypeFixedSymbol;
                if ((string)e.Attribute("align") == "decimal")
                    field.Format.HorizontalAlignment = CrAlignmentEnum.crAlignmentDecimal;
                obj = field;
            }
            else
            {
                TextObject text = e.Name == "heading" ? new FieldHeadingObject() : new TextObject();
                text.Text = (string)e.Attribute("text") ?? "";
                obj = text;
            }
            obj.Name = (string)e.Attribute("name");
            obj.Left = (int?)e.Attribute("left") ?? 0;
            obj.Top = (int?)e.Attribute("top") ?? 0;
            obj.Width = (int?)e.Attribute("width") ?? obj.Width;
            obj.Height = (int?)e.Attribute("height") ?? obj.Height;
            return obj;
        }

        private XElement Write(XElement report)
        {
            report.Add(Attr("subject", SummaryInfo.ReportSubject), Attr("comments", SummaryInfo.ReportComments));
            foreach (Table table in Database.Tables)
            {
                ConnectionInfo ci = table.LogOnInfo.ConnectionInfo;
                report.Add(new XElement("table", Attr("name", table.Name), Attr("location", table.Location), Attr("server", ci.ServerName),
                    Attr("database", ci.DatabaseName), Attr("user", ci.UserID), Attr("integratedSecurity", ci.IntegratedSecurity),
                    table.DataFields.Select(f => new XElement("field", Attr("name", f.Name), Attr("type", f.Type == null ? null : f.Type.FullName)))));
            }
            report.Add(DataDefinition.ParameterFields.Select(p => new XElement("parameter", Attr("name", p.Name), Attr("linked", p.IsLinked()),
                Attr("default", p.DefaultValues.OfType<ParameterDiscreteValue>().Select(v => v.Value).FirstOrDefault()))));
            report.Add(ReportDefinition.Fixed.Select(WriteArea));
            report.Add(DataDefinition.Groups.Select(g => new XElement("group", Attr("field", g.ConditionField.FormulaForm), WriteArea(g.Header), WriteArea(g.Footer))));
            report.Add(DataDefinition.Sorts.Where(s => !s.IsGroup).Select(s => new XElement("sort", Attr("field", s.SortField.FormulaForm),
                Attr("descending", s.Direction == CrSortDirectionEnum.crDescendingOrder))));
            report.Add(Subreports.Select(s => s.Write(new XElement("subreport"))));
            return report;
        }

        private static XElement WriteArea(Area area)
        {
            return new XElement("area", Attr("name", area.Name), area.Sections.Select(s => new XElement("section", Attr("name", s.Name),
                Attr("width", s.Width), Attr("suppress", s.SectionFormat.EnableSuppress), s.ReportObjects.Cast<ReportObject>().Select(WriteObject))));
        }

        private static XElement WriteObject(ReportObject obj)
        {
            var field = obj as FieldObject;
            var text = obj as TextObject;
            return new XElement(field != null ? "field" : obj is FieldHeadingObject ? "heading" : "text", Attr("name", obj.Name),
                Attr("left", obj.Left), Attr("top", obj.Top), Attr("width", obj.Width), Attr("height", obj.Height),
                text == null ? null : Attr("text", text.Text),
                field == null ? null : new[]
                {
                    Attr("source", field.DataSource), Attr("mask", field.FieldFormat.NumericFormat.Mask),
                    Attr("currency", field.FieldFormat.NumericFormat.CurrencySymbolFormat == CrCurrencySymbolTypeEnum.crCurrencySymbolTypeFixedSymbol),
                    Attr("align", field.Format.HorizontalAlignment == CrAlignmentEnum.crAlignmentDecimal ? "decimal" : null)
                });
        }

        private static XAttribute Attr(string name, object value)
        {
            return value == null ? null : new XAttribute(name, value);
        }

        #endregion
    }

    public class Database
    {
        public List<Table> Tables { get; private set; }

        public Database() { Tables = new List<Table>(); }
    }

    public class Table : ReportAppServer.DataDefModel.Table
    {
        public string Location { get; set; }
        public TableLogOnInfo LogOnInfo { get; private set; }

        public Table()
        {
            Location = "";
            LogOnInfo = new TableLogOnInfo();
        }

        public void ApplyLogOnInfo(TableLogOnInfo logOnInfo)
        {
            LogOnInfo = logOnInfo;
        }
    }

    public class SummaryInfo
    {
        public string ReportComments { get; set; }
        public string ReportSubject { get; set; }
    }

    public class PrintOptions
    {
        public string PrinterName { get; set; }
        public PaperSource CustomPaperSource { get; set; }
    }

    public class SectionFormat
    {
        public bool EnableSuppress { get; set; }
        public Color BackgroundColor { get; set; }
    }

    public class SortField
    {
        internal SortField(bool group)
        {
            SortType = group ? SortFieldType.GroupSortField : SortFieldType.RecordSortField;
        }

        public SortFieldType SortType { get; private set; }
    }

    public class ParameterFieldDefinition
    {
        internal bool Linked;

        public string Name { get; internal set; }
        public string ParameterFieldName { get { return Name; } }
        public List<ParameterValue> CurrentValues { get; private set; }
        public List<ParameterValue> DefaultValues { get; private set; }

        public ParameterFieldDefinition()
        {
            CurrentValues = new List<ParameterValue>();
            DefaultValues = new List<ParameterValue>();
        }

        // A subreport's parameter that takes its value from the main report.
        public bool IsLinked() { return Linked; }

        internal void Set(object value)
        {
            CurrentValues.Clear();
            CurrentValues.Add(new ParameterDiscreteValue { Value = value });
        }
    }

    public class Border
    {
        public LineStyle BottomLineStyle { get; set; }
    }

    public class TextObject : ReportObject
    {
        public override CrReportObjectKindEnum Kind { get { return CrReportObjectKindEnum.crReportObjectKindText; } }
        public string Text { get; set; }
        public Border Border { get; private set; }

        public TextObject() { Border = new Border(); }

        public void ApplyFont(System.Drawing.Font font)
        {
            // Only the font name, the size cut to whole points and bold are kept in this stub;
            // Crystal Reports applies the whole font, italic, underline and fractional size
            // included.
            FontColor.Font.Name = font.Name;
            FontColor.Font.Size = (int)font.Size;
            FontColor.Font.Bold = font.Bold;
        }
    }

    public class FieldHeadingObject : TextObject { }
}
