/*
 * Checks, against a test database set up by Entorno, how sale orders load with their pending lines
 * and location details, how article units convert to the visual unit, and what generating or
 * continuing a delivery note writes. Each test loads an order through Obtener, marks quantities as
 * prepared on its details with Preparar, and then either generates a note through Generar in a
 * transaction or reads shipping and label data. The asserts read rows back with Valor, so a test
 * depends on the fixed order, stock and note rows of the environment.
 */
using System;
using System.Linq;
using Dalrazo.Bd.ConversionUnidades;
using Dalrazo.Datos.Dac;
using Dalrazo.Datos.Entidades;
using Dalrazo.Rf.Expedicion.Bd;
using Xunit;
using Bulto = Dalrazo.Rf.Expedicion.FormularioSeleccionBulto.Bulto;

namespace Dalrazo.Rf.Expedicion.Tests
{
    /// <summary>
    /// The order model, shipping data, labels, units and delivery-note generation on the database.
    /// </summary>
    public class DatosTests : Entorno
    {
        /// <summary>
        /// Loads sale order p_numero of type "PV" for the environment's company; an unknown number
        /// answers null.
        /// </summary>
        private PedidoVenta Obtener(int p_numero)
        {
            return PedidoVenta.Obtener(conector, empresa, "PV", p_numero);
        }

        /// <summary>
        /// Prepares the quantity on the detail of that location and lot (or the only detail).
        /// </summary>
        private static void Preparar(ILineaPedido p_linea, decimal p_cantidad, string p_ubicacion = "*", string p_lote = "*")
        {
            // First throws when no detail has that location and lot, so a test fails there rather
            // than preparing the wrong detail.
            p_linea.DetalleUbicaciones.First(d => d.Ubicacion.Codigo == p_ubicacion && d.Lote.Codigo == p_lote).CantidadPreparada = p_cantidad;
        }

        /// <summary>
        /// Generates the note for the prepared order in one transaction, with a fixed group,
        /// company, shipping method, vehicle, weight of 32 and date.
        /// </summary>
        private AlbaranVenta Generar(IPedido p_pedido, string p_ggalbtip_cod, int? p_n_albaran, params Bulto[] p_bultos)
        {
            // The package count passed is the number of distinct package numbers, so packages 1, 1
            // and 2 count as 2.
            return UtilidadesBd.Ejecutar(conexion, t => AlbaranVenta.GenerarAlbaran(t, "G1", "01", p_pedido, p_ggalbtip_cod, p_n_albaran, "EUR", "T02", "V3", p_bultos.Select(b => b.N_bulto).Distinct().Count(), 32m, 1, p_bultos, new DateTime(2026, 12, 20)));
        }

        [Fact]
        public void ObtenerPedidoDaLineasPendientesConDetallesYDisponible()
        {
            Assert.Null(Obtener(99));

            PedidoVenta v_pedido = Obtener(1);
            Assert.Equal("T01", v_pedido.Transportista.Codigo);
            LineaPedidoVenta v_art1 = v_pedido.Lineas.Single(l => l.Articulo.Codigo == "ART1");
            Assert.Equal(24m, (decimal)v_art1.CantidadPendiente);
            Assert.Equal(2m, (decimal)v_art1.CantidadPendiente2.Value);
            Assert.Equal(216m, (decimal)v_art1.CantidadDisponible);
            IDetalleUbicacion v_comodin = v_art1.DetalleUbicaciones.Single();
            // An article without locations or lots has a single wildcard detail whose location is
            // "*" and whose lot holds nothing but asterisks.
            Assert.Equal("*", v_comodin.Ubicacion.Codigo + v_comodin.Lote.Codigo.Trim('*'));
            Assert.Equal(240m, (decimal)v_comodin.Cantidad);

            LineaPedidoVenta v_art2 = v_pedido.Lineas.Single(l => l.Articulo.Codigo == "ART2");
            Assert.Equal(new[] { "A-01/L001", "A-01/L002", "A-02/L001" }, v_art2.DetalleUbicaciones.Select(d => d.Ubicacion.Codigo + "/" + d.Lote.Codigo).OrderBy(s => s));
            Assert.Equal(54m, (decimal)v_art2.CantidadDisponible);

            // An article without lots or locations and with no stock record has no stock.
            Ejecutar("DELETE FROM erp.gaexist WHERE gaart_cod = 'ART1'");
            // Deleting the article's stock rows leaves its wildcard detail, now with quantity 0.
            Assert.Equal(0m, (decimal)Obtener(1).Lineas.Single(l => l.Articulo.Codigo == "ART1").DetalleUbicaciones.Single().Cantidad);
        }

        [Fact]
        public void PedidoEnUnidadVisualPresen()
        {
            // With the visual unit set to PRESEN, ART1 quantities show as 1 for each 12 of the
            // first unit, so 24 becomes 2 and 216 becomes 18.
            Parametro("SGA_GAUNITIP_VISUAL", "PRESEN");
            LineaPedidoVenta v_art1 = Obtener(1).Lineas.Single(l => l.Articulo.Codigo == "ART1");
            Assert.Equal(2m, (decimal)v_art1.CantidadPendiente);
            Assert.Equal(18m, (decimal)v_art1.CantidadDisponible);
        }

