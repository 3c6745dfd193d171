/*
 * Drives the package-selection dialog and the shipping-confirmation dialog through Guion, whose
 * queued steps answer each new modal form in the order it appears. Each test then checks the
 * dialog result, the out values, the form texts Guion recorded, the rows written to the database
 * and the lines of the spool file. Pedido and Bultos rebuild the same order PV/1 and package list
 * for every test. Bloquea holds the order lines, so generation waits with its progress dialog
 * shown until a step disposes the lock.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dalrazo.Datos.Logica;
using Dalrazo.Windows.Forms;
using Npgsql;
using Xunit;
using UtilidadesBd = Dalrazo.Datos.Dac.UtilidadesBd;
using Bulto = Dalrazo.Rf.Expedicion.FormularioSeleccionBulto.Bulto;

namespace Dalrazo.Rf.Expedicion.Tests
{
    /// <summary>
    /// The package dialog and the shipping-data confirmation with its lists, progress dialog
    /// and printing, driven as a user would.
    /// </summary>
    public class DialogosTests : Entorno
    {
        /// <summary>
        /// Its file name differs from PantallaTests' spool, so each test class reads only the jobs
        /// it produced.
        /// </summary>
        private readonly string spool = Path.Combine(Path.GetTempPath(), "dalrazo-spool-dialogos.txt");

        public DialogosTests()
        {
            // File.Delete does nothing when the file is absent. Deleting it here lets
            // AssertSinAlbaran treat any existing file as printing done by the current test.
            File.Delete(spool);
            // Set for the process before any dialog opens, so the print calls made during this
            // test write to this class's file.
            Environment.SetEnvironmentVariable("DALRAZO_SPOOL", spool);
        }

        #region Bultos

        [Fact]
        public void SelecAnadeAlBultoElegidoYDetalleMuestraSuContenido()
        {
            PedidoVenta v_pedido = Pedido(4);
            // Filled by the second step, which runs on the detail form, and checked after the
            // Guion is disposed.
            string v_detalle = null;
            // The list's first step is still inside Pulsar while the detail form is open, so Guion
            // hands the second step to the detail form. Once that form closes and the first step
            // returns, the third step selects package 1 on the list.
            using (var g = new Guion(
                f => { Marca(f, "1"); Guion.Pulsar(f, "Detalle"); },
                f => { v_detalle = Filas(f); f.Close(); },
                f => { Marca(f, "1"); Guion.Pulsar(f, "Selec."); }))
            {
                // Selecting package 1 gives back its type and number through the out values.
                Assert.Equal(DialogResult.OK, AbrirBultos(Bultos(v_pedido), v_pedido, out string v_tipo, out int? v_n_bulto));
                Assert.Equal(new object[] { "EUR", 1 }, new object[] { v_tipo, v_n_bulto });
            }
            // Only package 1's two contents appear, not package 2's ART1: cells are joined by
            // spaces and rows by " / ".
            Assert.Equal("ART1 Tornillo 6 mm 12 / ART2 Pintura blanca 5 L 4", v_detalle);
        }

        [Fact]
        public void NuevoPideElTipoDePaleYNingunoLoDejaFuera()
        {
            PedidoVenta v_pedido = Pedido(4);
            // Nuevo opens a pallet-type list, answered with CAJ. The chosen type comes back with
            // no package number.
            using (var g = new Guion(Guion.Pulsa("Nuevo"), Guion.Elige("CAJ")))
            {
                Assert.Equal(DialogResult.OK, AbrirBultos(Bultos(v_pedido), v_pedido, out string v_tipo, out int? v_n_bulto));
                Assert.Equal(new object[] { "CAJ", null }, new object[] { v_tipo, v_n_bulto });
            }
            // Ninguno still answers OK, but both out values come back null even though AbrirBultos
            // passed EUR in.
            using (var g = new Guion(Guion.Pulsa("Ninguno")))
            {
                Assert.Equal(DialogResult.OK, AbrirBultos(Bultos(v_pedido), v_pedido, out string v_tipo, out int? v_n_bulto));
                Assert.Equal(new object[] { null, null }, new object[] { v_tipo, v_n_bulto });
            }
        }

        [Fact]
        public void SelecYDetalleSinBultoElegidoLoPiden()
        {
            // With an empty package array, Selec. and Detalle each raise the same warning, each
            // dismissed with Aceptar. Ninguno then closes the dialog.
            using (var g = new Guion(Guion.Pulsa("Selec."), Guion.Pulsa("Aceptar"), Guion.Pulsa("Detalle"), Guion.Pulsa("Aceptar"), Guion.Pulsa("Ninguno")))
            {
                AbrirBultos(new Bulto[0], Pedido(4), out string v_tipo, out int? v_n_bulto);
                // Each recorded text is the form title followed by its labels, joined with " | ".
                // The suffix match therefore counts exactly the two warnings, one per button.
                Assert.Equal(2, g.Mensajes.Count(m => m.EndsWith("| Debe seleccionar un bulto primero.")));
            }
        }

        #endregion

        #region Confirmación, generación e impresión

        [Fact]
        public void ConfirmarConTransportistaYVehiculoDeLasListasGeneraElAlbaranYLoImprime()
        {
            // The lock is taken before the confirmation opens, so generation stops at the progress
            // dialog. The step after botonContinuar releases it, and the final Aceptar dismisses
            // the success message.
            using (var v_bloqueo = Bloquea())
            using (var g = new Guion(
                f => Guion.Pulsar(f, "botonGGMENVIO"), Guion.Elige("T02"),
                f => Guion.Pulsar(f, "botonGGVEHICULO"), Guion.Elige("V3"),
                f => Guion.Pulsar(f, "botonContinuar"), f => v_bloqueo.Dispose(), Guion.Pulsa("Aceptar")))
            {
                Assert.Equal(DialogResult.OK, AbrirConfirmacion(Pedido(4)));
                Assert.Contains(g.Mensajes, m => m.EndsWith("| " + Mensajes.AlbaranGenerado));
            }
            // One string holds the header's type/number, state, carrier, vehicle, weight and
            // package count, followed by each package content as number:units ordered by package
            // and line. "1:12 1:4 2:12" matches the three Bultos entries.
            Assert.Equal("AV/2 C T02 V3 32.8 2 1:12 1:4 2:12", Valor(@"SELECT ggalbtip_cod || '/' || n_albaran || ' ' || estado || ' ' || ggmenvio_cod || ' ' || ggvehiculo_cod
                || ' ' || peso || ' ' || bultos || (SELECT string_agg(' ' || n_bulto || ':' || c_uni1, '' ORDER BY n_bulto, n_lin) FROM erp.ggalbbulcon WHERE alb_id = c.id)
                FROM erp.ggalbcab c WHERE ped_id = 1"));
            // Continuing without the print button produces only the delivery-note job.
            Assert.Equal(new[] { "ALBARAN\tALB_VENTA\tIMP_ALBARANES\tAV\t2" }, File.ReadAllLines(spool));
        }

        [Fact]
        public void CodigosTecleadosSeCompruebanEImprimirTambienImprimeLasEtiquetas()
        {
            // The typed carrier T09 is rejected with a message. The next step retypes valid codes
            // and presses botonImprimir, which waits on the lock until the following step releases
            // it.
            using (var v_bloqueo = Bloquea())
            using (var g = new Guion(
                f => Guion.Teclea(f, "textoGGMENVIO_COD", "T09"), Guion.Pulsa("Aceptar"),
                f => { Guion.Teclea(f, "textoGGMENVIO_COD", "T02"); Guion.Teclea(f, "textoGGVEHICULO_COD", "V3"); Guion.Pulsar(f, "botonImprimir"); },
                f => v_bloqueo.Dispose(), Guion.Pulsa("Aceptar")))
            {
                AbrirConfirmacion(Pedido(4));
                Assert.Contains(g.Mensajes, m => m.EndsWith("| El transportista indicado no existe"));
            }
            // Only the corrected codes reach the header.
            Assert.Equal("T02 V3", Valor("SELECT ggmenvio_cod || ' ' || ggvehiculo_cod FROM erp.ggalbcab WHERE ped_id = 1"));
            // Printing from the dialog adds a label job after the delivery-note job.
            Assert.Equal(new[] { "ALBARAN\tALB_VENTA\tIMP_ALBARANES\tAV\t2", "ETIQUETA\tETI_ALBARAN\tIMP_ETIQUETAS\tAV\t2" }, File.ReadAllLines(spool));
        }

        [Fact]
        public void CancelarEnElProgresoEsperaYDeshaceElAlbaran()
        {
            // Cancelar is pressed on the progress dialog while the lock still holds. The lock is
            // released afterwards so the waiting generation can end and be undone.
            using (var v_bloqueo = Bloquea())
            using (var g = new Guion(
                f => Guion.Pulsar(f, "botonContinuar"),
                f => { Guion.Pulsar(f, "Cancelar"); v_bloqueo.Dispose(); },
                Guion.Pulsa("Aceptar"), f => f.Close()))
            {
                // The dialog stays open after the cancellation; closed, it answers Cancel.
                Assert.Equal(DialogResult.Cancel, AbrirConfirmacion(Pedido(4)));
                Assert.Contains(g.Mensajes, m => m.EndsWith("| " + Mensajes.GeneracionCancelada));
            }
            // Besides the header count, this checks that the served quantities are back to zero
            // and that nothing was spooled.
            AssertSinAlbaran();
        }

        [Fact]
        public void UnErrorDeLaBaseDeDatosDeshaceElAlbaranYSeMuestra()
        {
            // Line 2 asks for more than lot L002 holds (12): ENTREGA_LOTE refuses it after the header
            // and line 1 were written.
            using (var v_bloqueo = Bloquea())
            using (var g = new Guion(
                f => Guion.Pulsar(f, "botonContinuar"), f => v_bloqueo.Dispose(), Guion.Pulsa("Aceptar"), f => f.Close()))
            {
                Assert.Equal(DialogResult.Cancel, AbrirConfirmacion(Pedido(20)));
                // The expected text is the ErrorGenerandoAlbaran format filled with a line break
                // and the database's message.
                string v_error = string.Format(Mensajes.ErrorGenerandoAlbaran, Environment.NewLine, "No hay existencias suficientes del lote L002 en la ubicación A-01");
                Assert.Contains(g.Mensajes, m => m.EndsWith("| " + v_error));
            }
            AssertSinAlbaran();
        }

        #endregion

        #region Ayudas

        /// <summary>
        /// PV/1 with line 1 (24 ART1) prepared and p_lote2 units of line 2 (ART2) from A-01/L002.
        /// </summary>
        private PedidoVenta Pedido(decimal p_lote2)
        {
            PedidoVenta v_pedido = PedidoVenta.Obtener(conector, empresa, "PV", 1);
            ((DetalleUbicacionVentas)v_pedido.Lineas[0].DetalleUbicaciones.Single()).CantidadPreparada = 24;
            ((DetalleUbicacionVentas)v_pedido.Lineas[1].DetalleUbicaciones.First(d => d.Lote.Codigo == "L002")).CantidadPreparada = p_lote2;
            return v_pedido;
        }

        /// <summary>
        /// Package 1 (EUR): 12 ART1 and 4 ART2; package 2 (AME): 12 ART1.
        /// </summary>
        private static Bulto[] Bultos(PedidoVenta p_pedido)
        {
            LineaPedidoVenta l1 = p_pedido.Lineas[0], l2 = p_pedido.Lineas[1];
            // ART1's 24 prepared units are split 12 + 12 across packages 1 and 2. Package 1 also
            // holds the 4 ART2 units.
            return new[] { new Bulto(1, "EUR", "ART1", l1.Articulo.Descripcion, 12, l1), new Bulto(1, "EUR", "ART2", l2.Articulo.Descripcion, 4, l2), new Bulto(2, "AME", "ART1", l1.Articulo.Descripcion, 12, l1) };
        }

        private DialogResult AbrirBultos(Bulto[] p_bultos, PedidoVenta p_pedido, out string p_tipo, out int? p_n_bulto)
        {
            // p_tipo goes in by ref, starting at EUR. The Ninguno test shows it can come back
            // null.
            p_tipo = "EUR";
            return FormularioSeleccionBulto.Abrir(null, conexion, "G1", "01", p_bultos, p_pedido, p_pedido.Lineas[0], ref p_tipo, out p_n_bulto);
        }

        /// <summary>
        /// The confirmation as the shipping screen opens it (packages of Bultos), printing through its
        /// print methods.
        /// </summary>
        private DialogResult AbrirConfirmacion(PedidoVenta p_pedido)
        {
            Bulto[] v_bultos = Bultos(p_pedido);
            // The dialog's defaults come from ConfirmacionDatosEnvio.Obtener, run through
            // UtilidadesBd.Ejecutar on the test connection with the same package array the dialog
            // receives.
            var v_datos = UtilidadesBd.Ejecutar(conexion, t => ConfirmacionDatosEnvio.Obtener(t, "G1", "01", p_pedido, null, null, v_bultos));
            // The shipping screen is created only to lend its ImprimirAlbaran and ImprimirEtiqueta
            // methods. The using disposes it after the dialog returns.
            using (var v_expedicion = new FormularioExpedicion("Expedición", null, conector, empresa))
                return FormularioConfirmacionDatosEnvio.Abrir(null, conexion, empresa, p_pedido, null, null, v_expedicion.ImprimirAlbaran, v_expedicion.ImprimirEtiqueta,
                    v_datos.GGMENVIO_COD, v_datos.GGVEHICULO_COD, 2, v_datos.Peso, v_datos.Etiquetas, v_bultos, DateTime.Today);
        }

        private void AssertSinAlbaran()
        {
            // No header for PV/1, served quantities summing to zero and no spool file together
            // show that generation was undone and nothing was printed.
            Assert.Equal(0L, Valor("SELECT count(*) FROM erp.ggalbcab WHERE ped_id = 1"));
            Assert.Equal(0m, Valor("SELECT sum(c_serv1) FROM erp.ggpedlin WHERE ped_id = 1"));
            Assert.False(File.Exists(spool));
        }

        private static void Marca(Form f, string p_valor)
        {
            // Takes the first grid of the form and matches column 0, where the package number is
            // compared as text.
            Guion.Marca(Guion.Buscar<DataGridView>(f).First(), 0, p_valor);
        }

        private static string Filas(Form f)
        {
            // Uses FormattedValue, so each cell appears as the grid displays it.
            return string.Join(" / ", Guion.Buscar<DataGridView>(f).First().Rows.Cast<DataGridViewRow>()
                .Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue))));
        }

        #endregion
    }
}
