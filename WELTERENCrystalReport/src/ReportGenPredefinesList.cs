/*
 * Keeps a static list of predefined query values, each tied to a data type, and returns the ones
 * that apply to a given type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WELTEREN.CrystalReport
{
    class Predefines
    {
        public enum eDefine
        {
            Today,
            Yesterday
        }
        public Predefines(eDefine def, string dataType)
        {
            Define = def;
            DataType = dataType;
        }
        public eDefine Define { get; set; }
        public string DataType { get; set; }
    }
    static class ReportGenPredefinesList
    {
        private static List<Predefines> _Data = new List<Predefines>();
        public static void Load()
        {
            // Clearing first lets Load run again without duplicating entries; GetList returns
            // nothing until Load has run.
            _Data.Clear();
            _Data.Add(new Predefines(Predefines.eDefine.Today, "DateTime"));
            _Data.Add(new Predefines(Predefines.eDefine.Yesterday, "DateTime"));
        }
        public static List<Predefines> GetList(string dataType)
        {
            // An entry whose DataType is "All" matches every requested type; the comparison is
            // exact and case-sensitive.
            return _Data.Where(a => a.DataType == dataType || a.DataType == "All").ToList();
        }
    }
}
