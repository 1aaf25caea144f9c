/*
 * Builds the text of a where condition from a list of query items. Subclasses decide how each
 * field and value is written, and the operator text comes from the EnumDesc attribute on
 * eOperator.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;

namespace WELTEREN.CrystalReport
{
    abstract class ReportGenQuery
    {
        public enum eOperator
        {
            [EnumDesc("=")]
            Equal,
            [EnumDesc("<>")]
            NotEqual,
            [EnumDesc(">")]
            GreaterThan,
            [EnumDesc("<")]
            LessThan,
            [EnumDesc(">=")]
            GreatEqual,
            [EnumDesc("<=")]
            LessEqual,
            [EnumDesc("Like")]
            Like,
            [EnumDesc("not Like")]
            NotLike
        }
        public string GenerateQuery(List<ReportGenDataItem> data)
        {
            StringBuilder queryStr = new StringBuilder();
            int nIdx = 0;
            // Every item must be a ReportGenDataItemQuery, or the cast in the foreach throws.
            foreach (ReportGenDataItemQuery query in data)
            {
                queryStr.AppendFormat("{0}", query.LeftParen ? "( " : "")
                    .AppendFormat("{0} {1}", Field(query.Field), GetOperator(query))
                    .AppendFormat(" {0}{1}{0}", query.IsTypeValue() ? "'" : "", Value(query))
                    .AppendFormat("{0}", query.RightParen ? " ) " : " ");
                // The joiner comes from the current item and is written after every item but the
                // last. Example: with two items, the first is followed by "And " or "Or " and a
                // line break, the second by nothing.
                if (nIdx < data.Count - 1)
                    queryStr.Append(query.And ? "And " : "Or ").AppendLine();

                nIdx++;
            }
            return queryStr.ToString();
        }
        protected virtual string GetOperator(ReportGenDataItemQuery query)
        {
            return EnumDesc.GetDescription((eOperator)query.Operator);
        }

        protected abstract string Value(ReportGenDataItemQuery query);
        protected abstract string Field(string val);
    }
}
