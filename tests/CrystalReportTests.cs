/*
 * Drives the report component end to end against the prism database on the WPServer DSN. Each test
 * writes report definitions or generator rows with SqlClient, then runs the report through
 * COMReportData or COMReportGenerator. It checks the CSV export, viewer, printer output or dialogs
 * against rows queried directly. Dialogs are answered by User, which finds a form by title on a
 * background thread and acts on it through Invoke while the test thread blocks in the call that
 * opened it. Tests pick POSID values of their own, such as 97001 or 97401, so that each can filter
 * its rows out of a shared view.
 */
extern alias crystal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using crystal::WELTEREN.CrystalReport;
using Xunit;
using CrystalGlobals = crystal::SelvaNix.GlobalFunctions;

namespace WELTEREN.Tests
{
    /// <summary>005 on the SQL Server stand-in; scripts/db-start.sh has set it up and the WPServer DSN.</summary>
    public class CrystalReportTests
    {
        // The generator's report template, in the Crystal stand-in's definition format.
        const string Template = "<report><area name=\"ReportHeaderArea1\"><section name=\"ReportHeaderSection1\">"
            + "<text name=\"ReportDesc\"/><text name=\"ReportHeader\" left=\"4000\"/></section></area></report>";

        // A one-line report over a stored procedure, and a report over a view with a subreport.
        const string Status = "<report><table name='Status' location='Proc(dbo.SP_POS_IsRegisterOpen;1)' server='WPServer' database='prism'/>"
            + "<parameter name='@posid' default='1'/><area name='DetailArea1'><section name='DetailSection1'>"
            + "<field name='Text' source='{Status.sp_pos_isregisteropen}' width='4000'/></section></area></report>";
        const string Registers = "<report subject='Registers' comments='Openings'><table name='R' location='VW_POS_OPEN_HIST_MAX_ALL' server='WPServer' database='prism'>"
            + "<field name='POSID'/><field name='POSHistoryID'/></table><parameter name='Pm-@posid' linked='true'/><area name='DetailArea1'><section name='DetailSection1'><field name='F' source='{R.POSID}'/>"
            + "</section></area><sort field='{R.POSHistoryID}'/><subreport><table name='S' location='Proc(dbo.P_Sub;1)'/></subreport></report>";

        /// <summary>
        /// Read once from the WPServer DSN's registry key; every helper below connects to the prism
        /// database on it as user pos.
        /// </summary>
        static readonly string Server = CrystalGlobals.GetRegKeyForDSN("WPServer").GetValue("Server").ToString();

        static SqlConnection Connect()
        {
            var c = new SqlConnection(CrystalGlobals.GetConnectionString(Server, "prism", false, "pos", "pos"));
            c.Open();
            return c;
        }

        static void Exec(SqlConnection c, string sql, int value)
        {
            var cmd = new SqlCommand(sql, c);
            cmd.Parameters.AddWithValue("@v", value);
            cmd.ExecuteNonQuery();
        }

        // The rows of a query, each as its values joined by commas.
        static List<string> Rows(string sql, int value = 0)
        {
            // Opens a connection of its own for each call. Values are joined through their
            // ToString form, so a NULL becomes an empty field, as in Describe's "CloseDate," row.
            var rows = new List<string>();
            using (SqlConnection c = Connect())
            {
                var cmd = new SqlCommand(sql, c);
                cmd.Parameters.AddWithValue("@v", value);
                using (SqlDataReader r = cmd.ExecuteReader())
                    while (r.Read())
                        rows.Add(string.Join(",", Enumerable.Range(0, r.FieldCount).Select(i => r[i])));
            }
            return rows;
        }

        /// <summary>
        /// Writes the definition to a temp file, opens it in quiet mode and points it at prism.
        /// InitReport must succeed before SetConnection is called, and each report gets a name from
        /// its own temp file.
        /// </summary>
        static COMReportData Prepare(string definition)
        {
            string file = WriteTemp(definition);
            var data = new COMReportData();
            data.SetQuietMode(true);
            Assert.True(data.InitReport(file, "Report " + Path.GetFileName(file)));
            data.SetConnection(Server, "prism", false, "pos", "pos");
            return data;
        }