        [Fact]
        public void ConversorEntreUnidadesDelArticuloYLaVisual()
        {
            UtilidadesBd.Ejecutar(conexion, t =>
            {
                // Boxes of ART1 convert at 12 units each: 2 boxes show as 24, and 24 back gives 2.
                IConversorUnidadesArticulo v_cajas = Conversor.Obtener(t, "G1", "ART1", "CAJ", "UNI1");
                Assert.Equal(24m, v_cajas.ConvertirAVisual(2m));
                Assert.Equal(2m, v_cajas.ConvertirVisual(24m));
                Assert.Equal(5m, Conversor.Obtener(t, "G1", "ART1", TipoUnidadArticulo.PrimeraUnidad, "UNI1").ConvertirVisual(5m));
                Assert.Equal(3m, Conversor.Obtener(t, "G1", "PRESEN").ConvertirAVisual("ART1", "UD", 36m));
                Assert.Equal(36m, Conversor.Obtener(t, "G1", "PRESEN").ConvertirVisual("ART1", TipoUnidadArticulo.PrimeraUnidad, 3m));
                // Unit pairs or articles that cannot be converted throw ArgumentException when the
                // converter is obtained, not when it is used.
                Assert.Throws<ArgumentException>(() => Conversor.Obtener(t, "G1", "ART1", "UD", "CAJ"));
                Assert.Throws<ArgumentException>(() => Conversor.Obtener(t, "G1", "ART1", TipoUnidadArticulo.Presentacion, "UD"));
                Assert.Throws<ArgumentException>(() => Conversor.Obtener(t, "G1", "XXX"));
            });
        }

        [Fact]
        public void GenerarAlbaranNuevoConBultos()
        {
            PedidoVenta v_pedido = Obtener(1);
            LineaPedidoVenta v_art1 = v_pedido.Lineas.Single(l => l.Articulo.Codigo == "ART1");
            LineaPedidoVenta v_art2 = v_pedido.Lineas.Single(l => l.Articulo.Codigo == "ART2");
            Preparar(v_art1, 12m);
            Preparar(v_art2, 5m, "A-01", "L001");

            // Package 1 holds 12 of ART1 and 5 of ART2, and package 2 is empty, so the note's
            // package contents read 17 and 0.
            AlbaranVenta v_albaran = Generar(v_pedido, null, null, new Bulto(1, "EUR", "ART1", "", 12m, v_art1), new Bulto(1, "EUR", "ART2", "", 5m, v_art2), new Bulto(2, "AME", "ART2", "", 0m, v_art2));

            Assert.Equal("AV", v_albaran.Tipo);
            Assert.Equal(2, v_albaran.Numero);
            // The header keeps the shipping method, vehicle, weight, package count and date passed
            // to GenerarAlbaran, and its state is C.
            Assert.Equal("C|T02|V3|32|2|2026-12-20", Valor("SELECT estado||'|'||ggmenvio_cod||'|'||ggvehiculo_cod||'|'||peso::int||'|'||bultos||'|'||f_albaran::date FROM erp.ggalbcab WHERE n_albaran = 2"));
            Assert.Equal("ART1:12,ART2:5", Valor("SELECT string_agg(gaart_cod||':'||c_uni1::int, ',' ORDER BY n_lin) FROM erp.ggalblin l JOIN erp.ggalbcab c ON c.id = l.alb_id WHERE c.n_albaran = 2"));
            Assert.Equal(25m, Valor("SELECT c_stock1 FROM erp.gaexist WHERE gaart_cod = 'ART2' AND gaubic_cod = 'A-01' AND lote = 'L001'"));
            // Generating the note takes the prepared 12 off ART1's stock of 240.
            Assert.Equal(228m, Valor("SELECT c_stock1 FROM erp.gaexist WHERE gaart_cod = 'ART1'"));
            Assert.Equal("1:EUR:17,2:AME:0", Valor("SELECT string_agg(b.n_bulto||':'||b.gvpalletip_cod||':'||(SELECT coalesce(sum(c_uni1),0)::int FROM erp.ggalbbulcon k WHERE k.alb_id = b.alb_id AND k.n_bulto = b.n_bulto), ',' ORDER BY b.n_bulto) FROM erp.ggalbbul b JOIN erp.ggalbcab c ON c.id = b.alb_id WHERE c.n_albaran = 2"));
            // The order line records the prepared 12 as served.
            Assert.Equal(12m, Valor("SELECT c_serv1 FROM erp.ggpedlin l JOIN erp.ggpedcab c ON c.id = l.ped_id WHERE c.n_pedido = 1 AND l.gaart_cod = 'ART1'"));
        }

