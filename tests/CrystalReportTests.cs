extern alias crystal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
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

        static void Exec(SqlConnection c, string sql, int value)
        {
            var cmd = new SqlCommand(sql, c);
            cmd.Parameters.AddWithValue("@v", value);
            cmd.ExecuteNonQuery();
        }

        [Fact]
        public void R8_GeneratedReportExportsTheRowsOfItsDefinitionsView()
        {
            ReportErrorHandler.SetSilentMode(true);
            string server = CrystalGlobals.GetRegKeyForDSN("WPServer").GetValue("Server").ToString();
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
                using (var r = new SqlCommand("select POSID, POSHistoryID from VW_POS_OPEN_HIST_MAX_ALL where POSID > 97000 order by POSID desc", c).ExecuteReader())
                    while (r.Read())
                        expected.Add(string.Format("\"{0}\",\"{1}\"", r[0], r[1]));
            }
            string template = Path.GetTempFileName(), csv = Path.GetTempFileName();
            File.WriteAllText(template, Template);

            var generator = new COMReportGenerator();
            generator.InitReport(template, "Registers");
            generator.SetConnection(server, "prism", false, "pos", "pos");
            Assert.True(generator.CreateReport(rghid));
            var export = new COMReportExport();
            export.SetReportData(generator);
            export.Export(eFormat.FormatCSV, csv);

            Assert.Equal(4, expected.Count);
            Assert.Equal(expected, File.ReadAllLines(csv));
        }
    }
}
