-- Stands in for the ERP's Oracle database contents: sample data for the shipping module.
-- Re-runnable (tests run it before each test to reset the state); plain SQL, no psql commands.
--   Company group 'G1', company '01'; warehouse '01'; units 'UD' (Unidad), 'CAJ' (Caja).
--   Articles: ART1 no lot/location control, UD / CAJ = 12 UD, 0.5 kg per UD, stock 240 (24 reserved);
--             ART2 lots and locations, UD / CAJ = 6 UD, 5.2 kg per UD, stock A-01/L001 30,
--               A-01/L002 12, A-02/L001 18 (6 reserved), A-02/L002 0;
--             ART3 no control, UD only, stock 3 all reserved: nothing available.
--   Carriers: T01 (vehicles V1, V2), T02 (V1, V3), T03 (none). Pallet types: EUR, AME, CAJ.
--   Order type PV -> delivery-note type AV (next new note: AV/2). Observation type 'EXP'.
--   Sales orders (tipo_doc 'V', type PV):
--     1  T01/V1  line 1 ART1 24 UD, line 2 ART2 12 UD, nothing served
--     2  T02/V1  line 1 ART1 12 UD fully served (no pending lines)
--     3  T01/V2  line 1 ART3 5 UD, line 2 ART1 12 UD; observations 'EXP' and 'FAC'
--     4  T02/V3  line 1 ART1 36 (12 served), line 2 ART2 6; open note AV/1 of 2024-05-20 with
--                line 1 (ART1 12 UD) in package 1 (EUR), weight 6, 1 package
--     5  T01/V1  historic, line 1 ART1 10 pending
TRUNCATE erp.param_emp, erp.prompt, erp.lista_parametros, erp.gaunitip, erp.gaart, erp.gaartuni,
  erp.gaalmnom, erp.gaexist, erp.ggmenvio, erp.ggvehiculo, erp.gvpalletip, erp.ggpedtip, erp.ggpedcab,
  erp.ggpedlin, erp.ggpedobs, erp.ggalbcab, erp.ggalblin, erp.ggalblot, erp.ggalbbul, erp.ggalbbulcon
  RESTART IDENTITY CASCADE;

INSERT INTO erp.param_emp (empgrupo_cod, emp_cod, nombre, valor) VALUES
 ('G1','01','PDA_UNIDAD2_SN','S'), ('G1','01','PDA_PANTALLA_BULTOS','S'), ('G1','01','PDA_EXPEDICION_NO_DISPO_SN','S'),
 ('G1','01','PDA_GGCLIPR_OBSTIP','EXP'), ('G1','01','PDA_CONTROL_EXISTENCIAS_SN','S'), ('G1','01','PDA_GVPALLETIP_COD','EUR'),
 ('G1','01','PDA_EXPEDICION_INDICAR_FECHA','S'), ('G1','01','PDA_EXPED_PREGUNTA_ENVIO_INI','N'),
 ('G1','01','PDA_PREGUNTA_GGPEDLIN_HIST_SN','N'), ('G1','01','PDA_PREGUNTA_GGPEDLIN_HIST_DEF','N'),
 ('G1','01','SGA_IMPRIMIR_ALB_CONFIRMAR','S'), ('G1','01','PDA_ALBARANES_OPCION','ALB_VENTA'),
 ('G1','01','PDA_ALBARANES_IMPRESORA','IMP_ALBARANES'), ('G1','01','SGA_IMPRIMIR_ETI_CONFIRMAR','S'),
 ('G1','01','PDA_ETIQUETAS_ALB_OPCION','ETI_ALBARAN'), ('G1','01','PDA_ETIQUETAS_ALB_IMPRESORA','IMP_ETIQUETAS'),
 ('G1','01','EMP_CODIGO_EAN','84'), ('G1','01','SGA_GAUNITIP_VISUAL','UNI1'), ('G1','01','PDA_GGMENVIO_DEF','T01'),
 (NULL, NULL, 'PDA_PERMITE_LOTES_NEGATIVOS', 'N');

INSERT INTO erp.prompt VALUES
 ('PDA_EXPEDICION','prompt90','Expedición'), ('PDA_EXPEDICION','prompt1','Pedido'),
 ('PDA_EXPEDICION','prompt2','Albarán'), ('PDA_EXPEDICION','prompt3','Fecha'),
 ('PDA_EXP_UBICLOTES','prompt90','Ubicaciones y lotes'), ('PDA_EXP_UBICLOTES','prompt1','Ubicación'),
 ('PDA_EXP_UBICLOTES','prompt2','Lote'),
 ('PDA_EXPE_ETIQ','prompt90','Etiquetas'), ('PDA_EXPE_ETIQ','prompt1','Transportista'),
 ('PDA_EXPE_ETIQ','prompt2','Bultos'), ('PDA_EXPE_ETIQ','prompt3','Peso'), ('PDA_EXPE_ETIQ','prompt4','Etiquetas'),
 ('PDA_EXPE_ETIQ','boton1','Continuar'), ('PDA_EXPE_ETIQ','boton2','Imprimir');