        [Fact]
        public void ContinuarAlbaranSinBultosQuitaLosQueTenia()
        {
            PedidoVenta v_pedido = Obtener(4);
            Preparar(v_pedido.Lineas.Single(l => l.Articulo.Codigo == "ART1"), 24m);

            // Continuing note AV 1 with no packages removes the packages it had.
            AlbaranVenta v_albaran = Generar(v_pedido, "AV", 1);

            Assert.Equal(1, v_albaran.Numero);
            Assert.Equal(0L, Valor("SELECT count(*) FROM erp.ggalbbul"));
            Assert.Equal(2L, Valor("SELECT count(*) FROM erp.ggalblin l JOIN erp.ggalbcab c ON c.id = l.alb_id WHERE c.n_albaran = 1"));
            // The continued note keeps its own date instead of the date passed to GenerarAlbaran.
            Assert.Equal("C|2024-05-20|V3", Valor("SELECT estado||'|'||f_albaran::date||'|'||ggvehiculo_cod FROM erp.ggalbcab WHERE n_albaran = 1"));
        }

        [Fact]
        public void DatosDeEnvioYEtiquetaDeUnPedidoPreparado()
        {
            PedidoVenta v_pedido = Obtener(1);
            Preparar(v_pedido.Lineas.Single(l => l.Articulo.Codigo == "ART1"), 12m);
            Preparar(v_pedido.Lineas.Single(l => l.Articulo.Codigo == "ART2"), 5m, "A-01", "L001");

            ConfirmacionDatosEnvio v_datos = UtilidadesBd.Ejecutar(conexion, t => ConfirmacionDatosEnvio.Obtener(t, "G1", "01", v_pedido, null, null, new Bulto[0]));
            // For a new note the shipping method is the order's carrier T01; with no packages
            // given, there is one package and one label.
            Assert.Equal("T01|V1|32|1|1", string.Join("|", v_datos.GGMENVIO_COD, v_datos.GGVEHICULO_COD, (int)v_datos.Peso, v_datos.Bultos, v_datos.Etiquetas));
            Assert.False(string.IsNullOrEmpty(v_datos.GGMENVIO_DESCRIP + v_datos.GGVEHICULO_DESCRIP));

            Bulto[] v_bultos = { new Bulto(1, "EUR", "ART1", "", 12m, null), new Bulto(2, "EUR", "ART2", "", 5m, null), new Bulto(2, "AME", "ART1", "", 0m, null) };
            // Packages numbered 1, 2 and 2 count as two packages.
            Assert.Equal(2, UtilidadesBd.Ejecutar(conexion, t => ConfirmacionDatosEnvio.Obtener(t, "G1", "01", v_pedido, null, null, v_bultos)).Bultos);

            // The label data comes from the connector rather than the transaction, and it gives
            // the same carrier, weight and counts as the shipping data.
            Etiqueta v_etiqueta = conector.Ejecutar(c => Etiqueta.Obtener(c, empresa, v_pedido, null, null));
            Assert.Equal("T01|32|1|1", string.Join("|", v_etiqueta.Transportista.Codigo, (int)v_etiqueta.Peso, v_etiqueta.Bultos, v_etiqueta.Etiquetas));
        }

        [Fact]
        public void DatosDeEnvioYEtiquetaSumanElAlbaranExistente()
        {
            PedidoVenta v_pedido = Obtener(4);
            Preparar(v_pedido.Lineas.Single(l => l.Articulo.Codigo == "ART1"), 4m);
            Ejecutar("UPDATE erp.ggalbcab SET bultos = 3 WHERE n_albaran = 1");

            // The weight adds the note's; packages and labels are the note's.
            ConfirmacionDatosEnvio v_datos = UtilidadesBd.Ejecutar(conexion, t => ConfirmacionDatosEnvio.Obtener(t, "G1", "01", v_pedido, "AV", 1, new Bulto[0]));
            // The package count of 3 set on the note just above is what both packages and labels
            // report here.
            Assert.Equal("T02|V3|8|3|3", string.Join("|", v_datos.GGMENVIO_COD, v_datos.GGVEHICULO_COD, (int)v_datos.Peso, v_datos.Bultos, v_datos.Etiquetas));

            Etiqueta v_etiqueta = conector.Ejecutar(c => Etiqueta.Obtener(c, empresa, v_pedido, "AV", 1));
            Assert.Equal("8|3|3", string.Join("|", (int)v_etiqueta.Peso, v_etiqueta.Bultos, v_etiqueta.Etiquetas));

            // Labels follow the package count until they are set.
            v_etiqueta.Bultos = 5;
            Assert.Equal(5, v_etiqueta.Etiquetas);
            // Setting the labels through the controller pins them, so a later package count no
            // longer changes them.
            new ControladorEtiqueta(v_etiqueta).Etiquetas = 3;
            v_etiqueta.Bultos = 6;
            Assert.Equal(3, v_etiqueta.Etiquetas);
            // The clone does not keep the pinned labels: its labels follow its package count
            // again.
            Etiqueta v_copia = v_etiqueta.Clone();
            v_copia.Bultos = 7;
            Assert.Equal(7, v_copia.Etiquetas);
        }
    }
}
