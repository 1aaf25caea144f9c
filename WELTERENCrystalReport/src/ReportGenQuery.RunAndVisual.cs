using System;

namespace WELTEREN.CrystalReport
{
    /// <summary>
    /// The where clause that ReportGeneratorData runs against the report's view.
    /// </summary>
    class ReportGenQueryRun : ReportGenQuery
    {
        protected override string Value(ReportGenDataItemQuery query)
        {
            if (query.IsTypeField())
                return Field(query.Value);
            // A predefined value is stored as its place in its data type's list, which keeps the
            // eDefine order.
            if (query.IsTypePredefined())
                return (Predefines.eDefine)Convert.ToInt32(query.Value) == Predefines.eDefine.Today
                    ? "CONVERT(date, GETDATE())" : "DATEADD(day, -1, CONVERT(date, GETDATE()))";
            // A typed value goes between the quotes that GenerateQuery adds.
            return query.SqlSaveValue();
        }

        protected override string Field(string val)
        {
            return "[" + val.Replace("]", "]]") + "]";
        }
    }

    /// <summary>
    /// The query as the edit dialog shows it: field names without their format suffix.
    /// </summary>
    class ReportGenQueryVisual : ReportGenQuery
    {
        protected override string Value(ReportGenDataItemQuery query)
        {
            if (query.IsTypeField())
                return Field(query.Value);
            if (query.IsTypePredefined())
                return ((Predefines.eDefine)Convert.ToInt32(query.Value)).ToString();
            return query.Value;
        }

        protected override string Field(string val)
        {
            return ReportGenDataItem.RemoveFormat(val);
        }
    }
}