        static COMReportGenerator Generator()
        {
            var generator = new COMReportGenerator();
            generator.SetConnection(Server, "prism", false, "pos", "pos");
            return generator;
        }

        /// <summary>
        /// Adds a generator header with only the required options through P_ReportGenAdd and
        /// returns the id that comes back as the call's single result value. Callers then insert
        /// columns, query and sort rows under that RGHID.
        /// </summary>
        static int Definition(string name)
        {
            using (SqlConnection c = Connect())
            {
                var add = new SqlCommand("P_ReportGenAdd", c) { CommandType = CommandType.StoredProcedure };
                add.Parameters.AddWithValue("@Name", name);
                add.Parameters.AddWithValue("@RGTID", 1);
                add.Parameters.AddWithValue("@fLayout", 0);
                add.Parameters.AddWithValue("@fShowDetails", 1);
                add.Parameters.AddWithValue("@fColumnHeader", 1);
                return Convert.ToInt32(add.ExecuteScalar());
            }
        }

        /// <summary>
        /// Exports either kind of report to a temp CSV file and returns its lines. SetReportData
        /// has an overload for each type, so the object is cast to pick the right one.
        /// </summary>
        static string[] Csv(object report)
        {
            string csv = Path.GetTempFileName();
            var export = new COMReportExport();
            if (report is COMReportData)
                export.SetReportData((COMReportData)report);
            else
                export.SetReportData((COMReportGenerator)report);
            export.Export(eFormat.FormatCSV, csv);
            return File.ReadAllLines(csv);
        }

