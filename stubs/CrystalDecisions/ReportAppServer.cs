// Stand-in for the Crystal Reports report-editing API (CrystalDecisions.ReportAppServer): the
// client document, its controllers and the data and report definition models that
// WELTERENCrystalReport uses, and nothing more. They edit the one in-memory definition that a
// ReportDocument holds (Engine.cs), so the engine view and this view always agree.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportAppServer.Controllers;
using CrystalDecisions.ReportAppServer.DataDefModel;
using CrystalDecisions.ReportAppServer.ReportDefModel;

namespace CrystalDecisions.ReportAppServer.ClientDoc
{
    public interface ISCDReportClientDocument
    {
        DataDefController DataDefController { get; }
        ReportDefController ReportDefController { get; }
        ReportDefinition ReportDefinition { get; }
        CrystalReports.Engine.Database Database { get; }
        DataDefinition DataDefinition { get; }
    }
}

namespace CrystalDecisions.ReportAppServer.DataDefModel
{
    public enum CrFieldKindEnum { crFieldKindDBField, crFieldKindFormulaField }

    // Both spellings name the same two directions.
    public enum CrSortDirectionEnum
    {
        crAscendingOrder, crDescendingOrder,
        crSortDirectionAscendingOrder = crAscendingOrder, crSortDirectionDescendingOrder = crDescendingOrder
    }

    // Numbered as WELTEREN's formReportGenEditGroup.eOperations, whose values are cast to it.
    public enum CrSummaryOperationEnum
    {
        crSummaryOperationSum, crSummaryOperationAverage, crSummaryOperationVariance,
        crSummaryOperationStandardDeviation, crSummaryOperationMaximum, crSummaryOperationMinimum, crSummaryOperationCount
    }

    public interface ISCRField
    {
        string Name { get; }
        CrFieldKindEnum Kind { get; }
        string FormulaForm { get; }
        Type Type { get; }
    }

    // A column of a report table, "{Table.Column}" in a formula.
    public class DBField : ISCRField
    {
        public DBField(string table, string name, Type type)
        {
            Name = name;
            FormulaForm = "{" + table + "." + name + "}";
            Type = type;
        }

        public string Name { get; private set; }
        public CrFieldKindEnum Kind { get { return CrFieldKindEnum.crFieldKindDBField; } }
        public string FormulaForm { get; private set; }
        public Type Type { get; private set; }
    }

    public class Table
    {
        internal DataTable Data;

        public string Name { get; set; }
        public List<ISCRField> DataFields { get; private set; }

        public Table() { DataFields = new List<ISCRField>(); }

        // Binding a data table makes its columns the table's fields.
        internal void Bind(DataTable data)
        {
            Data = data;
            DataFields.Clear();
            foreach (DataColumn col in data.Columns)
                DataFields.Add(new DBField(Name, col.ColumnName, col.DataType));
        }
    }

    public class Sort
    {
        internal bool IsGroup;

        public ISCRField SortField { get; set; }
        public CrSortDirectionEnum Direction { get; set; }
    }

    public class SortClass : Sort { }

    public class Group
    {
        internal Area Header, Footer;

        public ISCRField ConditionField { get; set; }
    }

    public class SummaryField
    {
        public ISCRField SummarizedField { get; set; }
        public CrSummaryOperationEnum Operation { get; set; }
        public Group Group { get; set; }
    }

    public class DataDefinition
    {
        private readonly CrystalReports.Engine.Database _database;

        // Group sorts come first, one for each group in order, then the record sorts.
        internal readonly List<Sort> Sorts = new List<Sort>();

        public List<ParameterFieldDefinition> ParameterFields { get; private set; }
        public List<Group> Groups { get; private set; }
        // The stand-in has no formula language, so a definition holds no formula fields.
        public List<ISCRField> FormulaFields { get; private set; }

