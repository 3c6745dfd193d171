// Stand-in for the framework's ERP entities (Dalrazo.Datos.Entidades): company, carrier, article,
// warehouse, location, lot, the location/lot details of an order line, and company parameters. They are
// read from the database stand-in through the module's package wrappers or plain parameterized queries.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dalrazo.Bd40;
using Dalrazo.Rf;
using Modulo = Dalrazo.Rf.Expedicion.Bd;

namespace Dalrazo.Datos.Entidades
{
    public interface IGrupoEmpresa
    {
        string Codigo { get; }
    }

    public interface IEmpresa
    {
        string Codigo { get; }
        IGrupoEmpresa Grupo { get; }
    }

    /// <summary>
    /// The company the host hands to a module.
    /// </summary>
    [Serializable]
    public class Empresa : IEmpresa
    {
        public Empresa(string p_empgrupo_cod, string p_emp_cod)
        {
            this.Grupo = new Grupo(p_empgrupo_cod);
            this.Codigo = p_emp_cod;
        }

        public string Codigo { get; private set; }
        public IGrupoEmpresa Grupo { get; private set; }
    }

    [Serializable]
    internal class Grupo : IGrupoEmpresa
    {
        public Grupo(string p_codigo)
        {
            this.Codigo = p_codigo;
        }

        public string Codigo { get; private set; }
    }

    public class Transportista
    {
        public Transportista(string p_codigo, string p_nombre)
        {
            this.Codigo = p_codigo;
            this.Nombre = p_nombre;
        }

        public string Codigo { get; private set; }
        public string Nombre { get; private set; }

        /// <summary>
        /// The carrier of that code, or null when no code is given.
        /// </summary>
        public static Transportista Obtener(IContexto p_contexto, string p_ggmenvio_cod)
        {
            if (string.IsNullOrEmpty(p_ggmenvio_cod)) return null;
            return new Transportista(p_ggmenvio_cod, Modulo.Cs_accspy_pkg.DAME_DESCRIP_TRANSPORTISTA(p_contexto.Transaccion, p_ggmenvio_cod));
        }

        public static Transportista[] ObtenerTodos(IConector p_conector, IEmpresa p_empresa)
        {
            return p_conector.Ejecutar(c => Modulo.Cs_accspy_pkg.DAME_TRANSPORTISTAS(c.Transaccion, p_empresa.Grupo.Codigo, p_empresa.Codigo, null, null)
                .Select(r => new Transportista(r.GGMENVIO_COD, r.GGMENVIO_NOMBRE)).ToArray());
        }
    }

    public class Articulo
    {
        public string Codigo { get; internal set; }
        public string Descripcion { get; internal set; }
        public string PrimeraUnidad { get; internal set; }
        public string SegundaUnidad { get; internal set; }
        public bool TieneControlLotes { get; internal set; }
        public bool TieneControlUbicaciones { get; internal set; }
    }

    public class Almacen
    {
        public Almacen(string p_codigo)
        {
            this.Codigo = p_codigo;
        }

        public string Codigo { get; private set; }
    }

    public static class UtilidadesArticulo
    {
        /// <summary>
        /// The article of that code, or null when it does not exist.
        /// </summary>
        public static Articulo ObtenerArticulo(IContexto p_contexto, IGrupoEmpresa p_grupo, string p_gaart_cod)
        {
            using (IDbCommand v_comando = Sql.Comando(p_contexto.Transaccion,
                "SELECT descrip, gaunitip_uni1, gaunitip_presen, control_lotes, control_ubicaciones FROM erp.gaart WHERE empgrupo_cod = @p0 AND gaart_cod = @p1",
                p_grupo.Codigo, p_gaart_cod))
            using (IDataReader v_lector = v_comando.ExecuteReader())
            {
                if (!v_lector.Read()) return null;
                return new Articulo
                {
                    Codigo = p_gaart_cod,
                    Descripcion = v_lector[0] as string,
                    PrimeraUnidad = v_lector[1] as string,
                    SegundaUnidad = v_lector[2] as string,
                    TieneControlLotes = (v_lector[3] as string) == "S",
                    TieneControlUbicaciones = (v_lector[4] as string) == "S"
                };
            }
        }
    }

