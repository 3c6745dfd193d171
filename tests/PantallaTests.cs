/*
 * Opens the whole shipping module through ModuloExpedicion.Ejecutar. Pantalla queues a first Guion
 * step that drives the main screen and then closes it, followed by steps that answer, in order,
 * each dialog the screen opens. Helpers such as Carga, Lee, Prepara and Pulsar block inside the
 * screen step while their modal form is answered by a later step. Values read from the screen are
 * captured in locals and asserted after the module returns. Each test starts with reloaded sample
 * data, a deleted spool file and the package screen switched off; some tests then change
 * parameters or rows before driving.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dalrazo.Rf.Objetos;
using Dalrazo.Windows.Forms;
using Npgsql;
using Xunit;

namespace Dalrazo.Rf.Expedicion.Tests
{
    /// <summary>
    /// The shipping screen opened as the host opens it, driven as a user would:
    /// orders typed and loaded, lines prepared in the location/lot dialog or by reading codes, confirmed
    /// and printed. Without the package screen, which DialogosTests drives.
    /// </summary>
    public class PantallaTests : Entorno
    {
        /// <summary>
        /// Its file name differs from DialogosTests' spool.
        /// </summary>
        private readonly string spool = Path.Combine(Path.GetTempPath(), "dalrazo-spool-pantalla.txt");
        /// <summary>
        /// Today's date in the same day/month/year form as the screen's date label.
        /// </summary>
        private readonly string hoy = DateTime.Today.ToString("dd/MM/yyyy");

        public PantallaTests()
        {
            File.Delete(spool);
            Environment.SetEnvironmentVariable("DALRAZO_SPOOL", spool);
            // Every test here runs without the package screen; only the package-screen test sets
            // it back to S.
            Parametro("PDA_PANTALLA_BULTOS", "N");
        }

        [Fact]
        public void AbreConElTituloDeSusPromptsYLaFechaDeHoyQueIndicarFechaNOculta()
        {
            // Renaming this prompt lets the title check show that the window text follows the
            // prompt row.
            Ejecutar("UPDATE erp.prompt SET texto = 'Salidas' WHERE formato = 'PDA_EXPEDICION' AND item = 'prompt90'");
            string v_pantalla = null;
            // Title, date label and date-panel visibility are combined into one string.
            Pantalla(f => v_pantalla = f.Text + " " + Hijo<Label>(f, "textoFecha").Text + " " + Hijo<Control>(f, "panelFecha").Visible);
            Assert.Equal("Salidas " + hoy + " True", v_pantalla);

            // With this parameter at N, the date panel is expected to be hidden.
            Parametro("PDA_EXPEDICION_INDICAR_FECHA", "N");
            Pantalla(f => v_pantalla = Hijo<Control>(f, "panelFecha").Visible.ToString());
            Assert.Equal("False", v_pantalla);
        }

        [Fact]
        public void PedidoDesconocidoOHistoricoSeRechazanYElDeObservacionesSeCargaColoreado()
        {
            // ART1 available 10: less than PV/3's 12 and PV/1's 24 pending; ART3 none; ART2 54.
            Ejecutar("UPDATE erp.gaexist SET c_reserv1 = 230 WHERE gaart_cod = 'ART1'");
            string v_colores = null;
            // Each row becomes its article code plus its back color's Name. Color.Name gives hex
            // ARGB text for an unnamed color and "0" for an unset one.
            Func<Form, string> v_filas = f => string.Join(" / ", Filas(f, "tablaLineas").Select(r => r.Cells[0].Value + " " + r.DefaultCellStyle.BackColor.Name));
            // PV/9 and PV/2 each raise one message, while PV/3 and PV/1 load. Mensajes[0] is the
            // screen itself, so entries 1 to 3 are the three forms answered by the queued Aceptar
            // steps.
            Guion g = Pantalla(f =>
                {
                    Carga(f, "PV", "9");
                    Carga(f, "PV", "2");
                    Carga(f, "PV", "3");
                    v_colores = v_filas(f);
                    Carga(f, "PV", "1");
                    v_colores += " // " + v_filas(f);
                },
                Guion.Pulsa("Aceptar"), Guion.Pulsa("Aceptar"), Guion.Pulsa("Aceptar"));
            Assert.EndsWith("| " + string.Format(Recursos.ErrorPedidoNoEncontrado, "PV", 9), g.Mensajes[1]);
            Assert.EndsWith("| " + Recursos.ErrorPedidoHistorico, g.Mensajes[2]);
            Assert.EndsWith("| Entregar por la mañana", g.Mensajes[3]);
            // After PV/3, ART3 and ART1 are colored. After PV/1, ART1 keeps the same color and
            // ART2 has none.
            Assert.Equal("ART3 ffea5656 / ART1 ffffd800 // ART1 ffffd800 / ART2 0", v_colores);
        }

        [Fact]
        public void DatosDeEnvioAlCargarSalenDelPedidoSeCompruebanSeGuardanYCancelarNoLoCarga()
        {
            // With this parameter at S, loading an order opens the shipping-data dialog first.
            Parametro("PDA_EXPED_PREGUNTA_ENVIO_INI", "S");
            string v_dialogo = null, v_cancelado = null, v_cargado = null;
            // PV/4's dialog is cancelled, leaving the lines grid empty. PV/1's dialog accepts new
            // codes, and its lines then load.
            Guion g = Pantalla(f => { Carga(f, "PV", "4"); v_cancelado = Lineas(f); Carga(f, "PV", "1"); v_cargado = Lineas(f); },
                f =>
                {
                    // Gathers, in control order, the texts of controls named texto* or etiqueta*:
                    // the order's carrier and vehicle codes with their descriptions.
                    v_dialogo = string.Join(" ", Guion.Buscar<Control>(f).Where(c => c.Name.StartsWith("texto") || c.Name.StartsWith("etiqueta")).Select(c => c.Text));
                    Guion.Pulsar(f, "Cancelar");
                },
                f =>
                {
                    // Checking T09 shows a message box inside Teclea. The last queued Aceptar
                    // answers it, and this step then carries on typing T01.
                    Guion.Teclea(f, "textoGGMENVIO_COD", "T09");
                    Guion.Teclea(f, "textoGGMENVIO_COD", "T01");
                    Guion.Teclea(f, "textoGGVEHICULO_COD", "V2");
                    Guion.Pulsar(f, "Aceptar");
                },
                Guion.Pulsa("Aceptar"));
            Assert.Equal("T02 Mensajería Norte V3 Moto 3456-MNP", v_dialogo);
            Assert.Equal("", v_cancelado);
            // Entries 1 and 2 are the two shipping-data dialogs, so entry 3 is the T09 message.
            Assert.EndsWith("| El transportista indicado no existe", g.Mensajes[3]);
            Assert.Equal("ART1 24 0 / ART2 12 0", v_cargado);
            // Ordered by n_pedido, PV/1 stores the accepted T01 V2, and the cancelled PV/4 keeps
            // T02 V3.
            Assert.Equal("T01 V2 / T02 V3", Valor("SELECT string_agg(ggmenvio_cod || ' ' || ggvehiculo_cod, ' / ' ORDER BY n_pedido) FROM erp.ggpedcab WHERE n_pedido IN (1, 4)"));
        }

        [Fact]
        public void AlbaranAbiertoSeContinuaConSuFechaYUnoNuevoTomaHoyOElDiaElegido()
        {
            // The expected date of the open delivery note, formatted as the screen label shows it.
            string v_20mayo = new DateTime(2024, 5, 20).ToString("dd/MM/yyyy"), v_continuado = null, v_nuevo = null;
            Func<Form, string> v_albaran = f => Hijo<Label>(f, "etiquetaAlbaran").Text + " " + Hijo<Label>(f, "textoFecha").Text + " " + Hijo<Button>(f, "botonFecha").Enabled;
            // The first PV/4 load asks which note to use, and its step presses the button
            // captioned with the open note. The second load presses Nuevo, and botonFecha then
            // opens a picker that is set three days ahead.
            Guion g = Pantalla(f =>
                {
                    Carga(f, "PV", "4");
                    v_continuado = v_albaran(f);
                    Carga(f, "PV", "4");
                    Guion.Pulsar(f, "botonFecha");
                    v_nuevo = v_albaran(f);
                },
                Guion.Pulsa("AV/1 " + v_20mayo + " A"), Guion.Pulsa("Nuevo"),
                f => { Guion.Buscar<DateTimePicker>(f).Single().Value = DateTime.Today.AddDays(3); Guion.Pulsar(f, "Aceptar"); });
            // Continuing a note keeps its date and disables the date button; a new note shows the
            // picked date with the button enabled.
            Assert.Equal("Albarán: AV/1 " + v_20mayo + " False", v_continuado);
            Assert.Equal("Albarán: nuevo " + DateTime.Today.AddDays(3).ToString("dd/MM/yyyy") + " True", v_nuevo);
        }

        [Fact]
        public void DialogoDeUbicacionesRechazaMasQueElStockGuardaLoAceptadoYCancelarNoCambiaNada()
        {
            string v_aceptado = null, v_cancelado = null;
            // Preparar opens the location dialog twice. In the first, 50 for L002 is refused with
            // a message that the next queued Aceptar answers, and then 10 is accepted. In the
            // second, 3 for L001 is typed and discarded by Cancelar.
            Guion g = Pantalla(f =>
                {
                    Carga(f, "PV", "1");
                    Marca(f, "tablaLineas", 0, "ART2");
                    Guion.Pulsar(f, "Preparar");
                    v_aceptado = Lineas(f);
                    Guion.Pulsar(f, "Preparar");
                    v_cancelado = Lineas(f);
                },
                f =>
                {
                    Lote(f, "L002", "50");
                    Guion.Pulsar(f, "Aceptar");
                    Lote(f, "L002", "10");
                    Guion.Pulsar(f, "Aceptar");
                },
                Guion.Pulsa("Aceptar"),
                f => { Lote(f, "L001", "3"); Guion.Pulsar(f, "Cancelar"); });
            // Entry 1 is the location dialog itself: its title followed by its labels.
            Assert.StartsWith("Ubicaciones y lotes |", g.Mensajes[1]);
            Assert.EndsWith("| " + Mensajes.ErrorCantidadPreparadaSuperaDisponible, g.Mensajes[2]);
            // ART2 now shows 10 prepared out of 12 pending; the cancelled dialog leaves this
            // unchanged.
            Assert.Equal("ART1 24 0 / ART2 12 10", v_aceptado);
            Assert.Equal(v_aceptado, v_cancelado);
        }

        [Fact]
        public void ConLotesNegativosElDialogoAceptaMasQueElStock()
        {
            // With negative lots allowed, 50 from L002 passes the stock check. The question box
            // that follows is answered No, and the line still shows 50.
            Ejecutar("UPDATE erp.param_emp SET valor = 'S' WHERE nombre = 'PDA_PERMITE_LOTES_NEGATIVOS'");
            string v_lineas = null;
            Pantalla(f => { Carga(f, "PV", "1"); Marca(f, "tablaLineas", 0, "ART2"); Guion.Pulsar(f, "Preparar"); v_lineas = Lineas(f); },
                f => { Lote(f, "L002", "50"); Guion.Pulsar(f, "Aceptar"); }, Guion.Pulsa("No"));
            Assert.Equal("ART1 24 0 / ART2 12 50", v_lineas);
        }

        [Fact]
        public void LecturaGs1AbreElDialogoEnSuLoteConSuCantidadQueSeCompruebaYUnLoteDesconocidoSeAvisa()
        {
            string v_fila = null, v_lineas = null;
            Guion g = Pantalla(f =>
                {
                    Carga(f, "PV", "1");
                    // (240), (10) and (37) are the GS1 application identifiers for additional
                    // product identification, batch/lot and count. Reading 5 opens the dialog on
                    // lot L002 with 5 already typed.
                    Lee(f, "(240)ART2(10)L002(37)5");
                    // Reading 50 for the same lot is refused with the stock message, recorded as
                    // entry 2. The line stays at 5, as v_lineas shows.
                    Lee(f, "(240)ART2(10)L002(37)50");
                    v_lineas = Lineas(f);
                    // An unknown lot raises a notice, recorded as entry 4. The remaining queued
                    // steps answer the forms left open, in order.
                    Lee(f, "(240)ART2(10)L999");
                },
                f =>
                {
                    // Captures the first four cell values of the current row plus the quantity
                    // box, to show where the dialog opened and what it prefilled.
                    v_fila = string.Join(" ", Hijo<DataGridView>(f, "tablaDetalles").CurrentRow.Cells.Cast<DataGridViewCell>().Take(4).Select(c => c.Value)) + " " + Hijo<TextBox>(f, "textoCantidad").Text;
                    Guion.Pulsar(f, "Aceptar");
                },
                Guion.Pulsa("Aceptar"), Guion.Pulsa("Aceptar"), Guion.Pulsa("Aceptar"), Guion.Pulsa("Cancelar"));
            Assert.Equal("A-01 L002 12 5 5", v_fila);
            Assert.EndsWith("| " + Mensajes.ErrorCantidadPreparadaSuperaDisponible, g.Mensajes[2]);
            Assert.Equal("ART1 24 0 / ART2 12 5", v_lineas);
            Assert.EndsWith("| No existe el lote L999", g.Mensajes[4]);
        }

        [Fact]
        public void LaSegundaUnidadTecleadaLlegaALaLineaDelAlbaranYASuLote()
        {
            NpgsqlConnection v_bloqueo = null;
            // The lock is taken after preparing and before Confirmar, so generation waits at the
            // progress dialog until the third step releases it.
            Pantalla(f => { Carga(f, "PV", "1"); Marca(f, "tablaLineas", 0, "ART2"); Guion.Pulsar(f, "Preparar"); v_bloqueo = Bloquea(); Guion.Pulsar(f, "Confirmar"); },
                f => { Lote(f, "L001", "8"); Hijo<TextBox>(f, "textoCantidad2").Text = "1"; Guion.Pulsar(f, "Aceptar"); },
                f => v_bloqueo.Dispose(), Guion.Pulsa("Aceptar"));
            // Both the note line and its lot row are expected to carry 8 and 1 in their two unit
            // columns.
            Assert.Equal("8 1 / 8 1", Valor(@"SELECT l.c_uni1 || ' ' || l.c_uni2 || ' / ' || o.c_uni1 || ' ' || o.c_uni2 FROM erp.ggalblin l
                JOIN erp.ggalblot o ON o.alb_id = l.alb_id AND o.n_lin = l.n_lin JOIN erp.ggalbcab c ON c.id = l.alb_id WHERE c.ped_id = 1"));
        }

        [Fact]
        public void CantidadDeUnaReferenciaLeidaSeRechazaSobreElStockCuandoControlExistenciasDiceSOSinExistencias()
        {
            string v_lineas = null;
            Guion g = Pantalla(f =>
                {
                    Carga(f, "PV", "1");
                    Lee(f, "ART1");
                    // 300 is refused with the stock message, recorded as entry 1, and then 20 is
                    // accepted.
                    Prepara(f, "300");
                    Prepara(f, "20");
                    v_lineas = Lineas(f);
                    // Zeroing ART2's stock before reloading PV/1 makes the 5 fail with the
                    // no-stock message instead.
                    Ejecutar("UPDATE erp.gaexist SET c_stock1 = 0 WHERE gaart_cod = 'ART2'");
                    Carga(f, "PV", "1");
                    Lee(f, "ART2");
                    Prepara(f, "5");
                },
                Guion.Pulsa("Aceptar"), Guion.Pulsa("Aceptar"));
            Assert.EndsWith("| " + Mensajes.ErrorCantidadPreparadaSuperaDisponible, g.Mensajes[1]);
            Assert.Equal("ART1 24 20 / ART2 12 0", v_lineas);
            Assert.EndsWith("| El artículo ART2 no tiene existencias en ninguna ubicación.", g.Mensajes[2]);
        }

        [Fact]
        public void ConPantallaDeBultosNuevoAbreUnoSelecLeAnadeLaLineaYLaConfirmacionLosCuenta()
        {
            Parametro("PDA_PANTALLA_BULTOS", "S");
            string v_bultos = null;
            NpgsqlConnection v_bloqueo = null;
            // ART1 is fully prepared and ART2 is read as 5 from L001. Confirmar then opens the
            // package screen: Nuevo with pallet EUR, an Aceptar, and package 1 marked in tabla1
            // and selected. The confirmation follows with its progress dialog and final message.
            Pantalla(f => { Carga(f, "PV", "1"); Lee(f, "ART1"); Prepara(f, "24"); Lee(f, "(240)ART2(10)L001(37)5"); Guion.Pulsar(f, "Confirmar"); },
                Guion.Pulsa("Nuevo"), Guion.Elige("EUR"), Guion.Pulsa("Aceptar"), f => { Marca(f, "tabla1", 0, "1"); Guion.Pulsar(f, "Selec."); },
                f => { v_bultos = Hijo<TextBox>(f, "textoBultos").Text; v_bloqueo = Bloquea(); Guion.Pulsar(f, "botonContinuar"); },
                f => v_bloqueo.Dispose(), Guion.Pulsa("Aceptar"));
            Assert.Equal("1", v_bultos);
            // Both content rows belong to package 1 of type EUR: 24 ART1 and 5 ART2.
            Assert.Equal("1 EUR 24 / 1 EUR 5", Valor(@"SELECT string_agg(b.n_bulto || ' ' || b.gvpalletip_cod || ' ' || k.c_uni1, ' / ' ORDER BY b.n_bulto, k.n_lin)
                FROM erp.ggalbbul b JOIN erp.ggalbbulcon k ON k.alb_id = b.alb_id AND k.n_bulto = b.n_bulto JOIN erp.ggalbcab c ON c.id = b.alb_id WHERE c.ped_id = 1"));
        }

        [Fact]
        public void PrepararMasDeLoPendienteAumentaLaLineaDelPedidoAServidoMasPreparado()
        {
            // 30 is prepared on PV/4's ART1 line. Nuevo answers the note question, and Sí answers
            // the next question box.
            Pantalla(f => { Carga(f, "PV", "4"); Lee(f, "ART1"); Prepara(f, "30"); }, Guion.Pulsa("Nuevo"), Guion.Pulsa("Sí"));
            Assert.Equal(42m, Valor("SELECT c_uni1 FROM erp.ggpedlin WHERE ped_id = 4 AND n_lin = 1"));
        }

        [Theory]
        [InlineData("S", 1)]
        [InlineData("N", 0)]
        public void ConfirmarSinPrepararSeRechazaYSinPantallaDeBultosGeneraElAlbaranAlMomento(string p_imprimir, int p_trabajos)
        {
            // S yields one spool job and N none, as p_trabajos expects.
            Parametro("SGA_IMPRIMIR_ALB_CONFIRMAR", p_imprimir);
            string v_lineas = null;
            NpgsqlConnection v_bloqueo = null;
            Guion g = Pantalla(f =>
                {
                    Carga(f, "PV", "1");
                    // Confirming before anything is prepared gives the message recorded as entry
                    // 1.
                    Guion.Pulsar(f, "Confirmar");
                    Lee(f, "ART1");
                    Prepara(f, "24");
                    v_bloqueo = Bloquea();
                    Guion.Pulsar(f, "Confirmar");
                    v_lineas = Lineas(f);
                },
                Guion.Pulsa("Aceptar"), f => v_bloqueo.Dispose(), Guion.Pulsa("Aceptar"));
            Assert.EndsWith("| Debe preparar el pedido antes de confirmarlo.", g.Mensajes[1]);
            Assert.EndsWith("| " + Mensajes.AlbaranGenerado, g.Mensajes[3]);
            // After generation, the lines grid is empty.
            Assert.Equal("", v_lineas);
            Assert.Equal("AV/2 C T01 24", Valor(@"SELECT c.ggalbtip_cod || '/' || c.n_albaran || ' ' || c.estado || ' ' || c.ggmenvio_cod || ' ' || l.c_serv1
                FROM erp.ggalbcab c JOIN erp.ggpedlin l ON l.ped_id = c.ped_id AND l.n_lin = 1 WHERE c.ped_id = 1"));
            // Counts spool lines, treating a missing file as zero jobs.
            Assert.Equal(p_trabajos, File.Exists(spool) ? File.ReadAllLines(spool).Length : 0);
        }

        [Fact]
        public void CancelarEnElProgresoConservaElPedidoPreparado()
        {
            NpgsqlConnection v_bloqueo = null;
            string v_lineas = null;
            // Cancelar is pressed on the progress dialog while the lock holds, then the lock is
            // released. Afterwards the screen still shows ART1 with 24 prepared.
            Guion g = Pantalla(f => { Carga(f, "PV", "1"); Lee(f, "ART1"); Prepara(f, "24"); v_bloqueo = Bloquea(); Guion.Pulsar(f, "Confirmar"); v_lineas = Lineas(f); },
                f => { Guion.Pulsar(f, "Cancelar"); v_bloqueo.Dispose(); }, Guion.Pulsa("Aceptar"));
            Assert.EndsWith("| " + Mensajes.GeneracionCancelada, g.Mensajes[2]);
            Assert.Equal("ART1 24 24 / ART2 12 0", v_lineas);
        }

        [Fact]
        public void ConLineasPendientesPreguntaSiDejarlasHistoricasYConPPreguntaSiImprimir()
        {
            Parametro("PDA_PREGUNTA_GGPEDLIN_HIST_SN", "S");
            Parametro("PDA_PREGUNTA_GGPEDLIN_HIST_DEF", "");
            // P makes printing depend on a question, recorded as entry 3.
            Parametro("SGA_IMPRIMIR_ALB_CONFIRMAR", "P");
            NpgsqlConnection v_bloqueo = null;
            string v_defecto = null;
            // The steps release the lock on the progress dialog, read the history question's
            // accept button before pressing Si, answer the print question with Sí, and dismiss the
            // final message.
            Guion g = Pantalla(f => { Carga(f, "PV", "1"); Lee(f, "ART1"); Prepara(f, "24"); v_bloqueo = Bloquea(); Guion.Pulsar(f, "Confirmar"); },
                f => v_bloqueo.Dispose(), f => { v_defecto = ((Button)f.AcceptButton).Text; Guion.Pulsar(f, "Si"); }, Guion.Pulsa("Sí"), Guion.Pulsa("Aceptar"));
            // An empty default counts as "N": the question's default button is "No".
            Assert.Equal("No", v_defecto);
            Assert.EndsWith("| ¿Desea imprimir el albarán?", g.Mensajes[3]);
            // Answering Si marks the PV/1 header as historical.
            Assert.Equal("S", Valor("SELECT hist FROM erp.ggpedcab WHERE n_pedido = 1"));
            Assert.Equal(new[] { "ALBARAN\tALB_VENTA\tIMP_ALBARANES\tAV\t2" }, File.ReadAllLines(spool));
        }

        #region Ayudas

        /// <summary>
        /// Opens the screen as the host does: the first step acts on it (and closes it), the others on
        /// the dialogs it opens, in order.
        /// </summary>
        private Guion Pantalla(Action<Form> p_pantalla, params Action<Form>[] p_dialogos)
        {
            // The screen step's exception is kept and rethrown after the module returns. f.Close
            // runs even after a failure, so the screen closes and Ejecutar can return.
            Exception v_error = null;
            Action<Form> v_pantalla = f =>
            {
                try { p_pantalla(f); }
                catch (Exception v_excepcion) { v_error = v_excepcion; }
                f.Close();
            };
            // The screen step goes first so that Guion gives it the main screen, the first modal
            // form shown.
            using (Guion g = new Guion(new[] { v_pantalla }.Concat(p_dialogos).ToArray()))
            {
                // Blocks until the screen closes, while Guion's timer feeds the queued steps to
                // each form.
                new ModuloExpedicion().Ejecutar(conector, "Expedición", null, empresa, null);
                if (v_error != null) throw new Exception("En la pantalla", v_error);
                // All queued steps must have been used; a leftover step means an expected dialog
                // never appeared.
                Assert.True(g.Terminado);
                // g reaches the caller only if its Dispose, run when the using ends, finds no
                // failed step and no unanswered dialog.
                return g;
            }
        }

        private static T Hijo<T>(Form f, string p_nombre) where T : Control
        {
            // First throws when no control of that type has the name.
            return Guion.Buscar<T>(f).First(c => c.Name == p_nombre);
        }

        private static void Carga(Form f, string p_tipo, string p_numero)
        {
            Hijo<TextBox>(f, "textoTipo").Text = p_tipo;
            Hijo<TextBox>(f, "textoNumero").Text = p_numero;
            // Cargar loads the order whose type and number were just typed.
            Guion.Pulsar(f, "Cargar");
        }

        private static void Lee(Form f, string p_codigo)
        {
            Hijo<TextBox>(f, "textoReferencia").Text = p_codigo;
            // Leer handles plain references and GS1 codes typed into the same box.
            Guion.Pulsar(f, "Leer");
        }

        /// <summary>
        /// The quantity of the line read, typed on the main screen.
        /// </summary>
        private static void Prepara(Form f, string p_cantidad)
        {
            Hijo<TextBox>(f, "textoCantidad").Text = p_cantidad;
            // botonCantidad applies the typed quantity to the line just read.
            Guion.Pulsar(f, "botonCantidad");
        }

        /// <summary>
        /// In the location/lot dialog, chooses the row of the lot and types its quantity.
        /// </summary>
        private static void Lote(Form f, string p_lote, string p_cantidad)
        {
            // Lots are matched in column 1 of tablaDetalles.
            Marca(f, "tablaDetalles", 1, p_lote);
            Hijo<TextBox>(f, "textoCantidad").Text = p_cantidad;
        }

        private static DataGridViewRow[] Filas(Form f, string p_tabla)
        {
            return Hijo<DataGridView>(f, p_tabla).Rows.Cast<DataGridViewRow>().ToArray();
        }

        private static void Marca(Form f, string p_tabla, int p_columna, string p_valor)
        {
            Guion.Marca(Hijo<DataGridView>(f, p_tabla), p_columna, p_valor);
        }

        /// <summary>
        /// Article, pending and prepared quantity of each line.
        /// </summary>
        private static string Lineas(Form f)
        {
            // Columns 0, 2 and 3 give article, pending and prepared quantity; column 1 is skipped.
            return string.Join(" / ", Filas(f, "tablaLineas").Select(r => string.Join(" ", r.Cells[0].Value, r.Cells[2].Value, r.Cells[3].Value)));
        }

        #endregion
    }
}