        internal DataDefinition(CrystalReports.Engine.Database database)
        {
            _database = database;
            ParameterFields = new List<ParameterFieldDefinition>();
            Groups = new List<Group>();
            FormulaFields = new List<ISCRField>();
        }

        public List<SortField> SortFields
        {
            get { return Sorts.Select(s => new SortField(s.IsGroup)).ToList(); }
        }

        // Every field of every table can be used in the report.
        public List<ISCRField> ResultFields
        {
            get { return _database.Tables.SelectMany(t => t.DataFields).ToList(); }
        }
    }
}

namespace CrystalDecisions.ReportAppServer.ReportDefModel
{
    public enum CrReportObjectKindEnum { crReportObjectKindField, crReportObjectKindText }

    public enum CrAlignmentEnum { crAlignmentLeft, crAlignmentDecimal }

    public enum CrCurrencySymbolTypeEnum { crCurrencySymbolTypeNoSymbol, crCurrencySymbolTypeFixedSymbol }

    internal enum AreaKind { ReportHeader, PageHeader, GroupHeader, Detail, GroupFooter, ReportFooter, PageFooter }

    public interface ISCRReportObject
    {
        string Name { get; set; }
        CrReportObjectKindEnum Kind { get; }
        int Left { get; set; }
        int Top { get; set; }
        int Width { get; set; }
        int Height { get; set; }
    }

    public interface ISCRFieldObject : ISCRReportObject
    {
        string DataSource { get; set; }
        ObjectFormat Format { get; }
        FontColor FontColor { get; set; }
        FieldFormat FieldFormat { get; }
    }

    public interface ISCRSection
    {
        string Name { get; }
        ReportObjects ReportObjects { get; }
    }

    public interface ISCRArea
    {
        string Name { get; }
        Sections Sections { get; }
    }

    public class Font
    {
        public string Name { get; set; }
        public int Size { get; set; }
        public bool Bold { get; set; }
    }

    public class FontClass : Font { }

    public class FontColor
    {
        public Font Font { get; set; }

        public FontColor() { Font = new Font(); }
    }

    public class ObjectFormat
    {
        public CrAlignmentEnum HorizontalAlignment { get; set; }
    }

    public class NumericFormat
    {
        // A .NET number format string, read from the definition file's "mask".
        internal string Mask;

        public CrCurrencySymbolTypeEnum CurrencySymbolFormat { get; set; }
    }

    public class FieldFormat
    {
        public NumericFormat NumericFormat { get; private set; }

        public FieldFormat() { NumericFormat = new NumericFormat(); }

        /// <summary>
        /// This stub ignores the deep flag and copies only the currency symbol setting and the
        /// number mask. The ReportAppServer CopyTo copies the whole format, and its contained
        /// objects too when deep is true.
        /// </summary>
        public void CopyTo(FieldFormat target, bool deep)
        {
            target.NumericFormat.CurrencySymbolFormat = NumericFormat.CurrencySymbolFormat;
            target.NumericFormat.Mask = NumericFormat.Mask;
        }
    }

    public abstract class ReportObject : ISCRReportObject
    {
        public string Name { get; set; }
        public abstract CrReportObjectKindEnum Kind { get; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public FontColor FontColor { get; set; }

        protected ReportObject() { FontColor = new FontColor(); Width = 1000; Height = 220; }
    }

    public class FieldObject : ReportObject, ISCRFieldObject
    {
        public override CrReportObjectKindEnum Kind { get { return CrReportObjectKindEnum.crReportObjectKindField; } }
        // "{Table.Column}", or a summary: "Sum ({Table.Column})", "Sum ({Table.Column}, {Table.GroupColumn})".
        public string DataSource { get; set; }
        public string DataSourceName { get; set; }
        public Type FieldValueType { get; set; }
        public ObjectFormat Format { get; private set; }
        public FieldFormat FieldFormat { get; private set; }

        public FieldObject() { Format = new ObjectFormat(); FieldFormat = new FieldFormat(); }
    }