        // The user at a window: waits for the form with that title and acts on it on its own thread.
        internal static void User(string title, Action<Form> act)
        {
            new Thread(() =>
            {
                Form form = null;
                // Polls every 100 ms for up to 300 tries, about 30 seconds. Enumerating OpenForms
                // from this thread can throw InvalidOperationException while the UI thread changes
                // the collection; such a try is simply skipped.
                for (int i = 0; i < 300 && form == null; i++, Thread.Sleep(100))
                    try { form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title && f.Visible); }
                    catch (InvalidOperationException) { }
                // Invoke runs the action on the form's UI thread and waits for it, since controls
                // must be touched on the thread that created them.
                form.Invoke(new Action(() => act(form)));
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Searches all nested controls by name and takes the first match. A missing name throws
        /// IndexOutOfRangeException, and a control of another type throws InvalidCastException.
        /// </summary>
        internal static T Get<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        // A field of the view into the chosen list of a generator dialog.
        static void Add(Form form, string field)
        {
            ListBox all = Get<ListBox>(form, "lbAll");
            // First throws unless some item's text equals the field exactly, so the field must be
            // listed in lbAll as spelled.
            all.SelectedItem = all.Items.Cast<object>().First(i => i.ToString() == field);
            Get<Button>(form, "btnAdd").PerformClick();
        }

        // The file name into a file dialog, then Save or Open.
        static void FileDialog(Form form, string file)
        {
            // Any editable drop-down combo box is taken to be the file name box, so every such box
            // in the dialog gets the name. The first button captioned Save or Open then confirms.
            foreach (Control c in All(form).Where(c => c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown))
                c.Text = file;
            All(form).OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
        }

        static IEnumerable<Control> All(Control parent)
        {
            // Lists every control under parent depth first, each one before its children, built
            // lazily by recursion.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        [Fact]
        public void R8_GeneratedReportExportsTheRowsOfItsDefinitionsView()
        {
            ReportErrorHandler.SetSilentMode(true);
            string server = CrystalGlobals.GetRegKeyForDSN("WPServer").GetValue("Server").ToString();
            // The CSV starts with the template's two header texts, here the name and description
            // given to P_ReportGenAdd. Then come the column headers, where an empty HeaderText
            // shows as the field name POSHistoryID.
            var expected = new List<string> { "\"Registers\",\"R8\"", "\"Register\",\"POSHistoryID\"" };
            int rghid;
            using (var c = new SqlConnection(CrystalGlobals.GetConnectionString(server, "prism", false, "pos", "pos")))
            {
                c.Open();
                Exec(c, "insert into POS_Open_History (POSID) values (@v)", 97001);
                Exec(c, "insert into POS_Open_History (POSID) values (@v)", 97002);
                var add = new SqlCommand("P_ReportGenAdd", c) { CommandType = CommandType.StoredProcedure };
                add.Parameters.AddWithValue("@Name", "Registers");
                add.Parameters.AddWithValue("@RGTID", 1);
                add.Parameters.AddWithValue("@fLayout", 0);
                add.Parameters.AddWithValue("@fShowDetails", 1);
                add.Parameters.AddWithValue("@fColumnHeader", 1);
                add.Parameters.AddWithValue("@Description", "R8");
                rghid = Convert.ToInt32(add.ExecuteScalar());
                Exec(c, "insert into ReportGenColumn (RGHID, FieldOrder, Field, Length, HeaderText) values (@v, 0, 'POSID', 0, 'Register')", rghid);
                Exec(c, "insert into ReportGenColumn (RGHID, FieldOrder, Field, Length, HeaderText) values (@v, 1, 'POSHistoryID', 0, '')", rghid);
                // POSID > 97000 (operator 2), newest register first
                Exec(c, "insert into ReportGenQuery (RGHID, FieldOrder, Field, fLeftParen, fRightParen, fValue, Operator, Value, fAnd) values (@v, 0, 'POSID', 0, 0, 0, 2, '97000', 1)", rghid);
                Exec(c, "insert into ReportGenSort (RGHID, FieldOrder, Field, fAsc) values (@v, 0, 'POSID', 0)", rghid);
                // The expected data lines come from the view with the same filter and order, so
                // the test does not rely on the POSHistoryID values the inserts produced.
                using (var r = new SqlCommand("select POSID, POSHistoryID from VW_POS_OPEN_HIST_MAX_ALL where POSID > 97000 order by POSID desc", c).ExecuteReader())
                    while (r.Read())
                        expected.Add(string.Format("\"{0}\",\"{1}\"", r[0], r[1]));
            }
            string template = Path.GetTempFileName(), csv = Path.GetTempFileName();
            File.WriteAllText(template, Template);

            var generator = new COMReportGenerator();
            // InitReport with the template comes before SetConnection and CreateReport, which
            // builds the report from the stored definition rghid; the export then reads the
            // generated report.
            generator.InitReport(template, "Registers");
            generator.SetConnection(server, "prism", false, "pos", "pos");
            Assert.True(generator.CreateReport(rghid));
            var export = new COMReportExport();
            export.SetReportData(generator);
            export.Export(eFormat.FormatCSV, csv);

            // Two header lines plus one line for each view row above 97000.
            Assert.Equal(4, expected.Count);
            Assert.Equal(expected, File.ReadAllLines(csv));
        }
    
        [Fact]
        public void R8_AFirstColumnWiderThanTheDetailSectionStillGivesTheReport()
        {
            ReportErrorHandler.SetSilentMode(true);
            int rghid = Definition("R8 wide");
            using (SqlConnection c = Connect())
                Exec(c, "insert into ReportGenColumn (RGHID, FieldOrder, Field, Length, HeaderText) values (@v, 0, 'POSID', 200, 'Register')", rghid);
            COMReportGenerator generator = Generator();
            generator.InitReport(WriteTemp(Template), "R8 wide");
            Assert.True(generator.CreateReport(rghid));
        }

        [Fact]
        public void R1_R14_ReportTakesItsDefaultThenTheGivenParametersAndLogsItsErrorsQuietly()
        {
            COMReportData status = Prepare(Status);
            Assert.Equal(1, status.GetParameterCount());
            Assert.Equal("@posid", status.GetParameterName(0));
            // With no value set, the procedure runs with the definition's default @posid of 1, and
            // its one text field exports as an empty quoted value.
            Assert.Equal(new[] { "\"\"" }, Csv(status));
            // A parameter can be set by its name without the @ or by its index, and each new value
            // shows in the next export.
            status.SetParameterValue("posid", 97042);
            Assert.Equal(new[] { "\"Register 97042 is not open.\"" }, Csv(status));
            status.SetParameterValue(0, 97043);
            Assert.Equal(new[] { "\"Register 97043 is not open.\"" }, Csv(status));

            // The highest SystemLog id before the bad calls, so only the rows those calls log are
            // compared.
            int logged = Convert.ToInt32(Rows("select coalesce(max(SystemLogID), 0) from SystemLog")[0]);
            // The unknown name is logged without throwing. The out-of-range index is logged as
            // well and also surfaces as ArgumentOutOfRangeException; both rows carry ModuleID
            // 65421.
            status.SetParameterValue("store", 1);
            Assert.Throws<ArgumentOutOfRangeException>(() => status.GetParameterName(2));
            Assert.Equal(new[] { "65421,Invalid parameter name: store", "65421,Index was out of range. Must be non-negative and less than the size of the collection.\nParameter name: index" },
                Rows("select ModuleID, AppText from SystemLog where SystemLogID > @v order by SystemLogID", logged));
        }

        [Fact]
        public void R1_ParametersAreNamedAndSetByTheirIndexAmongTheUnlinkedOnes()
        {
            // A linked Pm-@store parameter placed ahead of @posid must not shift the indexes:
            // linked parameters are left out of the count, so index 0 still names @posid.
            COMReportData status = Prepare(Status.Replace("<parameter name='@posid'", "<parameter name='Pm-@store' linked='true'/><parameter name='@posid'"));
            Assert.Equal(new object[] { 1, "@posid" }, new object[] { status.GetParameterCount(), status.GetParameterName(0) });
            status.SetParameterValue(0, 97044);
            Assert.Equal(new[] { "\"Register 97044 is not open.\"" }, Csv(status));
        }

        [Fact]
        public void R2_R7_NewSortReplacesTheReportsAndReportInfoReadsItsFile()
        {
            COMReportData registers = Prepare(Registers);
            // The definition's POSHistoryID sort is cleared first, so the export follows the
            // descending POSID sort alone, given here with the field name in lower case.
            registers.RemoveAllSortOrders();
            registers.SetSortOrder("posid", false);
            Assert.Equal(Rows("select POSID from VW_POS_OPEN_HIST_MAX_ALL order by POSID desc").Select(r => "\"" + r + "\""), Csv(registers));

            var info = new COMReportInfo();
            info.InitReport(WriteTemp(Registers));
            // COMReportInfo gives table names in lower case and counts only the main report's
            // table, so index 1 gives an empty name. The subreport's procedure is listed
            // separately, without its ;1 suffix.
            Assert.Equal(new object[] { 0, 1, "vw_pos_open_hist_max_all", "", 1, "dbo.p_sub", "Registers", "Openings" }, new object[] { registers.GetParameterCount(), info.GetTableCount(),
                info.GetTableName(0), info.GetTableName(1), info.GetSubReportCount(), info.GetSubReportTableName(0, 0), info.GetSummaryInfoSubject(), info.GetSummaryInfoComments() });
        }

        [Fact]
        public void R3_R4_ViewerShowsTheReportAndClosingItDeletesTheReportsSelections()
        {
            string[] tables = { "DCC_Selection", "Course_Selection", "LocationSelections", "ReportSelection" };
            // A random run number keeps these selection rows apart from those of other runs in the
            // same tables.
            int run = new Random().Next(100000, 999999);
            // Each table gets run and run + 1, but only run is registered for cleanup. Closing the
            // viewer must therefore delete run and keep run + 1, which is what the last assertion
            // counts: four rows of run + 1, one per table, and none of run.
            using (SqlConnection c = Connect())
                foreach (string table in tables)
                {
                    Exec(c, "insert into " + table + " values (@v)", run);
                    Exec(c, "insert into " + table + " values (@v)", run + 1);
                }
            COMReportData registers = Prepare(Registers);
            foreach (CleanupType type in Enum.GetValues(typeof(CleanupType)))
                registers.SetCleanupId(type, run);
            var viewer = new COMReportViewer();
            viewer.DisablePrinting(true);
            viewer.ShowReport(registers);

            Form form = null;
            // ShowReport returns while the window stays open, so the window is found by the
            // report's title, waiting up to ten seconds.
            for (int i = 0; i < 100 && form == null; i++, Thread.Sleep(100))
                form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == registers.Title);
            var closed = new ManualResetEvent(false);
            // The handler is attached before the form is closed, so the cleanup's signal cannot be
            // missed.
            viewer.ViewerCleanupProc += () => closed.Set();
            string[] lines = null;
            bool print = true;
            // Controls are read and the form is closed on its UI thread. The viewer's rows are the
            // lines of its single text box, and its only button must be hidden after
            // DisablePrinting(true).
            form.Invoke(new Action(() =>
            {
                lines = All(form).OfType<TextBox>().Single().Lines;
                print = All(form).OfType<Button>().Single().Visible;
                form.Close();
            }));
            Assert.True(closed.WaitOne(10000));
            Assert.False(print);
            // The viewer lists POSIDs in POSHistoryID order, the sort the Registers definition
            // declares.
            Assert.Equal(Rows("select POSID from VW_POS_OPEN_HIST_MAX_ALL order by POSHistoryID"), lines);
            Assert.Equal(Enumerable.Repeat((run + 1).ToString(), 4), tables.SelectMany(t => Rows("select * from " + t))
                .Where(r => r == run.ToString() || r == (run + 1).ToString()));
        }

        [Fact]
        public void R5_PrintsOnThePrinterAndRawPrintsTheProceduresRows()
        {
            // The printer output file sits in an out folder beside the CUPS_SERVER path. Its
            // length before printing marks where this test's output starts, since earlier jobs
            // stay in the file.
            string till = Path.Combine(Path.GetDirectoryName(Environment.GetEnvironmentVariable("CUPS_SERVER")), "out", "till.prn");
            long start = File.Exists(till) ? new FileInfo(till).Length : 0;
            var export = new COMReportExport();
            export.SetReportData(Prepare(Registers));
            export.Print("Till", 1, "");
            COMReportData status = Prepare(Status);
            status.SetParameterValue("posid", 97501);
            export.SetReportData(status);
            // The first job prints Registers normally; the status report is then printed raw, so
            // its text line follows the PostScript of the first job, as the final assertion
            // expects.
            export.SetPrinterRaw(true);
            export.Print("Till", 1, "");

            string printed = "";
            // Polls up to 100 times at 100 ms until the raw job's register number shows. The file
            // is opened with ReadWrite sharing because the printer may still be writing to it.
            for (int i = 0; i < 100 && !printed.Contains("97501"); i++, Thread.Sleep(100))
                using (var file = new FileStream(till, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    file.Seek(start, SeekOrigin.Begin);
                    printed = new StreamReader(file).ReadToEnd();
                }
            Assert.StartsWith("%!PS", printed);
            Assert.EndsWith("showpage\n%%Trailer\n%%EOF\nRegister 97501 is not open.\n", printed);
        }

        [Fact]
        public void R6_ExportsAsTheDialogOrTheSchedulerAsks()
        {
            var export = new COMReportExport();
            COMReportData registers = Prepare(Registers);
            export.SetReportData(registers);
            string dir = Path.Combine(Path.GetTempPath(), "r6-" + Guid.NewGuid().ToString("N")), tab = Path.Combine(dir, "registers.txt"), pdf = Path.GetTempFileName();
            // asked starts as OK, so finding None after the first click shows the dialog really
            // stayed open.
            var asked = DialogResult.OK;
            // quiet mode answers No to making the missing folder, so the first OK keeps the dialog open
            User("Report Generator Export", form =>
            {
                Get<TextBox>(form, "txFileName").Text = tab;
                var format = Get<ComboBox>(form, "cbFormat");
                // The format list holds enum-to-text pairs, so the tab format is picked by its
                // key.
                format.SelectedItem = format.Items.Cast<KeyValuePair<Enum, string>>().First(f => f.Key.Equals(eFormat.FormatTab));
                Get<Button>(form, "btnOk").PerformClick();
                asked = form.DialogResult;
                Directory.CreateDirectory(dir);
                Get<Button>(form, "btnOk").PerformClick();
            });
            // ShowExportDlg blocks until the User thread's second OK closes it. The file then goes
            // to the text box's path, not to default.csv.
            Assert.True(export.ShowExportDlg("default.csv"));
            Assert.Equal(DialogResult.None, asked);
            export.Export();
            // Registers has one detail field, so each CSV line is a single quoted value, and
            // trimming its quotes gives the matching tab-export line.
            Assert.Equal(Csv(registers).Select(l => l.Trim('"')), File.ReadAllLines(tab));
            export.SchedulerExportPdf(pdf);
            // SchedulerExportPdf only sets the target; this second Export call is what writes the
            // PDF.
            export.Export();
            Assert.StartsWith("%PDF-1.4", File.ReadAllText(pdf));
        }

        // A definition's columns, query, sort and groups, a row each.
        static List<string> Describe(int rghid)
        {
            // The four tables' rows are concatenated in this order, so an expected list reads
            // columns, query, sort, then groups. A group without a summary gives an empty
            // Operation after its comma.
            return Rows("select Field, Length, HeaderText from ReportGenColumn where RGHID = @v order by FieldOrder", rghid)
                .Concat(Rows("select Field, Operator, Value, fValue, fAnd from ReportGenQuery where RGHID = @v order by FieldOrder", rghid))
                .Concat(Rows("select Field, fAsc from ReportGenSort where RGHID = @v order by FieldOrder", rghid))
                .Concat(Rows("select g.Field, s.Operation from ReportGenGroup g left join ReportGenGroupSummary s on s.RGGID = g.RGGID where RGHID = @v order by FieldOrder", rghid)).ToList();
        }

        [Fact]
        public void R9_R13_DialogsEditTheDefinitionAndItsUserListFollowsTheQuery()
        {
            // A generator with no connection set must refuse to edit.
            Assert.Throws<ApplicationException>(() => new COMReportGenerator().EditData(1, EditTypes.Sort));
            int rghid = Definition("R9");
            using (SqlConnection c = Connect())
            {
                Exec(c, "insert into POS_Open_History (POSID) values (@v)", 97401);
                Exec(c, "insert into POS_Open_History (POSID) values (@v)", 97402);
            }
            COMReportGenerator generator = Generator();
            // The user list query is registered before the dialogs, and its stored Query text is
            // checked afterwards to follow the query edits.
            int list = generator.AddUserListQuery(rghid);
            // Each User call is set up before the EditData it answers, since EditData shows its
            // dialog and returns only after OK is clicked.
            User("Report Generator Columns", form =>
            {
                Add(form, "POSID");
                Get<TextBox>(form, "txHeader").Text = "Register";
                Get<NumericUpDown>(form, "numLength").Value = 12;
                Add(form, "POSHistoryID");
                Get<Button>(form, "btnOK").PerformClick();
            });
            Assert.True(generator.EditData(rghid, EditTypes.Column));
            User("Report Generator Query", form =>
            {
                Add(form, "POSID");
                Get<ComboBox>(form, "cbOperator").SelectedIndex = 2;
                Get<TextBox>(form, "txValue").Text = "97400";
                Get<Button>(form, "btnOK").PerformClick();
            });
            Assert.True(generator.EditData(rghid, EditTypes.Query));
            User("Report Generator Sort", form =>
            {
                Add(form, "POSID");
                Get<CheckBox>(form, "cbAscending").Checked = false;
                Get<Button>(form, "btnOK").PerformClick();
            });
            Assert.True(generator.EditData(rghid, EditTypes.Sort));
            User("Report Generator Group", form =>
            {
                Add(form, "POSID");
                Get<CheckBox>(form, "cbSummary").Checked = true;
                Get<Button>(form, "btnOK").PerformClick();
            });
            Assert.True(generator.EditData(rghid, EditTypes.Group));

            // Expected rows: the two columns (POSHistoryID with length 0 and an empty header), the
            // query with operator 2 and value 97400, the sort with fAsc 0 from the cleared
            // Ascending box, and the group with operation 6 from the checked Summary box.
            Assert.Equal(new[] { "POSID,12,Register", "POSHistoryID,0,", "POSID,2,97400,0,1", "POSID,0", "POSID,6" }, Describe(rghid));
            Assert.Equal(new[] { "select POSID, POSHistoryID from VW_POS_OPEN_HIST_MAX_ALL with(NOLOCK) where [POSID] > '97400' " },
                Rows("select Query from ReportGenUserList where EQListId = @v", list));
            generator.InitReport(WriteTemp(Template), "R9");
            Assert.True(generator.CreateReport(rghid));
            // Expected CSV: the name with an empty description, the headers with POSHistoryID for
            // the empty one, the data newest POSID first, then a final "2" line that the group
            // adds.
            var expected = new[] { "\"R9\",\"\"", "\"Register\",\"POSHistoryID\"" }.Concat(Rows("select POSID, POSHistoryID from VW_POS_OPEN_HIST_MAX_ALL where POSID > 97400 order by POSID desc")
                .Select(r => "\"" + r.Replace(",", "\",\"") + "\"")).Concat(new[] { "\"2\"" });
            Assert.Equal(expected, Csv(generator));
        }

        [Fact]
        public void R10_R11_R12_TextsCopyAndDefinitionsThroughXml()
        {
            COMReportGenerator generator = Generator();
            // Out-of-range codes, such as group operation 7 or query type -1, give an empty text
            // rather than an error.
            Assert.Equal(new[] { "StandardDeviation", "GreaterThan", "Predefined", "Yesterday", "", "" }, new[] { generator.GetGroupOperationText(3),
                generator.GetQueryOperatorText(2), generator.GetQueryTypeText(2), generator.GetQueryPredefineText(1), generator.GetGroupOperationText(7), generator.GetQueryTypeText(-1) });

            int from = Definition("R11"), to = Definition("R11 copy");
            using (SqlConnection c = Connect())
            {
                Exec(c, "insert into ReportGenColumn (RGHID, FieldOrder, Field, Length, HeaderText) values (@v, 0, 'POSID', 5, 'Register')", from);
                Exec(c, "insert into ReportGenQuery (RGHID, FieldOrder, Field, fLeftParen, fRightParen, fValue, Operator, Value, fAnd) values (@v, 0, 'POSID', 0, 0, 0, 1, '7', 1)", from);
                Exec(c, "insert into ReportGenSort (RGHID, FieldOrder, Field, fAsc) values (@v, 0, 'POSHistoryID', 1)", from);
                Exec(c, "insert into ReportGenGroup (RGHID, FieldOrder, Field) values (@v, 0, 'CloseDate')", from);
            }
            // CopyDetails takes the target first and the source second; the copy must match the
            // source's description row for row.
            Assert.True(generator.CopyDetails(to, from));
            List<string> definition = Describe(from);
            // The group row reads "CloseDate," because it has no summary row and a NULL joins as
            // an empty field.
            Assert.Equal(new[] { "POSID,5,Register", "POSID,1,7,0,1", "POSHistoryID,1", "CloseDate," }, definition);
            Assert.Equal(definition, Describe(to));

            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Path.GetTempPath());
            string xml = Path.Combine(Path.GetTempPath(), "r12-" + Guid.NewGuid().ToString("N") + ".xml");
            // Both file dialogs are answered with the same xml path: Export writes the definition
            // there, and Import reads it back as a new header whose id it returns.
            User("Save As", form => FileDialog(form, xml));
            Assert.True(generator.Export(new[] { from }));
            User("Open", form => FileDialog(form, xml));
            int imported = generator.Import();
            // The imported copy keeps the source name R11 and its whole description.
            Assert.Equal(new[] { "R11" }, Rows("select Name from ReportGenHeader where RGHID = @v", imported));
            Assert.Equal(definition, Describe(imported));
        }

        static string WriteTemp(string text)
        {
            // Each call makes a new temp file and overwrites its contents, so every report gets a
            // file of its own.
            string file = Path.GetTempFileName();
            File.WriteAllText(file, text);
            return file;
        }
    }
}
