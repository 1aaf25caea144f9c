/*
 * Builds a department, class and category tree from a flat WinPrism table in which every row
 * describes one category together with its class and department. Rows are read in order, and a new
 * department or class starts whenever its id differs from the previous row's, so rows must be
 * grouped by department and, within it, by class. The tree is kept in Departments and returned. An
 * empty table or any failure yields null, and a failure is also logged and raises ErrorCount.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace WELTEREN.WPServer.Standard
{
    /// <summary>
    /// Department/class/category export.
    /// </summary>
    class ThunderExportDcc : ThunderExportBase
    {
        /// <summary>
        /// List of departments.
        /// </summary>
        public List<ExportDccDepartment> Departments;

        /// <summary>
        /// Dcc constructor.
        /// </summary>
        /// <param name="config">The pos configuration.</param>
        public ThunderExportDcc(ThunderConfigPos config) : 
            base(config)
        {
        }

        /// <summary>
        /// Get the data from WinPrism.
        /// </summary>
        /// <returns>Department/class/category data.</returns>
        public override object GetData()
        {
            /// Load department/class/category information
            var sqlTableDccs = GetWinPrismData(ThunderExportType.Dcc);

            /// Make sure we have data.
            if (sqlTableDccs == null || sqlTableDccs.Rows.Count == 0) return null;

            /// Read data rows.
            Departments = new List<ExportDccDepartment>();
            // Ids start at 0 as the none-yet value; nLastDeptRow and nLastClassRow are positions
            // in Departments and in the current department's Classes, -1 before the first entry of
            // each.
            int nLastDccDept = 0;
            int nLastDeptRow = -1;
            int nLastDccClass = 0;
            int nLastClassRow = -1;

            /// Start reading all rows.
            try
            {
                /// Loop all rows.
                for (int nRow = 0; nRow < sqlTableDccs.Rows.Count; nRow++)
                {
                    /// Check department.
                    int nCurrentDccDept = Convert.ToInt32(sqlTableDccs.Rows[nRow][(int)Column.DeptId].ToString());
                    // Only the previous row is compared, so a department id that reappears after
                    // another one yields a second department entry rather than merging into the
                    // first.
                    if (nCurrentDccDept != nLastDccDept)
                    {
                        Departments.Add(
                            new ExportDccDepartment {
                                Name = sqlTableDccs.Rows[nRow][(int)Column.DeptName].ToString(),
                                Number = Convert.ToInt32(sqlTableDccs.Rows[nRow][(int)Column.DeptId].ToString()),
                                IsDelete = Convert.ToInt32(sqlTableDccs.Rows[nRow][(int)Column.IsDelete].ToString()) == 1
                            }
                        );
                        // Resetting the class position forces the first row of each department to
                        // start a class even when its class id equals the previous department's
                        // last class: dept 1 class 5 then dept 2 class 5 gives class 5 under both.
                        nLastDccDept = nCurrentDccDept;
                        nLastClassRow = -1;
                        nLastDeptRow++;
                    }

                    /// Check class.
                    int nCurrentDccClass = Convert.ToInt32(sqlTableDccs.Rows[nRow][(int)Column.ClassId].ToString());
                    if (nLastClassRow == -1 || nCurrentDccClass != nLastDccClass)
                    {
                        Departments[nLastDeptRow].Classes.Add(
                            new ExportDccClass {
                                Name = sqlTableDccs.Rows[nRow][(int)Column.ClassName].ToString(),
                                Number = Convert.ToInt32(sqlTableDccs.Rows[nRow][(int)Column.ClassId].ToString())
                            }
                        );
                        nLastDccClass = nCurrentDccClass;
                        nLastClassRow++;
                    }

                    // Every row adds exactly one category to the current class, so the category
                    // count equals the row count; AllowDiscounts is true only when the column text
                    // is exactly "1", and a DBNull tax id becomes an empty string.
                    Departments[nLastDeptRow].Classes[nLastClassRow].Categories.Add(
                        new ExportDccCategory
                        {
                            Name = sqlTableDccs.Rows[nRow][(int)Column.CategoryName].ToString(),
                            Number = Convert.ToInt32(sqlTableDccs.Rows[nRow][(int)Column.CategoryId].ToString()),
                            TaxItemUniqueId = sqlTableDccs.Rows[nRow][(int)Column.TaxItemUniqueId].ToString(),
                            AllowDiscounts = sqlTableDccs.Rows[nRow][(int)Column.AllowDiscounts].ToString() == "1"
                        }
                    );
                }
                return Departments;
            }
            catch (Exception luError)
            {
                // Any row that fails to convert ends the export here; the partly built tree stays
                // in Departments, but null is returned, the same result as an empty table.
                Config.Log.LogError("ThunderExportDcc Exception in GetPosUpdateData()");
                Config.Log.LogError(luError);
                ErrorCount++;
                return null;
            }
        }

        /// <summary>
        /// Dcc columns.
        /// </summary>
        enum Column
        {
            /// <summary>
            /// Members are column ordinals of the result table, DeptName first at 0, so their order
            /// must follow the table's column order.
            /// </summary>
            DeptName,                               //< name of department
            DeptId,                                 //< id of department
            ClassName,                              //< name of class
            ClassId,                                //< id of class
            CategoryName,                           //< name of category
            CategoryId,                             //< id of category
            IsDelete,                               //< is department deleted
            TaxItemUniqueId,                        //< Category item unique id.
            AllowDiscounts,                         //< Category allow discounts flag.
        }
    }
}
