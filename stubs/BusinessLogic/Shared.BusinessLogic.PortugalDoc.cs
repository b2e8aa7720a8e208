// Stand-in for the Shared.BusinessLogic library, Portugal.Maestros and Doc: requests and rows of
// the Portuguese master-data and the document services.
using Generic.ModeledBusiness;

namespace Shared.BusinessLogic.Portugal.Maestros
{
    public class EntProcedenciaPDGRequest : EntRequestBase
    {
        public Field Nombre { get; set; }
    }

    public class EntProcedenciaPDGModel
    {
        public string Nombre { get; set; }
        /// <summary>
        /// The delegation (a TipoDelegacion name) the row belongs to.
        /// </summary>
        public string Delegacion { get; set; }
    }

    public class EntOficinaPDGRequest : EntRequestBase
    {
        public Field Nombre { get; set; }
    }

    public class EntOficinaPDGModel
    {
        public int Codigo { get; set; }
        public string Nombre { get; set; }
        /// <summary>
        /// The delegation (a TipoDelegacion name) the row belongs to.
        /// </summary>
        public string Delegacion { get; set; }
    }
}

namespace Shared.BusinessLogic.Doc
{
    public class EntCategoriaRequest : EntRequestBase
    { }

    public class EntCategoriaModel
    { }

    public class EntSubcategoriaRequest : EntRequestBase
    { }

    public class EntSubcategoriaModel
    { }
}
