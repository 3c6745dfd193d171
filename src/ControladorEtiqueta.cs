/*
 * Wraps an Etiqueta entity so its Transportista, Bultos, Peso and Etiquetas can be edited; each
 * setter writes straight to the entity and then raises a change notification named after the
 * property.
 */
using Dalrazo.Utilidades;
using Dalrazo.Funcion;
using Dalrazo.Datos.Entidades;

namespace Dalrazo.Rf.Expedicion
{
    public sealed class ControladorEtiqueta : ControladorEntidad<Etiqueta>
    {
        public ControladorEtiqueta(Etiqueta etiqueta)
            : base(etiqueta)
        {
        }

        #region Propiedades

        public Transportista Transportista
        {
            get { return Entidad.Transportista; }
            // The notification follows the write with no equality check, so even assigning the
            // current value notifies, and a listener that reads the getter already sees the new
            // value.
            set
            {
                Entidad.Transportista = value;
                NotificarCambioPropiedad("Transportista");
            }
        }

        public int Bultos
        {
            get { return Entidad.Bultos; }
            set
            {
                Entidad.Bultos = value;
                NotificarCambioPropiedad("Bultos");
            }
        }

        public decimal Peso
        {
            get { return Entidad.Peso; }
            set
            {
                Entidad.Peso = value;
                NotificarCambioPropiedad("Peso");
            }
        }

        public int Etiquetas
        {
            get { return Entidad.Etiquetas; }
            set
            {
                Entidad.Etiquetas = value;
                NotificarCambioPropiedad("Etiquetas");
            }
        }

        #endregion
    }
}
