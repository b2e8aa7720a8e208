// Stand-in for the Generic.ModeledBusiness library: the query fields and the request base that the
// master-data services take.
using System.Collections.Generic;
using System.Linq;

namespace Generic.ModeledBusiness
{
    /// <summary>
    /// How a field's Value is compared with the rows.
    /// </summary>
    public enum ConditionOperatorType
    {
        Equals,
        Contains,
        NotEquals
    }

    public enum ColumnOrderType
    {
        Ascending
    }

    /// <summary>
    /// One condition of a request. Value starts empty and takes an int or a text; Values holds
    /// texts of which a row must equal one.
    /// </summary>
    public class Field
    {
        public Field()
        {
            Value = "";
            Values = new List<string>();
        }

        /// <summary>
        /// Name of the request property that holds this field, so a copy sent in OrderList still
        /// says which field it is.
        /// </summary>
        public string Name { get; set; }
        public object Value { get; set; }
        public List<string> Values { get; set; }
        public ConditionOperatorType ConditionOperatorType { get; set; }
        public bool ColumnIsVisible { get; set; }
        public int ColumnWidth { get; set; }
        public ColumnOrderType ColumnOrder { get; set; }
    }

    /// <summary>
    /// Base of every request: creates each Field property with its own name.
    /// </summary>
    public class EntRequestBase
    {
        public EntRequestBase()
        {
            OrderList = new List<Field>();
            foreach (var propiedad in GetType().GetProperties().Where(p => p.PropertyType == typeof(Field)))
                propiedad.SetValue(this, new Field { Name = propiedad.Name }, null);
        }

        /// <summary>
        /// Fields to sort by, in order.
        /// </summary>
        public List<Field> OrderList { get; set; }

        /// <summary>
        /// Most rows to return; 0 returns them all.
        /// </summary>
        public int TopQuery { get; set; }
    }
}
