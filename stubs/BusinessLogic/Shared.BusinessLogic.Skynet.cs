// Stand-in for the Shared.BusinessLogic library, Skynet.Global and Skynet.Empresa: requests and rows
// of the Skynet services.
using System;
using System.Collections.Generic;
using Generic.ModeledBusiness;

namespace Shared.BusinessLogic.Skynet.Global
{
    public class EntProvinciaRequest : EntRequestBase
    {
        public Field Nombre { get; set; }
    }

    public class EntProvinciaModel
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public int IdComunidadAutonoma { get; set; }
        public int IdPais { get; set; }
    }

    public class EntMunicipioRequest : EntRequestBase
    {
        public Field Nombre { get; set; }
    }

    public class EntMunicipioModel
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
    }

    public class EntEquivalenciaRequest : EntRequestBase
    { }

    public class EntEquivalenciaModel
    { }

    public class EntNotariaRequest : EntRequestBase
    {
        public Field Nombre { get; set; }
    }

    public class EntNotariaModel
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
    }

    public class EntContactoRequest : EntRequestBase
    {
        public Field PersonaNombre { get; set; }
        public Field PersonaPrimerApellido { get; set; }
        public Field PersonaSegundoApellido { get; set; }
    }

    public class EntContactoModel
    {
        public int Id { get; set; }
        public string Persona { get; set; }
        public string PersonaNombre { get; set; }
        public string PersonaPrimerApellido { get; set; }
        public string PersonaSegundoApellido { get; set; }
    }
}

namespace Shared.BusinessLogic.Skynet.Empresa
{
    public class EntTipoAplicacionGrupoADRequest : EntRequestBase
    { }

    public class EntTipoAplicacionGrupoADModel
    {
        public string GrupoAD { get; set; }
        public int? IdVertical { get; set; }
    }

    public class EntVerticalRequest : EntRequestBase
    { }

    public class EntVerticalModel
    { }

    public class EntUnidadOperativaRequest : EntRequestBase
    {
        public Field Id { get; set; }
        public Field Nombre { get; set; }
        public Field NombreComercial { get; set; }
    }

    public class EntUnidadOperativaModel
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public string NombreComercial { get; set; }
        public decimal ResponsabilidadHipotecariaDefecto { get; set; }
        public int IdClienteOperativo { get; set; }
    }

    public class EntProductoRequest : EntRequestBase
    {
        public Field Nombre { get; set; }
    }

    public class EntProductoModel
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public List<EntProductoActoModel> Actos { get; set; }
    }

    public class EntProductoActoModel
    {
        public int IdActo { get; set; }
        public string Acto { get; set; }
        public bool ActoAplicaRH { get; set; }
        public bool Principal { get; set; }
        public bool AplicaCalculoHonorarios { get; set; }
        public bool CombinaCalculoAranceles { get; set; }
    }

    public class EntProductoUnidadOperativaRequest : EntRequestBase
    {
        public Field Alias { get; set; }
        public Field VisibleWeb { get; set; }
    }

    public class EntProductoUnidadOperativaModel
    {
        public int Id { get; set; }
        public string Alias { get; set; }
        public int IdProducto { get; set; }
        public int VisibleWeb { get; set; }
        public DateTime? FechaAlta { get; set; }
        public DateTime? FechaBaja { get; set; }

        /// <summary>
        /// Whether the product applies on fecha: from its FechaAlta to its FechaBaja, both
        /// included, an open end applying always.
        /// </summary>
        public bool EsAplicable(DateTime fecha)
        {
            return (FechaAlta == null || FechaAlta.Value.Date <= fecha.Date) && (FechaBaja == null || fecha.Date <= FechaBaja.Value.Date);
        }
    }

    public class EntProductoUnidadOperativaOperacionRequest : EntRequestBase
    {
        public Field Nombre { get; set; }
    }

    public class EntProductoUnidadOperativaOperacionModel
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public int IdForma { get; set; }
        public string Forma { get; set; }
        public int IdProductoUnidadOperativa { get; set; }
        public List<EntProductoUOOperacionActoModel> Actos { get; set; }
    }

    public class EntProductoUOOperacionActoRequest : EntRequestBase
    {
        public Field Acto { get; set; }
    }

    public class EntProductoUOOperacionActoModel
    {
        public int IdActo { get; set; }
        public string Acto { get; set; }
        public int IdProductoUOOperacion { get; set; }
        public bool ActoAplicaRH { get; set; }
        public bool AplicaCalculoHonorarios { get; set; }
        public bool CombinaCalculoAranceles { get; set; }
    }
}