INSERT INTO erp.gaunitip VALUES ('UD','Unidad'), ('CAJ','Caja');
INSERT INTO erp.gaart (empgrupo_cod, gaart_cod, descrip, gaunitip_uni1, gaunitip_presen, control_lotes,
  control_ubicaciones, control_existencias, peso_uni1, ean) VALUES
 ('G1','ART1','Tornillo 6 mm','UD','CAJ','N','N','S',0.5,'8400000000017'),
 ('G1','ART2','Pintura blanca 5 L','UD','CAJ','S','S','S',5.2,'8400000000024'),
 ('G1','ART3','Barniz agotado','UD',NULL,'N','N','S',1,'8400000000031');
INSERT INTO erp.gaartuni VALUES ('G1','ART1','CAJ',12), ('G1','ART2','CAJ',6);

INSERT INTO erp.gaalmnom VALUES ('G1','01','Almacén central');
INSERT INTO erp.gaexist VALUES
 ('G1','ART1','01','*','*',240,24),
 ('G1','ART2','01','A-01','L001',30,0), ('G1','ART2','01','A-01','L002',12,0),
 ('G1','ART2','01','A-02','L001',18,6), ('G1','ART2','01','A-02','L002',0,0),
 ('G1','ART3','01','*','*',3,3);

INSERT INTO erp.ggmenvio VALUES ('T01','Transportes Rápidos'), ('T02','Mensajería Norte'), ('T03','Recogida en almacén');
INSERT INTO erp.ggvehiculo VALUES ('T01','V1','Furgoneta 1234-BCD'), ('T01','V2','Camión 5678-FGH'),
 ('T02','V1','Furgoneta 9012-JKL'), ('T02','V3','Moto 3456-MNP');
INSERT INTO erp.gvpalletip VALUES ('EUR','Palet europeo'), ('AME','Palet americano'), ('CAJ','Caja de cartón');

INSERT INTO erp.ggpedtip VALUES ('G1','01','V','PV','Pedido de venta','AV');
INSERT INTO erp.ggpedcab (empgrupo_cod, emp_cod, tipo_doc, ggpedtip_cod, n_pedido, f_pedido, cliente, ggmenvio_cod, ggvehiculo_cod, hist) VALUES
 ('G1','01','V','PV',1,'2024-05-15','Ferretería Sol','T01','V1','N'),
 ('G1','01','V','PV',2,'2024-05-15','Pinturas Luna','T02','V1','N'),
 ('G1','01','V','PV',3,'2024-05-16','Obras Mar','T01','V2','N'),
 ('G1','01','V','PV',4,'2024-05-17','Ferretería Sol','T02','V3','N'),
 ('G1','01','V','PV',5,'2024-05-10','Pinturas Luna','T01','V1','S');
INSERT INTO erp.ggpedlin VALUES
 (1,1,'ART1','01','Tornillo 6 mm',24,0), (1,2,'ART2','01','Pintura blanca 5 L',12,0),
 (2,1,'ART1','01','Tornillo 6 mm',12,12),
 (3,1,'ART3','01','Barniz agotado',5,0), (3,2,'ART1','01','Tornillo 6 mm',12,0),
 (4,1,'ART1','01','Tornillo 6 mm',36,12), (4,2,'ART2','01','Pintura blanca 5 L',6,0),
 (5,1,'ART1','01','Tornillo 6 mm',10,0);
INSERT INTO erp.ggpedobs VALUES (3,1,'EXP','Entregar por la mañana'), (3,2,'FAC','Enviar factura por correo');

INSERT INTO erp.ggalbcab (empgrupo_cod, emp_cod, tipo_doc, ggalbtip_cod, n_albaran, f_albaran, estado, ped_id,
  ggmenvio_cod, ggvehiculo_cod, gvpalletip_cod, peso, bultos) VALUES ('G1','01','V','AV',1,'2024-05-20','A',4,'T02','V3','EUR',6,1);
INSERT INTO erp.ggalblin VALUES (1,1,1,'ART1','01',12,1);
INSERT INTO erp.ggalbbul VALUES (1,1,'EUR');
INSERT INTO erp.ggalbbulcon VALUES (1,1,1,12);