    public class NamedList<T> : List<T>
    {
        private readonly Func<T, string> _name;

        public NamedList(Func<T, string> name, IEnumerable<T> items)
        {
            _name = name;
            AddRange(items);
        }

        // null when no member has the name
        public T this[string name] { get { return Find(x => _name(x) == name); } }
    }

    public class ReportObjects : NamedList<ISCRReportObject>
    {
        public ReportObjects() : base(o => o.Name, new ISCRReportObject[0]) { }
    }

    public class Sections : NamedList<Section>
    {
        public Sections(IEnumerable<Section> items) : base(s => s.Name, items) { }
    }

    public class Section : ISCRSection
    {
        public string Name { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public ReportObjects ReportObjects { get; private set; }
        public SectionFormat SectionFormat { get; private set; }

        public Section(string name)
        {
            Name = name;
            Width = 11520;
            ReportObjects = new ReportObjects();
            SectionFormat = new SectionFormat();
        }
    }

    public class Area : ISCRArea
    {
        internal readonly AreaKind Kind;

        public string Name { get; private set; }
        public Sections Sections { get; private set; }

        internal Area(string name, AreaKind kind, IEnumerable<Section> sections)
        {
            Name = name;
            Kind = kind;
            Sections = new Sections(sections);
        }
    }

    public class ReportDefinition
    {
        // The areas other than the group areas, which each group holds, in print order.
        internal readonly List<Area> Fixed = new List<Area>();
        private readonly DataDefinition _data;

        internal ReportDefinition(DataDefinition data) { _data = data; }

        // In print order: group headers before the details, their footers after, innermost nearest.
        public NamedList<Area> Areas
        {
            get
            {
                return new NamedList<Area>(a => a.Name, Fixed.Where(a => a.Kind < AreaKind.Detail)
                    .Concat(_data.Groups.Select(g => g.Header)).Concat(Fixed.Where(a => a.Kind == AreaKind.Detail))
                    .Concat(_data.Groups.Select(g => g.Footer).Reverse()).Concat(Fixed.Where(a => a.Kind > AreaKind.Detail)));
            }
        }

        public Sections Sections { get { return new Sections(Areas.SelectMany(a => a.Sections)); } }
        public Area PageHeaderArea { get { return Of(AreaKind.PageHeader); } }
        public Area DetailArea { get { return Of(AreaKind.Detail); } }
        public Area ReportFooterArea { get { return Of(AreaKind.ReportFooter); } }

        public ISCRArea get_GroupHeaderArea(int index)
        {
            return index < _data.Groups.Count ? _data.Groups[index].Header : null;
        }

        public ISCRArea get_GroupFooterArea(int index)
        {
            return index < _data.Groups.Count ? _data.Groups[index].Footer : null;
        }

        internal Area Of(AreaKind kind) { return Fixed.First(a => a.Kind == kind); }
    }
}

namespace CrystalDecisions.ReportAppServer.Controllers
{
    public class DataDefController
    {
        private readonly ReportDocument _doc;

        internal DataDefController(ReportDocument doc) { _doc = doc; }

        public DataDefinition DataDefinition { get { return _doc.DataDefinition; } }
        public SortController SortController { get { return new SortController(_doc.DataDefinition); } }
        public GroupController GroupController { get { return new GroupController(_doc.DataDefinition); } }
        public SummaryFieldController SummaryFieldController { get { return new SummaryFieldController(_doc.ReportDefinition); } }
    }

    public class SortController
    {
        private readonly DataDefinition _data;

        internal SortController(DataDefinition data) { _data = data; }

        // An index of -1 appends.
        public void Add(int index, Sort sort)
        {
            _data.Sorts.Insert(index < 0 ? _data.Sorts.Count : index, sort);
        }

        public void Remove(int index)
        {
            _data.Sorts.RemoveAt(index);
        }
    }

    public class GroupController
    {
        private readonly DataDefinition _data;

