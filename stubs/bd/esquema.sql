-- Stands in for the ERP's Oracle database: the tables (schema erp) holding the ERP data the
-- shipping module reads and writes, plus one empty schema per Oracle package (paquetes.sql).
-- Re-runnable: drops and recreates everything.
DROP SCHEMA IF EXISTS erp, cs_accspy_pkg, param_pkg, ggmenvio_pkg, gaart_pkg, global, rf_sga_pkg CASCADE;
CREATE SCHEMA erp;
CREATE SCHEMA cs_accspy_pkg; CREATE SCHEMA param_pkg; CREATE SCHEMA ggmenvio_pkg;
CREATE SCHEMA gaart_pkg; CREATE SCHEMA global; CREATE SCHEMA rf_sga_pkg;

-- Company parameters (null group/company = general value); screen prompt texts
CREATE TABLE erp.param_emp (empgrupo_cod text, emp_cod text, nombre text NOT NULL, valor text);
CREATE TABLE erp.prompt (formato text, item text, texto text, PRIMARY KEY (formato, item));
-- Parameter lists passed to package functions by id
CREATE SEQUENCE erp.lista_parametros_id_seq;
CREATE TABLE erp.lista_parametros (id numeric NOT NULL DEFAULT nextval('erp.lista_parametros_id_seq'), nombre text NOT NULL, valor_car text,
  valor_fec timestamp, valor_num numeric);
ALTER SEQUENCE erp.lista_parametros_id_seq OWNED BY erp.lista_parametros.id;

-- Units, articles (uni1 = first unit, presen = second/presentation unit) and unit factors
CREATE TABLE erp.gaunitip (gaunitip_cod text PRIMARY KEY, descrip text);
CREATE TABLE erp.gaart (empgrupo_cod text, gaart_cod text, descrip text, gaunitip_uni1 text NOT NULL,
  gaunitip_presen text, gaunitip_presen_visual text, control_lotes text DEFAULT 'N',
  control_ubicaciones text DEFAULT 'N', control_existencias text DEFAULT 'S',
  peso_uni1 numeric,          -- weight of one first unit
  ean text, PRIMARY KEY (empgrupo_cod, gaart_cod));
-- factor = how many first units one unit holds (the first unit itself is 1 without a row)
CREATE TABLE erp.gaartuni (empgrupo_cod text, gaart_cod text, gaunitip_cod text, factor numeric NOT NULL,
  PRIMARY KEY (empgrupo_cod, gaart_cod, gaunitip_cod));

-- Warehouses and stock per warehouse/location/lot ('*' = none); available = stock - reserved
CREATE TABLE erp.gaalmnom (empgrupo_cod text, gaalmnom_cod text, descrip text, PRIMARY KEY (empgrupo_cod, gaalmnom_cod));
CREATE TABLE erp.gaexist (empgrupo_cod text, gaart_cod text, gaalmnom_cod text, gaubic_cod text DEFAULT '*',
  lote text DEFAULT '*', c_stock1 numeric NOT NULL DEFAULT 0, c_reserv1 numeric NOT NULL DEFAULT 0,
  PRIMARY KEY (empgrupo_cod, gaart_cod, gaalmnom_cod, gaubic_cod, lote));

-- Carriers, their vehicles, pallet types
CREATE TABLE erp.ggmenvio (ggmenvio_cod text PRIMARY KEY, nombre text);
CREATE TABLE erp.ggvehiculo (ggmenvio_cod text REFERENCES erp.ggmenvio, ggvehiculo_cod text, descrip text,
  PRIMARY KEY (ggmenvio_cod, ggvehiculo_cod));
CREATE TABLE erp.gvpalletip (gvpalletip_cod text PRIMARY KEY, descrip text);

-- Order types (with the delivery-note type their notes get), orders, lines, observations
CREATE TABLE erp.ggpedtip (empgrupo_cod text, emp_cod text, tipo_doc text, ggpedtip_cod text, descrip text,
  ggalbtip_cod text NOT NULL, PRIMARY KEY (empgrupo_cod, emp_cod, tipo_doc, ggpedtip_cod));
CREATE TABLE erp.ggpedcab (id serial PRIMARY KEY, empgrupo_cod text, emp_cod text, tipo_doc text,
  ggpedtip_cod text, n_pedido integer, f_pedido timestamp, cliente text, ggmenvio_cod text,
  ggvehiculo_cod text, hist text NOT NULL DEFAULT 'N',
  UNIQUE (empgrupo_cod, emp_cod, tipo_doc, ggpedtip_cod, n_pedido));
CREATE TABLE erp.ggpedlin (ped_id integer REFERENCES erp.ggpedcab, n_lin integer, gaart_cod text,
  gaalmnom_cod text, descrip text, c_uni1 numeric NOT NULL, c_serv1 numeric NOT NULL DEFAULT 0,
  PRIMARY KEY (ped_id, n_lin));
CREATE TABLE erp.ggpedobs (ped_id integer REFERENCES erp.ggpedcab, n_obs integer, obstip text, texto text,
  PRIMARY KEY (ped_id, n_obs));

-- Delivery notes (estado 'A' open, 'C' closed), lines, lots, packages and package contents
CREATE TABLE erp.ggalbcab (id serial PRIMARY KEY, empgrupo_cod text, emp_cod text, tipo_doc text,
  ggalbtip_cod text, n_albaran integer, f_albaran timestamp, estado text NOT NULL DEFAULT 'A',
  ped_id integer REFERENCES erp.ggpedcab, ggmenvio_cod text, ggvehiculo_cod text, gvpalletip_cod text,
  peso numeric, bultos integer, UNIQUE (empgrupo_cod, emp_cod, tipo_doc, ggalbtip_cod, n_albaran));
CREATE TABLE erp.ggalblin (alb_id integer REFERENCES erp.ggalbcab, n_lin integer, n_lin_pedido integer,
  gaart_cod text, gaalmnom_cod text, c_uni1 numeric, c_uni2 numeric, PRIMARY KEY (alb_id, n_lin));
CREATE TABLE erp.ggalblot (alb_id integer, n_lin integer, gaubic_cod text, lote text, c_uni1 numeric,
  c_uni2 numeric, FOREIGN KEY (alb_id, n_lin) REFERENCES erp.ggalblin);
CREATE TABLE erp.ggalbbul (alb_id integer REFERENCES erp.ggalbcab, n_bulto integer, gvpalletip_cod text,
  PRIMARY KEY (alb_id, n_bulto));
CREATE TABLE erp.ggalbbulcon (alb_id integer, n_bulto integer, n_lin integer, c_uni1 numeric,
  PRIMARY KEY (alb_id, n_bulto, n_lin), FOREIGN KEY (alb_id, n_bulto) REFERENCES erp.ggalbbul,
  FOREIGN KEY (alb_id, n_lin) REFERENCES erp.ggalblin);
