// Stand-in for the framework's entity controller (Dalrazo.Utilidades): wraps an entity for data binding
// and raises PropertyChanged for the properties its subclass changes.
using System.ComponentModel;

namespace Dalrazo.Utilidades
{
    public class ControladorEntidad<T> : INotifyPropertyChanged
    {
        protected ControladorEntidad(T p_entidad)
        {
            this.Entidad = p_entidad;
        }

        public T Entidad { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotificarCambioPropiedad(string p_propiedad)
        {
            PropertyChangedEventHandler v_evento = this.PropertyChanged;
            if (v_evento != null) v_evento(this, new PropertyChangedEventArgs(p_propiedad));
        }
    }
}
