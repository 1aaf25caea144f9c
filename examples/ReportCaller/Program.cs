/*
 * Main notes the highest SystemLog id, runs the one job its first argument names, and ends by
 * listing the log rows added after that id. Jobs get their COM objects from CreateObject, which
 * finds the class carrying the ProgId in the loaded assembly. Prepare and Generator open a report
 * file and then give it the database log-in, and Exporter hands either kind of report to an export
 * object. Show exports to CSV under Out and prints the file. Sql and Definition read and change
 * the database directly, each call on a fresh connection, so the state the COM objects leave can
 * be printed beside their results.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using SelvaNix;
using WELTEREN.CrystalReport;

namespace ReportCaller
{
    /// <summary>
    /// Plays the POS and back-office program that calls 005: creates its COM classes by ProgId, as
    /// CreateObject would, and calls them through their COM interfaces, on the database of the WPServer
    /// DSN. One job a run: ReportCaller.exe JOB ARGS... Quiet mode is on, so errors go to the system log;
    /// the rows a run logged are printed at its end. The report files (*.rpt) are next to the program.
    /// </summary>
    class Program
    {
        /// <summary>
        /// The same log-in goes to the direct connections here and to every SetConnection and
        /// SetDsnConnection below, so changing it changes both.
        /// </summary>
        const string User = "pos", Password = "pos";
        static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Read once, when the class is first used, from the WPServer DSN's Server value; every
        /// connection and report in this program uses this host.
        /// </summary>
        static readonly string Server = GlobalFunctions.GetRegKeyForDSN("WPServer").GetValue("Server").ToString();
        /// <summary>
        /// Show writes its CSV files to this folder; without EXAMPLE_OUT they go to the user's temp
        /// folder.
        /// </summary>
        static readonly string Out = Environment.GetEnvironmentVariable("EXAMPLE_OUT") ?? Path.GetTempPath();

        static object CreateObject(string progId)
        {
            // Single throws when no type carries the ProgId and when more than one does, so each
            // ProgId must be unique in the assembly.
            Type type = Assembly.Load("WELTERENCrystalReport").GetTypes().Single(t =>
                t.GetCustomAttributes(typeof(ProgIdAttribute), false).Cast<ProgIdAttribute>().Any(p => p.Value == progId));
            // Needs a public parameterless constructor, as COM creation does.
            return Activator.CreateInstance(type);
        }

        static SqlConnection Connect()
        {
            var conn = new SqlConnection(GlobalFunctions.GetConnectionString(Server, "prism", false, User, Password));
            conn.Open();
            return conn;
        }

        // Prints the rows unless asked for the first value only.
        static object Sql(bool print, string sql, params object[] values)
        {
            // Every call opens and closes its own connection with no transaction, so each
            // statement commits by itself before the next call reads.
            using (SqlConnection conn = Connect())
            {
                var cmd = new SqlCommand(sql, conn);
                // Values bind by position: Sql(true, "... @p0, @p1", 7001, 7002) binds @p0 to 7001
                // and @p1 to 7002.
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                using (SqlDataReader r = cmd.ExecuteReader())
                {
                    object first = null;
                    while (r.Read())
                    {
                        // Keeps the first column of the first row only; a database NULL arrives as
                        // DBNull.Value, which is not null, so a null result means the query gave
                        // no rows.
                        first = first ?? r[0];
                        if (print)
                            Console.WriteLine("  " + string.Join(", ", Enumerable.Range(0, r.FieldCount).Select(i => r[i])));
                    }
                    // Statements that give no result set, such as the inserts and updates below,
                    // print nothing and return null.
                    return first;
                }
            }
        }

        static COMReportData Prepare(string file)
        {
            // The object is used through its interface, as the COM caller does, and is cast back
            // to its class at the end so that Exporter can choose its SetReportData overload.
            var data = (IReportData)CreateObject("WELTEREN.CrystalReport.ReportData");
            // Set before InitReport so that quiet mode already holds while the report file is
            // opened.
            data.SetQuietMode(true);
            // The report is named after its file: "Registers.rpt" gives the name "Registers".
            Console.WriteLine("InitReport({0}) = {1}", file, data.InitReport(Path.Combine(Dir, file), Path.GetFileNameWithoutExtension(file)));
            data.SetConnection(Server, "prism", false, User, Password);
            return (COMReportData)data;
        }

        static COMReportGenerator Generator()
        {
            var gen = (IReportGenerator)CreateObject("WELTEREN.CrystalReport.ReportGenerator");
            // Every generator opens ReportGen.rpt under the name "Registers", whichever definition
            // it later builds.
            gen.InitReport(Path.Combine(Dir, "ReportGen.rpt"), "Registers");
            gen.SetConnection(Server, "prism", false, User, Password);
            // the same database by its DSN, which also gives the error log its log-in
            gen.SetDsnConnection("WPServer", User, Password);
            return (COMReportGenerator)gen;
        }

        static IReportExport Exporter(object report)
        {
            var export = (IReportExport)CreateObject("WELTEREN.CrystalReport.ReportExport");
            // The overload is chosen by the object's class; any object that is not COMReportData
            // is cast to COMReportGenerator, and that cast throws for any other type.
            if (report is COMReportData)
                export.SetReportData((COMReportData)report);
            else
                export.SetReportData((COMReportGenerator)report);
            return export;
        }

        static void Show(object report, string name)
        {
            // For example, job R1 with Out left at the temp folder writes R1.csv there.
            string file = Path.Combine(Out, name + ".csv");
            Exporter(report).Export(eFormat.FormatCSV, file);
            Console.WriteLine("-- exported to {0}:\n{1}", file, File.ReadAllText(file));
        }

        // The back-office program keeps its definitions in ReportGenHeader: "Registers" over template 1.
        static int Definition(string name)
        {
            // Finds the definition by name first, so the same name gives the same RGHID on every
            // run; R9, R11 and R13 all work on "Register openings".
            object id = Sql(false, "select RGHID from ReportGenHeader where Name = @p0", name);
            if (id != null)
                return Convert.ToInt32(id);
            using (SqlConnection conn = Connect())
            {
                var add = new SqlCommand("P_ReportGenAdd", conn) { CommandType = CommandType.StoredProcedure };
                add.Parameters.AddWithValue("@Name", name);
                add.Parameters.AddWithValue("@RGTID", 1);
                add.Parameters.AddWithValue("@fLayout", 0);
                add.Parameters.AddWithValue("@fShowDetails", 1);
                add.Parameters.AddWithValue("@fColumnHeader", 1);
                add.Parameters.AddWithValue("@Description", "made by ReportCaller");
                // The new RGHID is taken from the first column of the first row the procedure
                // selects.
                return Convert.ToInt32(add.ExecuteScalar());
            }
        }

        static void Describe(int rghid)
        {
            Console.WriteLine("-- definition {0}: columns (field, width, heading), query, sort, groups (operation when a summary)", rghid);
            Sql(true, "select Field, Length, HeaderText from ReportGenColumn where RGHID = @p0 order by FieldOrder", rghid);
            Sql(true, "select Field, Operator, Value, fValue, fAnd from ReportGenQuery where RGHID = @p0 order by FieldOrder", rghid);
            Sql(true, "select Field, fAsc from ReportGenSort where RGHID = @p0 order by FieldOrder", rghid);
            // The left join keeps groups that have no summary; their operation prints empty.
            Sql(true, "select g.Field, s.Operation from ReportGenGroup g left join ReportGenGroupSummary s on s.RGGID = g.RGGID where RGHID = @p0 order by FieldOrder", rghid);
        }

        // The user closes the viewer after a while; its cleanup runs as the window closes.
        static void CloseViewer(int seconds)
        {
            Thread.Sleep(seconds * 1000);
            // ToList takes a copy because each closed form leaves Application.OpenForms while the
            // loop runs.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Invoke(new Action(form.Close));
            // Waits until no window is open, then another half second, so that work done as the
            // viewer closes has ended before the caller reads the database.
            while (Application.OpenForms.Count > 0)
                Thread.Sleep(100);
            Thread.Sleep(500);
        }

        /// <summary>
        /// Windows Forms dialogs and the viewer need a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // coalesce gives 0 on an empty log; every row with a higher id belongs to this run and
            // is listed at the end.
            object logged = Sql(false, "select coalesce(max(SystemLogID), 0) from SystemLog");
            Console.WriteLine("(database {0})", Server);
            // A job name that matches no case runs nothing and goes straight to the log listing.
            switch (args[0])
            {
                case "R1": // posid
                    COMReportData status = Prepare("RegisterStatus.rpt");
                    Console.WriteLine("GetParameterCount = {0}, GetParameterName(0) = {1}", status.GetParameterCount(), status.GetParameterName(0));
                    status.SetParameterValue("posid", int.Parse(args[1]));
                    Show(status, "R1");
                    break;

                case "R2": // column asc|desc
                    COMReportData registers = Prepare("Registers.rpt");
                    registers.RemoveAllSortOrders();
                    // Any third argument other than "asc", including "ASC", sorts descending.
                    registers.SetSortOrder(args[1], args[2] == "asc");
                    Show(registers, "R2");
                    break;

                case "R3": // the selections of two report runs, 7001 and 7002; the report is run with 7001
                    // Each of the four tables gets the two ids, so the listing after the viewer
                    // closes shows which of 7001 and 7002 are still there.
                    foreach (string table in new[] { "DCC_Selection", "Course_Selection", "LocationSelections", "ReportSelection" })
                        Sql(true, "insert into " + table + " values (@p0), (@p1)", 7001, 7002);
                    COMReportData selected = Prepare("Registers.rpt");
                    // Every CleanupType value gets 7001; 7002 is given to none.
                    foreach (CleanupType type in Enum.GetValues(typeof(CleanupType)))
                        selected.SetCleanupId(type, 7001);
                    ((IReportForm)CreateObject("WELTEREN.CrystalReport.ReportForm")).ShowReport(selected);
                    CloseViewer(1);
                    Console.WriteLine("-- selection rows left after the viewer closed:");
                    Sql(true, "select 'DCC', DCCSelGrpId from DCC_Selection union all select 'Course', CrsSelGrpId from Course_Selection "
                        + "union all select 'Location', LocationSelectionId from LocationSelections union all select 'Generic', ReportSelectionId from ReportSelection");
                    break;

                case "R4": // seconds [noprint]
                    var viewer = (IReportForm)CreateObject("WELTEREN.CrystalReport.ReportForm");
                    // Any third argument turns printing off; its text is not read, so "R4 5
                    // noprint" and "R4 5 x" act alike.
                    viewer.DisablePrinting(args.Length > 2);
                    Console.WriteLine("ShowReport = {0}", viewer.ShowReport(Prepare("Registers.rpt")));
                    Console.WriteLine("open windows: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.Text)));
                    CloseViewer(int.Parse(args[1]));
                    break;

                case "R5": // printer
                    // First a normal print of Registers, then RegisterStatus for posid 42 in raw
                    // mode; a spool file named after the printer, if one exists in the temp
                    // folder, is printed after.
                    Exporter(Prepare("Registers.rpt")).Print(args[1], 1, "");
                    COMReportData slip = Prepare("RegisterStatus.rpt");
                    slip.SetParameterValue("posid", 42);
                    IReportExport raw = Exporter(slip);
                    raw.SetPrinterRaw(true);
                    raw.Print(args[1], 1, "");
                    string spool = Path.Combine(Path.GetTempPath(), args[1] + ".prn");
                    if (File.Exists(spool))
                        Console.WriteLine("-- {0}:\n{1}", spool, File.ReadAllText(spool));
                    break;

                case "R6": // dialog|pdf|eFormat file
                    IReportExport export = Exporter(Prepare("Registers.rpt"));
                    // "dialog" and "pdf" choose format and file through the export object and then
                    // call Export with no arguments; any other first argument must be an eFormat
                    // name in exact case, or Enum.Parse throws.
                    if (args[1] == "dialog")
                        Console.WriteLine("ShowExportDlg = " + export.ShowExportDlg(args[2]));
                    else if (args[1] == "pdf")
                        export.SchedulerExportPdf(args[2]);
                    if (args[1] == "dialog" || args[1] == "pdf")
                        export.Export();
                    else
                        export.Export((eFormat)Enum.Parse(typeof(eFormat), args[1]), args[2]);
                    break;

                case "R7":
                    var info = (IReportInfo)CreateObject("WELTEREN.CrystalReport.ReportInfo");
                    info.InitReport(Path.Combine(Dir, "Registers.rpt"));
                    // Reads index 0 only, of the tables, the subreports and the first subreport's
                    // tables.
                    Console.WriteLine("GetTableCount = {0}, GetTableName(0) = {1}, GetSubReportCount = {2}, GetSubReportTableCount(0) = {3}, GetSubReportTableName(0, 0) = {4}",
                        info.GetTableCount(), info.GetTableName(0), info.GetSubReportCount(), info.GetSubReportTableCount(0), info.GetSubReportTableName(0, 0));
                    Console.WriteLine("GetSummaryInfoSubject = {0}\nGetSummaryInfoComments = {1}", info.GetSummaryInfoSubject(), info.GetSummaryInfoComments());
                    break;

                case "R9": // Column|Query|Sort|Group
                    int rghid = Definition("Register openings");
                    COMReportGenerator gen = Generator();
                    // args[1] must be an EditTypes name, for example "Query"; its result prints
                    // before the definition it may have changed.
                    Console.WriteLine("EditData({0}, {1}) = {2}", rghid, args[1], gen.EditData(rghid, (EditTypes)Enum.Parse(typeof(EditTypes), args[1])));
                    Describe(rghid);
                    // The CSV is written only when CreateReport returns true.
                    if (gen.CreateReport(rghid))
                        Show(gen, "R9");
                    break;

                case "R10":
                    IReportGenerator texts = Generator();
                    // Nine codes, -1 through 7, are asked of each of the four text functions.
                    for (int i = -1; i < 8; i++)
                        Console.WriteLine("{0}: GetGroupOperationText = {1}, GetQueryOperatorText = {2}, GetQueryTypeText = {3}, GetQueryPredefineText = {4}",
                            i, texts.GetGroupOperationText(i), texts.GetQueryOperatorText(i), texts.GetQueryTypeText(i), texts.GetQueryPredefineText(i));
                    break;

                case "R11":
                    int from = Definition("Register openings"), to = Definition("Register openings copy");
                    // The copy target comes first: CopyDetails(to, from) fills the copy from
                    // "Register openings".
                    Console.WriteLine("CopyDetails({0}, {1}) = {2}", to, from, Generator().CopyDetails(to, from));
                    Describe(to);
                    break;

                case "R12": // export|import
                    IReportGenerator xml = Generator();
                    if (args[1] == "export")
                        Console.WriteLine("Export = " + xml.Export(new[] { Definition("Register openings") }));
                    else
                    {
                        // The returned number is used as the RGHID of the imported definition.
                        int imported = xml.Import();
                        Console.WriteLine("Import = " + imported);
                        Describe(imported);
                    }
                    break;

                case "R13":
                    int list = Definition("Register openings");
                    IReportGenerator users = Generator();
                    int eqListId = users.AddUserListQuery(list);
                    Console.WriteLine("AddUserListQuery({0}) = {1}", list, eqListId);
                    // Blanking the stored Query first means any query text shown afterwards was
                    // written by SaveUserListQuery.
                    Sql(true, "update ReportGenUserList set Query = '' where EQListId = @p0", eqListId);
                    users.SaveUserListQuery(list, eqListId);
                    Console.WriteLine("-- after SaveUserListQuery({0}, {1}): user list, and the definition's EQListId", list, eqListId);
                    Sql(true, "select EQListId, Query from ReportGenUserList where EQListId = @p0", eqListId);
                    Sql(true, "select RGHID, EQListId from ReportGenHeader where RGHID = @p0", list);
                    break;

                case "R14":
                    COMReportData quiet = Prepare("RegisterStatus.rpt");
                    // RegisterStatus is given a "store" value and asked for the name at index 5;
                    // anything thrown prints here, and what quiet mode logs shows in the listing
                    // at the end.
                    quiet.SetParameterValue("store", 1);
                    try { quiet.GetParameterName(5); }
                    catch (Exception e) { Console.WriteLine("GetParameterName(5): " + e.Message); }
                    break;
            }
            Console.WriteLine("-- errors logged (SystemLog: module, text):");
            // Only rows above the id noted when Main began are listed.
            Sql(true, "select ModuleID, AppText from SystemLog where SystemLogID > @p0 order by SystemLogID", logged);
        }
    }
}
