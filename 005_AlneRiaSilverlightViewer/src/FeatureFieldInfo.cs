/*
 * Holds the description of one attribute of a feature: the table and column it comes from, an
 * alias for display, and its value kept as an XML element rather than as text. The constructor
 * fills all four fields, and each property reads or replaces one field.
 */
using System.Xml.Linq;

namespace AlneRia.SilverlightViewer
{
    // 要素类的一个属性的详细信息
    internal class FeatureFieldInfo
    {
        private string _tables;     // 表名
        private string _column;     // 列名
        private string _name;       // 列的别名
        private XElement _value;    // 列的值

        /// <summary>
        /// No argument is checked, so any of the four fields may hold null.
        /// </summary>
        public FeatureFieldInfo(string tables, string column, string name, XElement value)
        {
            _tables = tables;
            _column = column;
            _name = name;
            _value = value;
        }

        public string Tables
        {
            get { return _tables; }
            set { _tables = value; }
        }

        public string Column
        {
            get { return _column; }
            set { _column = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public XElement Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
