/*
 * Builds and holds the data for a shipment label: carrier, package count, weight and number of
 * labels to print. Obtener sums the weight of the order's prepared quantities, adds any delivery
 * note weight and takes the package count from that note, then creates the instance through the
 * private constructors. The label count follows the package count until Etiquetas is set directly,
 * and the Bultos and Etiquetas setters raise PropertyChanged so a bound view can refresh.
 */
using System;
using System.ComponentModel;

namespace Dalrazo.Rf.Expedicion
{
    public sealed class Etiqueta
        : ICloneable, INotifyPropertyChanged
    {
        #region ICloneable
        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// The copy goes through the constructor, which clears the modified flag, so on the clone a
        /// later Bultos change overwrites the copied label count.
        /// </summary>
        public Etiqueta Clone()
        {
            return new Etiqueta(Transportista, Bultos, Peso, Etiquetas);
        }
        #endregion

        #region INotifyPropertyChanged
        private void NotificarCambio(String propiedad)
        {
            var args = new PropertyChangedEventArgs(propiedad);

            // Copying the delegate first means an unsubscribe between the null check and the call
            // cannot leave a null to invoke.
            var evento = PropertyChanged;
            if (evento != null)
            {
                evento(this, args);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Datos
        public Datos.Entidades.Transportista Transportista
        {
            get;
            set;
        }

        private int bultos;
        public int Bultos
        {
            get
            {
                return bultos;
            }
            set
            {
                bultos = value;
                NotificarCambio("Bultos");
                // Once Etiquetas has been set by hand, package changes no longer overwrite it;
                // otherwise, for example, Bultos = 4 also makes Etiquetas 4 and raises both
                // notifications.
                if (!etiquetasModificado)
                {                    
                    etiquetas = value;
                    NotificarCambio("Etiquetas");
                }
            }
        }

        public decimal  Peso
        {
            get;
            set;
        }

        private bool etiquetasModificado;

        private int etiquetas;
        public int Etiquetas
        {
            get
            {
                return etiquetas;
            }
            set
            {
                etiquetas = value;
                // Marks the count as chosen by hand so the Bultos setter stops copying into it.
                etiquetasModificado = true;
                NotificarCambio("Etiquetas");
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Used when the label count should start equal to the package count.
        /// </summary>
        private Etiqueta(Datos.Entidades.Transportista transportista, int bultos, decimal peso)
            : this(transportista, bultos, peso, bultos)
        {
        }

        private Etiqueta(Datos.Entidades.Transportista transportista, int bultos, decimal peso, int etiquetas)
        {
            this.Transportista = transportista;
            // Going through the setter also assigns etiquetas; the next two lines then reset the
            // flag and put the requested label count in place.
            this.Bultos = bultos;
            this.Peso = peso;
            this.etiquetasModificado = false;
            this.etiquetas = etiquetas;
        }
        #endregion

        #region Métodos Estáticos
        public static Etiqueta Obtener(Datos.IContexto contexto, Datos.Entidades.IEmpresa empresa, IPedido pedido, string ggalbtip_cod, int? n_albaran)
        {
            if (contexto == null)
            {
                throw new ArgumentNullException("contexto");
            }

            if (empresa == null)
            {
                throw new ArgumentNullException("empresa");
            }

            if (pedido == null)
            {
                throw new ArgumentNullException("pedido");
            }            

            var transportista = pedido.Transportista;
            // Target unit for every weight, read from the SGA_GAUNITIP_VISUAL parameter for this
            // company.
            var unidad = Dalrazo.Datos.Entidades.UtilidadesParametroDalrazo.ObtenerParametroDalrazo(contexto, "SGA_GAUNITIP_VISUAL", empresa, "UNI1").Valor;

            decimal peso = 0;
            foreach (var linea in pedido.Lineas)
            {
                // Converters from the article's first and second units into that unit, built once
                // per line and reused for each of its location details.
                var conversorPrimera = Datos.UtilidadesContexto.ObtenerConversor(contexto, empresa.Grupo, linea.Articulo, linea.Articulo.PrimeraUnidad, unidad);
                var conversorSegunda = Datos.UtilidadesContexto.ObtenerConversor(contexto, empresa.Grupo, linea.Articulo, linea.Articulo.SegundaUnidad, unidad);
                foreach (var detalleUbicacion in linea.DetalleUbicaciones)
                {
                    var pesoArticulo = Datos.UtilidadesCs_accspy_pkg.DAME_PESO_ARTICULO(contexto.Cs_accspy_pkg, conversorPrimera, conversorSegunda, empresa.Grupo.Codigo, linea.Articulo.Codigo, linea.Almacen.Codigo, (decimal)detalleUbicacion.CantidadPreparada, null, null, null, detalleUbicacion.Lote.Codigo, detalleUbicacion.Ubicacion.Codigo, null, null);
                    // A detail whose weight comes back null adds nothing.
                    peso += pesoArticulo ?? 0;
                }
            }

            // Without both a delivery note type and number, the label keeps one package and only
            // the picked weight.
            int bultos = 1;
            if ((!String.IsNullOrEmpty(ggalbtip_cod)) && (n_albaran.HasValue))
            {
                long? numeroBultos;
                decimal? pesoAlbaran;
                contexto.Cs_accspy_pkg.GGALBCAB_DAME_BULTOS_PESO(empresa.Grupo.Codigo, empresa.Codigo, "V", ggalbtip_cod, n_albaran, out numeroBultos, out pesoAlbaran);
                // The note's package count, or one if the note gives none.
                bultos = (int)(numeroBultos ?? 1);
                // The note's weight is added to the picked weight, not substituted; for example,
                // 12.5 picked plus 3 from the note gives 15.5.
                peso += (pesoAlbaran ?? 0);
            }

            return new Etiqueta(transportista, bultos, peso);
        }
        #endregion
    }
}
