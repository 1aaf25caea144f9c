/*
 * Reads and writes the column layout of one report header. ReportGenDataColumn supplies the
 * select, delete and insert SQL for the ReportGenColumn table, keyed by RGHID.
 * ReportGenDataItemColumn carries one row's field, header text and length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using SelvaNix;

namespace WELTEREN.CrystalReport
{
    class ReportGenDataColumn : ReportGenData
    {
        public override void AddToList(DataRow row, List<ReportGenDataItem> listData)
        {
            var item = new ReportGenDataItemColumn();
            item.Copy(row);
            AddToList(item, listData);
        }
        protected override string GetSelectedItemQuery()
        {
            // Sorting by FieldOrder returns columns in the order GetInsertQuery wrote them,
            // because the insert stores the list index nIdx as FieldOrder.
            return string.Format("select Field, Length, HeaderText from ReportGenColumn where RGHID = {0} order by FieldOrder", RGHID);
        }
        protected override string GetDeleteQuery()
        {
            return string.Format("delete from ReportGenColumn where RGHID = {0}", RGHID);
        }
        protected override string GetInsertQuery(ReportGenDataItem data, int nIdx)
        {
            // Every item in the list must be a ReportGenDataItemColumn, as AddToList builds them;
            // any other type gives null here, and the item.Field access then throws.
            var item = data as ReportGenDataItemColumn;
            StringBuilder sql = new StringBuilder();
            sql.Append("insert into ReportGenColumn (RGHID, FieldOrder, Field, Length, HeaderText) ")
               .Append("values(")
               .AppendFormat("{0}, {1}, '{2}', '{3}', '{4}'", RGHID, nIdx, ReportGenDataItem.SqlSafeString(item.Field), item.Length, item.SqlSafeDisplayName())
               .Append(")");
            return sql.ToString();
        }
        public override void Save(List<ReportGenDataItem> listData)
        {
            base.Save(listData);
            SaveUserListQuery();
        }
    }
    class ReportGenDataItemColumn : ReportGenDataItem
    {
        public string HeaderText { get; set; }
        public System.Int32 Length { get; set; }
        public string SqlSafeDisplayName()
        {
            return SqlSafeString(HeaderText);
        }
        public override void Copy(DataRow row)
        {
            base.Copy(row);
            HeaderText = row["HeaderText"].ToString();
            // Convert.ToInt32 throws when Length is DBNull or not numeric, so a row without a
            // length stops the copy.
            Length = System.Convert.ToInt32(row["Length"]);
        }
    }
}