        internal GroupController(DataDefinition data) { _data = data; }

        // Adds the group with its sort and its header and footer areas; returns its index.
        public int Add(int index, Group group)
        {
            int n = index < 0 ? _data.Groups.Count : index;
            group.Header = group.Header ?? new Area("GroupHeaderArea" + (n + 1), AreaKind.GroupHeader, new[] { new Section("GroupHeaderSection" + (n + 1)) });
            group.Footer = group.Footer ?? new Area("GroupFooterArea" + (n + 1), AreaKind.GroupFooter, new[] { new Section("GroupFooterSection" + (n + 1)) });
            _data.Groups.Insert(n, group);
            _data.Sorts.Insert(n, new Sort { SortField = group.ConditionField, IsGroup = true });
            return n;
        }
    }

    public class SummaryFieldController
    {
        private readonly ReportDefinition _report;

        internal SummaryFieldController(ReportDefinition report) { _report = report; }

        // Places the summary in its group's footer, or in the report footer when it has no group.
        public void Add(int index, SummaryField summary)
        {
            Section section = (summary.Group == null ? _report.ReportFooterArea : summary.Group.Footer).Sections[0];
            string source = string.Format("{0} ({1}{2})", summary.Operation.ToString().Substring("crSummaryOperation".Length),
                summary.SummarizedField.FormulaForm, summary.Group == null ? "" : ", " + summary.Group.ConditionField.FormulaForm);
            section.ReportObjects.Add(new FieldObject { Name = "Summary" + section.ReportObjects.Count, DataSource = source });
        }
    }

    public class ReportDefController
    {
        private readonly ReportDocument _doc;

        internal ReportDefController(ReportDocument doc) { _doc = doc; }

        public ReportDefinition ReportDefinition { get { return _doc.ReportDefinition; } }
        public ReportObjectController ReportObjectController { get { return new ReportObjectController(_doc.ReportDefinition); } }
        public ReportSectionController ReportSectionController { get { return new ReportSectionController(); } }
    }

    public class ReportObjectController
    {
        private readonly ReportDefinition _report;

        internal ReportObjectController(ReportDefinition report) { _report = report; }

        // A field in the details, right of the last one, with its heading above it in the page header.
        public void AddByName(string fieldName, string headingText)
        {
            Section detail = _report.DetailArea.Sections[0];
            int left = detail.ReportObjects.Select(o => o.Left + o.Width).DefaultIfEmpty(0).Max();
            int n = detail.ReportObjects.Count + 1;
            detail.ReportObjects.Add(new FieldObject { Name = "Field" + n, DataSource = fieldName, Left = left });
            _report.PageHeaderArea.Sections[0].ReportObjects.Add(new FieldHeadingObject { Name = "Heading" + n, Text = headingText, Left = left });
        }

        public void Add(ISCRReportObject obj, Section section, int index)
        {
            section.ReportObjects.Insert(index < 0 ? section.ReportObjects.Count : index, obj);
        }

        public void Modify(ISCRReportObject oldObj, ISCRReportObject newObj)
        {
            // An object modified in place is already there; the list is left alone for its enumerators.
            if (ReferenceEquals(oldObj, newObj))
                return;
            ReportObjects objs = SectionOf(oldObj).ReportObjects;
            objs[objs.IndexOf(oldObj)] = newObj;
        }

        public void Remove(ISCRReportObject obj)
        {
            SectionOf(obj).ReportObjects.Remove(obj);
        }

        private Section SectionOf(ISCRReportObject obj)
        {
            return _report.Sections.First(s => s.ReportObjects.Contains(obj));
        }
    }

    public class ReportSectionController
    {
        // Each section becomes as high as its lowest object reaches.
        public void AutoFitSections(Sections sections)
        {
            foreach (Section section in sections)
                if (section.ReportObjects.Count > 0)
                    section.Height = section.ReportObjects.Max(o => o.Top + o.Height);
        }
    }
}
