namespace Dalrazo.Rf.Expedicion {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Mensajes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Mensajes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dalrazo.Rf.Expedicion.Mensajes", typeof(Mensajes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Albarán generado correctamente.
        /// </summary>
        internal static string AlbaranGenerado {
            get {
                return ResourceManager.GetString("AlbaranGenerado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No puede preparar una cantidad negativa..
        /// </summary>
        internal static string ErrorCantidadPreparadaNegativa {
            get {
                return ResourceManager.GetString("ErrorCantidadPreparadaNegativa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No puede preparar una cantidad superior a la cantidad disponible..
        /// </summary>
        internal static string ErrorCantidadPreparadaSuperaDisponible {
            get {
                return ResourceManager.GetString("ErrorCantidadPreparadaSuperaDisponible", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Falló la generación del albarán&gt;.
        /// </summary>
        internal static string ErrorGenerandoAlbaran {
            get {
                return ResourceManager.GetString("ErrorGenerandoAlbaran", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No se ha podido imprimir el albarán..
        /// </summary>
        internal static string ErrorImprimiendoAlbaran {
            get {
                return ResourceManager.GetString("ErrorImprimiendoAlbaran", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ha ocurrido un error al imprimir las etiquetas..
        /// </summary>
        internal static string ErrorImprimiendoEtiqueta {
            get {
                return ResourceManager.GetString("ErrorImprimiendoEtiqueta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Se ha cancelado la generación del albarán..
        /// </summary>
        internal static string GeneracionCancelada {
            get {
                return ResourceManager.GetString("GeneracionCancelada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Icono).
        /// </summary>
        internal static System.Drawing.Bitmap iconos_redondos_almacen {
            get {
                object obj = ResourceManager.GetObject("iconos-redondos_almacen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
