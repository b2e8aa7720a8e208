// Stand-in for the web application's common models: the rows and the filter of its selection
// dialogs.
using System.Collections.Generic;

namespace DiagonalGest.Web.Common.Models.Base
{
    public class ModalKeyValue
    {
        public string Id { get; set; }
        public string Nombre { get; set; }
        public string ColumnaSecundaria { get; set; }
        public List<ModalKeyValue> Data { get; set; }
    }
}

namespace DiagonalGest.Web.Common.Models.Base.Filters
{
    /// <summary>
    /// What a selection dialog sends: the search type's name, the typed Id and Nombre, the
    /// Base64 prefilter and the named filters.
    /// </summary>
    public class ModalKeyValueFilter
    {
        public ModalKeyValueFilter()
        {
            Id = "";
            Nombre = "";
            ValoresPreFiltro = "";
            Filtros = new List<ModalKeyValueFilterItem>();
        }

        public string TipoBusqueda { get; set; }
        public string Id { get; set; }
        public string Nombre { get; set; }
        public string ValoresPreFiltro { get; set; }
        public bool MostrarColumnaSecundaria { get; set; }
        public List<ModalKeyValueFilterItem> Filtros { get; set; }
    }

    public class ModalKeyValueFilterItem
    {
        public string Property { get; set; }
        public string Value { get; set; }
        public string DisplayValue { get; set; }
    }
}