    public static class UtilidadesAlmacen
    {
        /// <summary>
        /// The warehouse of that code, or null when it does not exist.
        /// </summary>
        public static Almacen ObtenerAlmacen(IContexto p_contexto, IGrupoEmpresa p_grupo, string p_gaalmnom_cod)
        {
            using (IDbCommand v_comando = Sql.Comando(p_contexto.Transaccion,
                "SELECT 1 FROM erp.gaalmnom WHERE empgrupo_cod = @p0 AND gaalmnom_cod = @p1", p_grupo.Codigo, p_gaalmnom_cod))
                return v_comando.ExecuteScalar() != null ? new Almacen(p_gaalmnom_cod) : null;
        }
    }

    /// <summary>
    /// A stock location; Asterisco stands for "any location" of an article without location control.
    /// </summary>
    public class Ubicacion
    {
        public static readonly Ubicacion Asterisco = new Ubicacion("*");

        private Ubicacion(string p_codigo)
        {
            this.Codigo = p_codigo;
        }

        public string Codigo { get; private set; }

        public static Ubicacion Crear(string p_gaubic_cod)
        {
            return new Ubicacion(p_gaubic_cod);
        }

        public override string ToString()
        {
            return this.Codigo;
        }
    }

    /// <summary>
    /// A lot; Asterisco stands for "any lot" of an article without lot control.
    /// </summary>
    public class Lote
    {
        public static readonly Lote Asterisco = new Lote("*");

        private Lote(string p_codigo)
        {
            this.Codigo = p_codigo;
        }

        public string Codigo { get; private set; }

        public static Lote Crear(string p_lote)
        {
            return new Lote(p_lote);
        }

        public override string ToString()
        {
            return this.Codigo;
        }
    }

    /// <summary>
    /// Stock of one location and lot of an order line, with the quantity prepared from it.
    /// </summary>
    public interface IDetalleUbicacion : ICloneable
    {
        Ubicacion Ubicacion { get; }
        Lote Lote { get; }
        Cantidad Cantidad { get; }
        Cantidad? Cantidad2 { get; }
        Cantidad CantidadPreparada { get; set; }
        Cantidad? CantidadPreparada2 { get; set; }
    }

    public class DetalleUbicaciones : IEnumerable<IDetalleUbicacion>
    {
        private readonly List<IDetalleUbicacion> detalles = new List<IDetalleUbicacion>();

        public int Count { get { return this.detalles.Count; } }

        public void Add(IDetalleUbicacion p_detalle)
        {
            this.detalles.Add(p_detalle);
        }

        /// <summary>
        /// A copy whose details are copies too, so editing it leaves this one unchanged.
        /// </summary>
        public DetalleUbicaciones Clone()
        {
            DetalleUbicaciones v_copia = new DetalleUbicaciones();
            foreach (IDetalleUbicacion v_detalle in this.detalles)
                v_copia.Add((IDetalleUbicacion)v_detalle.Clone());
            return v_copia;
        }

        public IEnumerator<IDetalleUbicacion> GetEnumerator()
        {
            return this.detalles.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    public class ParametroDalrazo
    {
        public ParametroDalrazo(string p_valor)
        {
            this.Valor = p_valor;
        }

        public string Valor { get; private set; }
    }

    public static class UtilidadesParametroDalrazo
    {
        /// <summary>
        /// A parameter of the company (or the general one when no company is given); its default
        /// when it is not set.
        /// </summary>
        public static ParametroDalrazo ObtenerParametroDalrazo(IContexto p_contexto, string p_nombre, IEmpresa p_empresa = null, string p_valorDefecto = null)
        {
            string v_valor = Modulo.Param_pkg.DAME_PARAM_EMP(p_contexto.Transaccion, p_empresa == null ? null : p_empresa.Grupo.Codigo, p_empresa == null ? null : p_empresa.Codigo, p_nombre, p_valorDefecto);
            return new ParametroDalrazo(v_valor);
        }
    }
}
