/*
 * Builds a finished Crystal Reports report from a template file and a report definition held in
 * ReportGeneratorData, then saves it next to the template. RunReport drives a fixed sequence: load
 * the template, bind data, set titles, add and lay out detail fields, add groups, sorts and
 * summaries, format the summary fields, then auto-fit, suppress sections and save. Two object
 * models of the same loaded document are used side by side: the engine's ReportDocument for text,
 * headings and section formats, and its ReportClientDocument for adding and modifying objects.
 * _fieldList, filled while adding detail fields, is where groups, sorts and summaries look up
 * their fields, so that step must come first. Any exception in the sequence is shown through
 * ReportErrorHandler and turns into a false result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportAppServer.ClientDoc;
using CrystalDecisions.ReportAppServer.Controllers;
using CrystalDecisions.ReportAppServer.DataDefModel;
using CrystalDecisions.ReportAppServer.ReportDefModel;
using CrystalDecisions.Shared;
using FieldHeadingObject = CrystalDecisions.CrystalReports.Engine.FieldHeadingObject;
using FieldObject = CrystalDecisions.ReportAppServer.ReportDefModel.FieldObject;
using Group = CrystalDecisions.ReportAppServer.DataDefModel.Group;
using ReportDefinition = CrystalDecisions.ReportAppServer.ReportDefModel.ReportDefinition;
using ReportObjects = CrystalDecisions.ReportAppServer.ReportDefModel.ReportObjects;
using Section = CrystalDecisions.ReportAppServer.ReportDefModel.Section;
using Sort = CrystalDecisions.ReportAppServer.DataDefModel.Sort;
using SummaryField = CrystalDecisions.ReportAppServer.DataDefModel.SummaryField;
using Table = CrystalDecisions.ReportAppServer.DataDefModel.Table;
using TextObject = CrystalDecisions.CrystalReports.Engine.TextObject;

namespace WELTEREN.CrystalReport
{
    class ReportGenerator
    {
        /// <summary>
        /// GetFormatType matches these names, ignoring case, against the text after '#' in a
        /// field's data source. Default means no extra formatting is applied.
        /// </summary>
        public enum DataTypes
        {
            Default,
            Money,
            SkuNum
        }

        #region Private member data
        /// <summary>
        /// Font used for detail, summary and group header fields. Column headings use one point
        /// more, so 10, in bold.
        /// </summary>
        private const string _fontFamilyName = "Arial";
        private const int _fontSize = 9;

        /// <summary>
        /// Holds the definition selected by RGHID. SetDataSource fills it, and each later step
        /// reads its lists and flags.
        /// </summary>
        private readonly ReportGeneratorData _data = new ReportGeneratorData();
        /// <summary>
        /// Every data field of every table in the client document, collected by AddDatabaseFields.
        /// It is never cleared, so a second run on the same instance appends the fields again.
        /// Lookups take the first field whose name matches.
        /// </summary>
        private readonly List<ISCRField> _fieldList = new List<ISCRField>();

        private ISCDReportClientDocument _reportClientDocument;

        /// <summary>
        /// Marks the start of a type suffix inside a data source. For example, in "{T.Price#Money}"
        /// the text between '#' and '}' selects money formatting.
        /// </summary>
        private const char _dataTypeSeperator = '#';
        #endregion

        #region Public properties
        /// <summary>
        /// The template that InitReport loads. SaveOutputFile also derives the output file name
        /// from it.
        /// </summary>
        public string Path { get; set; }
        /// <summary>
        /// Must be assigned by the caller before Create, because InitReport loads the template into
        /// this instance.
        /// </summary>
        public ReportDocument ReportDoc { get; set; }

        /// <summary>
        /// Write-only. The value is passed straight into the data object, which uses it when
        /// filling.
        /// </summary>
        public string Connection
        {
            set { _data.Connection = value; }
        }

        public int ReportGenHeaderId
        {
            set { _data.RGHID = value; }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Returns true only when every build step ran without throwing. Failures have already been
        /// shown to the user by the time false is returned.
        /// </summary>
        public bool Create(int rghid)
        {
            return RunReport(rghid);
        }

        /// <summary>
        /// Sets RGHID on the shared data object, so the choice also carries into a later run. On
        /// any exception it shows the message and returns an empty string.
        /// </summary>
        public string GetUserListQuery(int rghid)
        {
            _data.RGHID = rghid;
            try
            {
                return _data.GetSqlCommandQuery();
            }
            catch (Exception ex)
            {
                ReportErrorHandler.HandleError(ex.Message, "Report Generator", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return "";
        }
        #endregion

        #region Run Report
        /// <summary>
        /// The order is required. Fields must exist before they are formatted and looked up, groups
        /// must exist before summaries are copied into them, and summaries must exist before their
        /// footers are styled.
        /// </summary>
        private bool RunReport(int nRGHID)
        {
            _data.RGHID = nRGHID;
            try
            {
                InitReport();
                SetDataSource();
                SetReportName();
                AddDatabaseFields();
                ApplyFieldFormatting();
                AddGroups();
                AddSorts();
                AddSummaries();
                ApplySummaryFormatting();
                FinalTouchUps();
                SaveOutputFile();
            }
            catch (Exception ex)
            {
                ReportErrorHandler.HandleError(ex.Message, "Report Generator", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Every later step uses _reportClientDocument, so this must be the first call.
        /// </summary>
        private void InitReport()
        {
            ReportDoc.Load(Path);
            _reportClientDocument = ReportDoc.ReportClientDocument;
        }

        /// <summary>
        /// Calls to this method are removed by the compiler in builds without the DEBUG symbol.
        /// </summary>
        [Conditional("DEBUG")]
        private void DisplayReportInfo()
        {
            foreach (ISCRArea area in _reportClientDocument.ReportDefinition.Areas)
            {
                foreach (ISCRSection section in area.Sections)
                {
                }
            }
        }

        private void SetDataSource()
        {
            // The data object is filled before its ReportDataSet is bound to the document.
            _data.Fill();
            ReportDoc.SetDataSource(_data.ReportDataSet);
        }

        private void SetReportName()
        {
            // The name and description are written only when the first section of the template has
            // a text object named ReportDesc. The description goes into the ReportHeader object
            // only when it is not null.
            var txt = ReportDoc.ReportDefinition.Sections[0].ReportObjects["ReportDesc"] as TextObject;
            if (txt == null) return;
            txt.Text = _data.ReportName;

            if (_data.Description != null)
            {
                txt = ReportDoc.ReportDefinition.Sections[0].ReportObjects["ReportHeader"] as TextObject;
                txt.Text = _data.Description;
            }
        }

        private void AddDatabaseFields()
        {
            ISCRSection section = _reportClientDocument.ReportDefinition.Areas["DetailArea1"].Sections["DetailSection1"];
            // Gathers the fields of all tables so that columns, groups, sorts and summaries can be
            // resolved by name.
            foreach (Table table in _reportClientDocument.Database.Tables)
            {
                foreach (ISCRField field in table.DataFields)
                {
                    _fieldList.Add(field);
                }
            }

            // Add the columns to the report
            foreach (ReportGenDataItemColumn col in _data.GetColumnList())
            {
                string txt = col.HeaderText;
                // An empty header text falls back to the column's own string form.
                if (txt == string.Empty)
                    txt = col.ToString();
                // First throws when no table field has the column's name, and that aborts the
                // whole run. Groups, sorts and summaries are different: for them a missing field
                // is skipped.
                ISCRField field = _fieldList.Where(fld => fld.Name == col.Field).First();

                // AddByName places the field by its formula form, such as {T.Price}, and uses txt
                // as its heading. The later layout steps find these objects in the detail and page
                // header sections.
                _reportClientDocument.ReportDefController.ReportObjectController
                    .AddByName(field.FormulaForm, txt);
            }
        }

        private void ApplyFieldFormatting()
        {
            // Detail runs first because MoveField also positions each heading. The header pass
            // then only styles the headings.
            ApplyDetailFormatting();
            ApplyHeaderFormatting();
        }

        private void ApplySummaryFormatting()
        {
            // Runs after AddSummaries, so the summary objects already exist in the report footer
            // and group footers.
            ApplySummaryFooterFormatting();
            ApplySummaryGroupFooterFormatting();
        }

        private void ApplySummaryFooterFormatting()
        {
            // Only the first section of the report footer is styled.
            ReportObjects fields = _reportClientDocument.ReportDefinition.ReportFooterArea.Sections[0].ReportObjects;
            foreach (ISCRFieldObject fieldObj in fields.OfType<ISCRFieldObject>())
            {
                ModifySummary(fieldObj);
            }
        }

        private void ApplySummaryGroupFooterFormatting()
        {
            // Walks the group footer areas by index until null comes back. With two groups,
            // indexes 0 and 1 are formatted and index 2 ends the loop.
            int nIdx = 0;
            ISCRArea area = _reportClientDocument.ReportDefinition.get_GroupFooterArea(nIdx);
            while (area != null)
            {
                foreach (ISCRFieldObject fieldObj in area.Sections[0].ReportObjects.OfType<ISCRFieldObject>())
                {
                    ModifySummary(fieldObj);
                }
                area = _reportClientDocument.ReportDefinition.get_GroupFooterArea(++nIdx);
            }
        }

        /// <summary>
        /// Places the summary over its detail column, makes it bold Arial 9 and applies the type
        /// format. Modify then writes the edited object back into the document.
        /// </summary>
        private void ModifySummary(ISCRFieldObject fieldObj)
        {
            SetFieldRect(fieldObj);
            fieldObj.FontColor.Font.Bold = true;
            fieldObj.FontColor.Font.Name = _fontFamilyName;
            fieldObj.FontColor.Font.Size = _fontSize;
            SetFieldFormat(fieldObj);
            _reportClientDocument.ReportDefController.ReportObjectController.Modify(fieldObj, fieldObj);
        }

        /// <summary>
        /// Copies the size and position of the detail field that the summary summarizes. Take "Sum
        /// ({T.Amount}, {T.Region})": the text from '(' up to ',' is "({T.Amount}". The first
        /// detail field whose data source occurs in that text supplies the rectangle. With no
        /// comma, as in a grand total, the whole data source is searched.
        /// </summary>
        private void SetFieldRect(ISCRFieldObject fieldObj)
        {
            Section detailSection = _reportClientDocument.ReportDefinition.Areas["DetailArea1"].Sections["DetailSection1"];
            var moveField = new RepGenMoveField { ReportWidth = detailSection.Width };
            int nBegin = fieldObj.DataSource.IndexOf('(');
            int nEnd = fieldObj.DataSource.IndexOf(',');
            string source = fieldObj.DataSource;
            if (nEnd != -1)
            {
                source = fieldObj.DataSource.Substring(nBegin, nEnd - nBegin);
            }
            foreach (ISCRFieldObject detailFieldObj in detailSection.ReportObjects.OfType<ISCRFieldObject>())
            {
                int nFound = source.IndexOf(detailFieldObj.DataSource);
                if (nFound != -1)
                {
                    fieldObj.Top = detailFieldObj.Top;
                    fieldObj.Left = detailFieldObj.Left;
                    fieldObj.Width = detailFieldObj.Width;
                    fieldObj.Height = detailFieldObj.Height;
                    break;
                }
            }
        }

        private void ApplyHeaderFormatting()
        {
            // Remove the columns if we don't want to show the headers
            if (!_data.HeaderColumns)
            {
                // Removal goes through the client document's controller, before the headings are
                // styled below.
                RemoveHeaderColumns();
            }

            var headerFont = new System.Drawing.Font(_fontFamilyName, _fontSize + 1, FontStyle.Bold);
            ReportDoc.ReportDefinition.Sections[1].SectionFormat.BackgroundColor = Color.Beige;
            // Section 1 is taken as the page header. Each object there is cast to
            // FieldHeadingObject by the foreach.
            foreach (FieldHeadingObject column in ReportDoc.ReportDefinition.Sections[1].ReportObjects)
            {
                column.ApplyFont(headerFont);
                column.Text = column.Text; // Need to do this to re-center the header (dumb)
                column.Border.BottomLineStyle = LineStyle.SingleLine;
            }
        }

        private void RemoveHeaderColumns()
        {
            // Removes every object in the page header section, not only the column headings.
            Section section = _reportClientDocument.ReportDefinition.Areas["PageHeaderArea1"].Sections["PageHeaderSection1"];
            foreach (ISCRReportObject obj in section.ReportObjects)
            {
                _reportClientDocument.ReportDefController.ReportObjectController.Remove(obj);
            }
        }

        /// <summary>
        /// Lays out only field objects whose data source the definition recognizes as a column.
        /// moveField.Index advances only for those fields, so the nth column gets the nth
        /// configured width and the nth heading. All fields share one Arial 9 font object.
        /// </summary>
        private void ApplyDetailFormatting()
        {
            CrystalDecisions.ReportAppServer.ReportDefModel.Font fontArial9 = new FontClass();
            fontArial9.Name = _fontFamilyName;
            fontArial9.Size = _fontSize;

            Section section = _reportClientDocument.ReportDefinition.Areas["DetailArea1"].Sections["DetailSection1"];
            var moveField = new RepGenMoveField { ReportWidth = section.Width };
            foreach (ISCRReportObject obj in section.ReportObjects)
            {
                if (obj.Kind == CrReportObjectKindEnum.crReportObjectKindField)
                {
                    var fieldObject = obj as ISCRFieldObject;
                    if (_data.IsColumn(fieldObject.DataSource))
                    {
                        fieldObject.Format.HorizontalAlignment = CrAlignmentEnum.crAlignmentLeft;
                        fieldObject.FontColor.Font = fontArial9;
                        moveField.FieldObject = fieldObject;
                        MoveField(moveField);
                        ++moveField.Index;
                        SetFieldFormat(fieldObject);
                        _reportClientDocument.ReportDefController.ReportObjectController.Modify(fieldObject, fieldObject);
                    }
                }
            }
        }

        /// <summary>
        /// Flows the fields left to right and wraps them like text. The first field keeps its
        /// position and sets the wrap margin at Left + 500. Each later field starts 40 units to the
        /// right of the previous one, on the same Top.
        /// </summary>
        private void MoveField(RepGenMoveField moveField)
        {
            ISCRFieldObject current = moveField.FieldObject;
            ISCRFieldObject prev = moveField.FieldObjectPrev;
            if (prev == null)
            {
                moveField.ReportLeft = current.Left + 500;
            }
            else
            {
                current.Left = prev.Left + prev.Width + 40;
                current.Top = prev.Top;
            }

            // Handle the kerfuffle of the column widths
            int nWidth = _data.GetFieldWidth(moveField.Index);
            if (nWidth > 0)
            {
                current.Width = nWidth * 100;
            }
            
            // If we are going to go off then we need to move ourselves to the next line
            if (prev != null && (current.Left + current.Width) > moveField.ReportWidth)
            {
                current.Left = moveField.ReportLeft;
                current.Top = moveField.RowTop = moveField.FieldObjectPrev.Top + moveField.FieldObjectPrev.Height + 100;
            }

            // Called before FieldObjectPrev is replaced, while Index still points at this field's
            // heading.
            MoveHeader(moveField);

            moveField.FieldObjectPrev = current;
        }

        private void MoveHeader(RepGenMoveField moveField)
        {
            // Gives the heading at the same index in section 1 the same rectangle as its field.
            // When the object there is not a heading, nothing happens.
            FieldHeadingObject header = ReportDoc.ReportDefinition.Sections[1].ReportObjects[moveField.Index] as FieldHeadingObject;
            if (header == null) return;

            header.Left = moveField.FieldObject.Left;
            header.Width = moveField.FieldObject.Width;
            header.Top = moveField.FieldObject.Top;
            header.Height = moveField.FieldObject.Height;
        }

        private void SetFieldFormat(ISCRFieldObject field)
        {
            // Take "{T.Price#Money }": the text between '#' and the next '}' is "Money ", which is
            // trimmed to "Money". A data source without '#' keeps the default format.
            int nFirst = field.DataSource.IndexOf(_dataTypeSeperator); // data type seperator
            if (nFirst == -1)
                return;
            int nLast = field.DataSource.IndexOf('}', nFirst);
            int nLen = nLast - (nFirst + 1);
            string dataType = field.DataSource.Substring(nFirst + 1, nLen).TrimEnd();
            switch (GetFormatType(dataType))
            {
                case DataTypes.Money:
                    FormatMoney(field);
                    break;
                case DataTypes.SkuNum:
                    FormatSkuNum(field);
                    break;
            }
        }

        private DataTypes GetFormatType(string strDataType)
        {
            // An empty or unknown type name returns Default, the same result as the name "Default"
            // itself.
            foreach (DataTypes type in Enum.GetValues(typeof(DataTypes)))
            {
                string strType = Enum.GetName(typeof(DataTypes), type);
                if (String.Compare(strDataType, strType, true) == 0)
                {
                    return type;
                }
            }
            return DataTypes.Default;
        }

        private void FormatMoney(ISCRFieldObject field)
        {
            // Shows a fixed currency symbol and lines up values on the decimal point.
            field.FieldFormat.NumericFormat.CurrencySymbolFormat = CrCurrencySymbolTypeEnum.crCurrencySymbolTypeFixedSymbol;
            field.Format.HorizontalAlignment = CrAlignmentEnum.crAlignmentDecimal;
        }

        private void FormatSkuNum(ISCRFieldObject field)
        {
            // Copy the format from the footer
            // Ok, we've hard coded that the Sku Number is the 
            // second object in the page footer
            ISCRFieldObject footer = _reportClientDocument.ReportDefinition.Areas["PageFooterArea1"]
                .Sections["PageFooterSection1"].ReportObjects[1] as ISCRFieldObject;

            // The footer field's format is copied over this field's format, so sku columns display
            // like that template field.
            footer.FieldFormat.CopyTo(field.FieldFormat, true);
        }

        private ISCRField GetFieldFromName(ReportGenDataItem item)
        {
            // Returns null rather than throwing, so groups, sorts and summaries on names that are
            // not table fields are silently skipped.
            IEnumerable<ISCRField> col = _fieldList.Where(fld => fld.Name == item.Field);
            // We will not have a sort by test relative to the report
            if (col.Count() == 0) return null;
            return col.First();
        }

        private void AddGroups()
        {
            // Each group is added at the end, so list order decides the nesting: the first item
            // becomes the outermost group.
            foreach (ReportGenDataItem item in _data.GetGroupList())
            {
                ISCRField field = GetFieldFromName(item);
                if (field != null)
                    AddGroup(field);
            }
        }

        private void AddSorts()
        {
            foreach (ReportGenDataItemSort item in _data.GetSortList())
            {
                ISCRField field = GetFieldFromName(item);
                if (field != null)
                    AddSort(field, item.Ascending);
            }
        }

        private void AddSummaries()
        {
            foreach (ReportGenDataItemGroup item in _data.GetSummaryList())
            {
                ISCRField field = GetFieldFromName(item);
                if (field != null)
                    AddSummary(field, (CrSummaryOperationEnum)item.Operation, item.AddToGroup);
            }
        }

        private void AddGroup(ISCRField field)
        {
            var group = new Group { ConditionField = field };
            // The index returned for the new group selects the group header area that receives the
            // field.
            int nGroupIdx = _reportClientDocument.DataDefController.GroupController.Add(-1, group);
            AddGroupHeader(field, nGroupIdx);
        }

        private void AddGroupHeader(ISCRField field, int nGroupIdx)
        {
            FieldObject fieldObj = CreateGroupHeader(field);
            // A fixed width of 5000 lets long group values fit on one line.
            fieldObj.Width = 5000;

            Section section =
                _reportClientDocument.ReportDefinition.get_GroupHeaderArea(nGroupIdx).Sections[0];
            _reportClientDocument.ReportDefController.ReportObjectController.Add(fieldObj, section, -1);
        }

        private FieldObject CreateGroupHeader(ISCRField field)
        {
            return CreateNewFieldObj(field);
        }

        /// <summary>
        /// The data source is the formula form, so a "#type" suffix in the field name still selects
        /// its number format.
        /// </summary>
        private FieldObject CreateNewFieldObj(ISCRField field)
        {
            var fldTemp = new FieldObject();
            fldTemp.DataSource = field.FormulaForm;
            fldTemp.DataSourceName = field.FormulaForm;
            fldTemp.FieldValueType = field.Type;
            SetFieldFormat(fldTemp);
            fldTemp.FontColor = new FontColor();
            fldTemp.FontColor.Font.Bold = true;
            fldTemp.FontColor.Font.Name = _fontFamilyName;
            fldTemp.FontColor.Font.Size = _fontSize;
            return fldTemp;
        }

        private void AddSort(ISCRField field, bool bAsc)
        {
            var sort = new Sort();
            sort.SortField = field;
            sort.Direction = bAsc ? CrSortDirectionEnum.crSortDirectionAscendingOrder :
                CrSortDirectionEnum.crSortDirectionDescendingOrder;

            // Index -1 appends the sort, so earlier sorts in the list take precedence.
            _reportClientDocument.DataDefController.SortController.Add(-1, sort);
        }

        /// <summary>
        /// item.Operation is cast straight to the engine's summary operation enum. The grand total
        /// is added first, then one copy per group when asked.
        /// </summary>
        private void AddSummary(ISCRField field, CrSummaryOperationEnum operation, bool bAddToGroups)
        {
            var summary = new SummaryField();
            summary.SummarizedField = field;
            summary.Operation = operation;
            _reportClientDocument.DataDefController.SummaryFieldController.Add(-1, summary);

            if (bAddToGroups)
                AddSummaryToGroups(summary);
        }

        private void AddSummaryToGroups(SummaryField summary)
        {
            // One SummaryField object is reused. Its Group is changed and it is added again for
            // each group that exists now. With two groups, one field yields three summaries.
            foreach (Group group in _reportClientDocument.DataDefinition.Groups)
            {
                summary.Group = group;
                _reportClientDocument.DataDefController.SummaryFieldController.Add(-1, summary);
            }
        }

        private void FinalTouchUps()
        {
            // Auto-fits the page header and detail sections after all layout is done, so rows
            // added by wrapping are taken into account.
            ReportDefinition reportDef = _reportClientDocument.ReportDefController.ReportDefinition;
            _reportClientDocument.ReportDefController.ReportSectionController.AutoFitSections(
                reportDef.PageHeaderArea.Sections);
            _reportClientDocument.ReportDefController.ReportSectionController.AutoFitSections(
                reportDef.DetailArea.Sections);

            // The report header and the page footer are hidden together by the same
            // SuppressHeaderFooter flag.
            ReportDoc.ReportDefinition.Sections["ReportHeaderSection1"].SectionFormat.EnableSuppress = _data.SuppressHeaderFooter;
            ReportDoc.ReportDefinition.Sections["DetailSection1"].SectionFormat.EnableSuppress = _data.SuppressDetail;
            ReportDoc.ReportDefinition.Sections["PageHeaderSection1"].SectionFormat.EnableSuppress = _data.SuppressColumnHeader;
            ReportDoc.ReportDefinition.Sections["PageFooterSection1"].SectionFormat.EnableSuppress = _data.SuppressHeaderFooter;
        }
        
        /// <summary>
        /// Given the template C:\r\Sales.rpt, the result is saved as C:\r\Sales_out.rpt. Any
        /// failure is swallowed, so Create still returns true.
        /// </summary>
        private void SaveOutputFile()
        {
            try
            {
                string dir = System.IO.Path.GetDirectoryName(this.Path);
                string name = System.IO.Path.GetFileNameWithoutExtension(this.Path);

                ReportDoc.SaveAs(dir + "\\" + name + "_out.rpt");
            }
            catch
            {
                //We don't much care that much
            }
        }
        
        /// <summary>
        /// Hides the report header, then writes the report as character-separated values to a fixed
        /// file on disk.
        /// </summary>
        private void ExportReport()
        {
            ReportDoc.ReportDefinition.Sections["ReportHeaderSection1"].SectionFormat.EnableSuppress = true;
            ExportOptions options = new ExportOptions();
            CharacterSeparatedValuesFormatOptions csvFormatOptions = ExportOptions.CreateCharacterSeparatedValuesFormatOptions();
            DiskFileDestinationOptions diskDestOptions = ExportOptions.CreateDiskFileDestinationOptions();
            diskDestOptions.DiskFileName = "C:\\ReportExport.csv";
            options.ExportDestinationOptions = diskDestOptions;
            options.ExportDestinationType = ExportDestinationType.DiskFile;
            options.ExportFormatType = ExportFormatType.CharacterSeparatedValues;
            options.ExportFormatOptions = csvFormatOptions;
            ReportDoc.Export(options);
        }
        #endregion
    }
}
