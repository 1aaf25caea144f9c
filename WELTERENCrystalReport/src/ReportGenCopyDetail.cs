/*
 * Copies the column, query, sort and group settings from one RGHID to another. For each
 * ReportGenData subclass, the source id is loaded, the selected items are read from the first
 * table of the dataset into a list, and then RGHID is switched to the target and the list is
 * saved. Set Connection before calling Copy. The first exception stops the remaining parts, is
 * reported, and makes Copy return false; parts already saved are not undone.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WELTEREN.CrystalReport
{
    class ReportGenCopyDetail
    {
        public string Connection {get; set;}

        private int _ToId;

        private int _FromId;

        public Boolean Copy(Int32 nToRGHID, Int32 nFromRGHID)
        {
            _ToId = nToRGHID;
            _FromId = nFromRGHID;

            try
            {
                CopyColumn();
                CopyQuery();
                CopySort();
                CopyGroup();
            }
            catch(Exception e)
            {
                ReportErrorHandler.HandleError(e.Message, "Report Genderator Copy", 
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                
                return false;
            }

            return true;
        }

        private void CopyColumn()
        {
            var column = new ReportGenDataColumn();

            Copy(column);
        }

        private void CopyQuery()
        {
            var query = new ReportGenDataQuery();

            Copy(query);
        }

        private void CopySort()
        {
            var sort = new ReportGenDataSort();

            Copy(sort);
        }
        
        private void CopyGroup()
        {
            var group = new ReportGenDataGroup();

            Copy(group);
        }

        private List<ReportGenDataItem> GetFromList(ReportGenData data)
        {
            data.InitializeData(_FromId, Connection);

            var dataset = data.GetSelectedItems();

            var fromList = new List<ReportGenDataItem>();

            data.AddToList(dataset.Tables[0], fromList);

            return fromList;
        }

        private void Copy(ReportGenData data)
        {
            // The data object is disposed after each part, even when loading or saving throws.
            using (data)
            {
                var fromList = GetFromList(data);

                data.RGHID = _ToId;

                data.Save(fromList);
            }
        }
    }
}
