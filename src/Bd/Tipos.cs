/*
 * Row types for results of CS_ACCSPY_PKG functions. Each class holds one row, with settable
 * properties named like the returned columns. Numeric and date columns are nullable, so a database
 * null can be held. FormularioDatosEnvio reads the carrier and vehicle rows into its pick lists.
 */
using System;

namespace Dalrazo.Rf.Expedicion.Bd.Tipos {
  /// <summary>
  /// Registro de CS_ACCSPY_PKG.DAME_ARTICULOS_PENDIENTES
  /// </summary>
  public class Cs_accspy_pkg__DAME_ARTICULOS_PENDIENTES_RES {
    public string GAART_COD { get; set; }
    public string GAALMNOM_COD { get; set; }
    public int? N_LIN { get; set; }
    public string DESCRIP_LIN { get; set; }
    public decimal? C_PEND1 { get; set; }
    public decimal? C_PEND2 { get; set; }
  }

  /// <summary>
  /// Registro de CS_ACCSPY_PKG.DAME_UBICACIONES_LOTES
  /// </summary>
  public class Cs_accspy_pkg__DAME_UBICACIONES_LOTES_RES {
    public string GAUBIC_COD { get; set; }
    public string LOTE { get; set; }
    public decimal? CANTIDAD1 { get; set; }
    public decimal? CANTIDAD2 { get; set; }
  }

  /// <summary>
  /// Registro de CS_ACCSPY_PKG.DAME_ALBARANES_PED
  /// </summary>
  public class Cs_accspy_pkg__DAME_ALBARANES_PED_RES {
    public string TIPO { get; set; }
    public int? N_ALBARAN { get; set; }
    public string ESTADO { get; set; }
    public DateTime? F_ALBARAN { get; set; }
  }

  /// <summary>
  /// Registro de CS_ACCSPY_PKG.DAME_TRANSPORTISTAS
  /// </summary>
  public class Cs_accspy_pkg__DAME_TRANSPORTISTAS_RES {
    /// <summary>
    /// FormularioDatosEnvio copies these two into an anonymous COD/NOMBRE pair for its carrier
    /// list.
    /// </summary>
    public string GGMENVIO_COD { get; set; }
    public string GGMENVIO_NOMBRE { get; set; }
  }

  /// <summary>
  /// Registro de CS_ACCSPY_PKG.DAME_GGVEHICULOS
  /// </summary>
  public class Cs_accspy_pkg__DAME_GGVEHICULOS_RES {
    public string COD { get; set; }
    public string DESCRIP { get; set; }
    /// <summary>
    /// The vehicle's carrier. The vehicle list shows it as a column, and the form takes it as the
    /// carrier when none is set yet.
    /// </summary>
    public string GGMENVIO_COD { get; set; }
  }

  /// <summary>
  /// Registro de CS_ACCSPY_PKG.DAME_GVPALLETIPS
  /// </summary>
  public class Cs_accspy_pkg__DAME_GVPALLETIPS_RES : Cs_accspy_pkg.IDAME_GVPALLETIPS {
    public string COD { get; set; }
    public string DESCRIP { get; set; }
  }
}
