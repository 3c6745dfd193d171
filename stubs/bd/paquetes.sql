-- Stands in for the ERP's Oracle packages (CS_ACCSPY_PKG, PARAM_PKG, GGMENVIO_PKG, GAART_PKG,
-- GLOBAL, RF_SGA_PKG): one schema per package, one function per package function, working on
-- the erp tables (esquema.sql). Re-runnable.
-- Order and note keys are passed on positionally ($n = the n-th IN parameter).

-- ===== helpers (erp) =====
CREATE OR REPLACE FUNCTION erp.ped_id(text, text, text, text, integer) RETURNS integer LANGUAGE sql AS
$$SELECT id FROM erp.ggpedcab WHERE empgrupo_cod=$1 AND emp_cod=$2 AND tipo_doc=$3 AND ggpedtip_cod=$4 AND n_pedido=$5$$;
CREATE OR REPLACE FUNCTION erp.alb_id(text, text, text, text, integer) RETURNS integer LANGUAGE sql AS
$$SELECT id FROM erp.ggalbcab WHERE empgrupo_cod=$1 AND emp_cod=$2 AND tipo_doc=$3 AND ggalbtip_cod=$4 AND n_albaran=$5$$;
-- same, raising when the note does not exist
CREATE OR REPLACE FUNCTION erp.alb_req(p_g text, p_e text, p_t text, p_tip text, p_n integer) RETURNS integer LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE v integer := erp.alb_id($1, $2, $3, $4, $5);
BEGIN
  IF v IS NULL THEN RAISE EXCEPTION 'No existe el albarán %/%', p_tip, p_n; END IF;
  RETURN v;
END $$;
-- how many first units one unit of the article holds (null: unknown article or unit)
CREATE OR REPLACE FUNCTION erp.factor(p_g text, p_art text, p_uni text) RETURNS numeric LANGUAGE sql AS
$$SELECT CASE WHEN p_uni = a.gaunitip_uni1 THEN 1 ELSE (SELECT nullif(f.factor, 0) FROM erp.gaartuni f
  WHERE f.empgrupo_cod=p_g AND f.gaart_cod=p_art AND f.gaunitip_cod=p_uni) END
  FROM erp.gaart a WHERE a.empgrupo_cod=p_g AND a.gaart_cod=p_art$$;
-- ===== global: quantity * factor(origin) / factor(destination); same unit -> quantity; unknown -> null
CREATE OR REPLACE FUNCTION global.gaunitip_c_conver_gaart(p_empgrupo_cod text, p_gaart_cod text, p_fecha timestamp,
  p_gaunitip_origen text, p_dato text, p_gaunitip_destino text, p_cantidad numeric) RETURNS numeric LANGUAGE sql AS
$$SELECT CASE WHEN p_gaunitip_origen = p_gaunitip_destino THEN p_cantidad
  ELSE trim_scale(round(p_cantidad * erp.factor(p_empgrupo_cod, p_gaart_cod, p_gaunitip_origen)
                         / erp.factor(p_empgrupo_cod, p_gaart_cod, p_gaunitip_destino), 6)) END$$;

-- a first-unit quantity in the article's second unit (null without one)
CREATE OR REPLACE FUNCTION erp.a_presen(p_g text, p_art text, p_c numeric) RETURNS numeric LANGUAGE sql AS
$$SELECT global.gaunitip_c_conver_gaart(p_g, p_art, NULL, a.gaunitip_uni1, NULL, a.gaunitip_presen, p_c)
  FROM erp.gaart a WHERE a.empgrupo_cod=p_g AND a.gaart_cod=p_art AND a.gaunitip_presen IS NOT NULL$$;
-- 'T' when the order line is fully served, else 'P'
CREATE OR REPLACE FUNCTION erp.tipo_exp(p_ped integer, p_lin integer) RETURNS text LANGUAGE sql AS
$$SELECT CASE WHEN c_serv1 >= c_uni1 THEN 'T' ELSE 'P' END FROM erp.ggpedlin WHERE ped_id=p_ped AND n_lin=p_lin$$;

-- ===== gaart_pkg, param_pkg, ggmenvio_pkg, rf_sga_pkg =====
CREATE OR REPLACE FUNCTION gaart_pkg.dame_unidades_articulo(p_empgrupo_cod text, p_gaart_cod text,
  OUT gaunitip_uni1 text, OUT gaunitip_presen text) LANGUAGE sql AS
$$SELECT gaunitip_uni1, gaunitip_presen FROM erp.gaart WHERE empgrupo_cod=p_empgrupo_cod AND gaart_cod=p_gaart_cod$$;

-- company value, else group value, else general value (null group/company), else p_defecto
CREATE OR REPLACE FUNCTION param_pkg.dame_param_emp(p_empgrupo_cod text, p_emp_cod text, p_nombre text, p_defecto text)
  RETURNS text LANGUAGE sql AS
$$SELECT coalesce((SELECT valor FROM erp.param_emp WHERE nombre=p_nombre AND valor IS NOT NULL
  AND (empgrupo_cod=p_empgrupo_cod OR empgrupo_cod IS NULL) AND (emp_cod=p_emp_cod OR emp_cod IS NULL)
  ORDER BY emp_cod IS NULL, empgrupo_cod IS NULL LIMIT 1), p_defecto)$$;

CREATE OR REPLACE FUNCTION ggmenvio_pkg.descrip(p_ggmenvio_cod text) RETURNS text LANGUAGE sql AS
$$SELECT nombre FROM erp.ggmenvio WHERE ggmenvio_cod=p_ggmenvio_cod$$;

CREATE OR REPLACE FUNCTION rf_sga_pkg.dame_disponible_gaalm(p_empgrupo_cod text, p_emp_cod text, p_gaart_cod text,
  p_gaalm_cod text, OUT disponible1 numeric, OUT disponible2 numeric) LANGUAGE sql AS
$$SELECT s, erp.a_presen(p_empgrupo_cod, p_gaart_cod, s) FROM (SELECT coalesce(sum(c_stock1 - c_reserv1), 0) s
  FROM erp.gaexist WHERE empgrupo_cod=p_empgrupo_cod AND gaart_cod=p_gaart_cod AND gaalmnom_cod=p_gaalm_cod) x$$;

-- ===== cs_accspy_pkg: orders =====
CREATE OR REPLACE FUNCTION cs_accspy_pkg.existe_pedido_sn(p_empgrupo_cod text, p_emp_cod text, p_tipo_doc text,
  p_ggpedtip_cod text, p_n_pedido integer) RETURNS text LANGUAGE sql AS
$$SELECT CASE WHEN erp.ped_id($1, $2, $3, $4, $5) IS NULL THEN 'N' ELSE 'S' END$$;

CREATE OR REPLACE FUNCTION cs_accspy_pkg.tiene_lineas_pendientes_sn(p_empgrupo_cod text, p_emp_cod text, p_tipo_doc text,
  p_ggpedtip_cod text, p_n_pedido integer) RETURNS text LANGUAGE sql AS
$$SELECT CASE WHEN EXISTS (SELECT 1 FROM erp.ggpedcab c JOIN erp.ggpedlin l ON l.ped_id=c.id
  WHERE c.id=erp.ped_id($1, $2, $3, $4, $5)
  AND c.hist='N' AND l.c_uni1 > l.c_serv1) THEN 'S' ELSE 'N' END$$;

CREATE OR REPLACE FUNCTION cs_accspy_pkg.pon_ggpedcab_hist_s(p_empgrupo_cod text, p_emp_cod text, p_tipo_doc text,
  p_ggpedtip_cod text, p_n_pedido integer) RETURNS void LANGUAGE sql AS
$$UPDATE erp.ggpedcab SET hist='S' WHERE id=erp.ped_id($1, $2, $3, $4, $5)$$;

-- open delivery notes of the order
CREATE OR REPLACE FUNCTION cs_accspy_pkg.dame_albaranes_ped(p_empgrupo_cod text, p_emp_cod text, p_tipo_doc text,
  p_ggpedtip_cod text, p_n_pedido integer) RETURNS TABLE(tipo text, n_albaran integer, estado text, f_albaran timestamp) LANGUAGE sql AS
$$SELECT ggalbtip_cod, n_albaran, estado, f_albaran FROM erp.ggalbcab
  WHERE ped_id=erp.ped_id($1, $2, $3, $4, $5) AND estado='A' ORDER BY 1, 2$$;

CREATE OR REPLACE FUNCTION cs_accspy_pkg.dame_obser_pedido(p_empgrupo_cod text, p_emp_cod text, p_tipo_doc text,
  p_ggpedtip_cod text, p_n_pedido integer, p_obstip text) RETURNS text LANGUAGE sql AS
$$SELECT string_agg(texto, E'\n' ORDER BY n_obs) FROM erp.ggpedobs
  WHERE ped_id=erp.ped_id($1, $2, $3, $4, $5) AND obstip=p_obstip$$;

CREATE OR REPLACE FUNCTION cs_accspy_pkg.dame_datos_envio_pedido(p_empgrupo_cod text, p_emp_cod text, p_tipo_doc text,
  p_ggpedtip_cod text, p_n_pedido integer, OUT ggmenvio_cod text, OUT ggvehiculo_cod text) LANGUAGE sql AS
$$SELECT ggmenvio_cod, ggvehiculo_cod FROM erp.ggpedcab WHERE id=erp.ped_id($1, $2, $3, $4, $5)$$;

CREATE OR REPLACE FUNCTION cs_accspy_pkg.actualiza_datos_envio_pedido(p_empgrupo_cod text, p_emp_cod text, p_tipo_doc text,
  p_ggpedtip_cod text, p_n_pedido integer, p_ggmenvio_cod text, p_ggvehiculo_cod text) RETURNS void LANGUAGE sql AS
$$UPDATE erp.ggpedcab SET ggmenvio_cod=p_ggmenvio_cod, ggvehiculo_cod=p_ggvehiculo_cod
  WHERE id=erp.ped_id($1, $2, $3, $4, $5)$$;

CREATE OR REPLACE FUNCTION cs_accspy_pkg.dame_gmenvio_pedido(p_empgrupo_cod text, p_emp_cod text, p_tipo_doc text,
  p_ggpedtip_cod text, p_n_pedido integer, p_dato1 text, p_dato2 text) RETURNS text LANGUAGE sql AS
$$SELECT ggmenvio_cod FROM erp.ggpedcab WHERE id=erp.ped_id($1, $2, $3, $4, $5)$$;

CREATE OR REPLACE FUNCTION cs_accspy_pkg.dame_ggpedlin_c_serv1(p_empgrupo_cod text, p_emp_cod text, p_tipo_doc text,
  p_ggpedtip_cod text, p_n_pedido integer, p_n_lin integer) RETURNS numeric LANGUAGE sql AS
$$SELECT c_serv1 FROM erp.ggpedlin WHERE ped_id=erp.ped_id($1, $2, $3, $4, $5) AND n_lin=p_n_lin$$;

CREATE OR REPLACE FUNCTION cs_accspy_pkg.actualiza_ggpedlin_c_uni1(p_empgrupo_cod text, p_emp_cod text, p_tipo_doc text,
  p_ggpedtip_cod text, p_n_pedido integer, p_n_lin integer, p_c_uni1 numeric) RETURNS void LANGUAGE sql AS
$$UPDATE erp.ggpedlin SET c_uni1=p_c_uni1 WHERE ped_id=erp.ped_id($1, $2, $3, $4, $5) AND n_lin=p_n_lin$$;

CREATE OR REPLACE FUNCTION cs_accspy_pkg.dame_articulos_pendientes(p_empgrupo_cod text, p_emp_cod text, p_tipo_doc text,
  p_ggpedtip_cod text, p_n_pedido integer, p_dato1 text, p_dato2 text)
  RETURNS TABLE(gaart_cod text, gaalmnom_cod text, n_lin integer, descrip_lin text, c_pend1 numeric, c_pend2 numeric) LANGUAGE sql AS
$$SELECT l.gaart_cod, l.gaalmnom_cod, l.n_lin, coalesce(l.descrip, a.descrip), l.c_uni1 - l.c_serv1,
  erp.a_presen(c.empgrupo_cod, l.gaart_cod, l.c_uni1 - l.c_serv1)
  FROM erp.ggpedcab c JOIN erp.ggpedlin l ON l.ped_id=c.id
  LEFT JOIN erp.gaart a ON a.empgrupo_cod=c.empgrupo_cod AND a.gaart_cod=l.gaart_cod
  WHERE c.id=erp.ped_id($1, $2, $3, $4, $5)
  AND c.hist='N' AND l.c_uni1 > l.c_serv1 ORDER BY l.n_lin$$;

-- ===== cs_accspy_pkg: articles and stock =====
CREATE OR REPLACE FUNCTION cs_accspy_pkg.control_existencias_sn(p_empgrupo_cod text, p_referencia text) RETURNS text LANGUAGE sql AS
$$SELECT coalesce((SELECT control_existencias FROM erp.gaart WHERE empgrupo_cod=p_empgrupo_cod
  AND (gaart_cod=p_referencia OR ean=p_referencia) ORDER BY gaart_cod=p_referencia DESC LIMIT 1), 'N')$$;

CREATE OR REPLACE FUNCTION cs_accspy_pkg.dame_articulo_presen(p_empgrupo_cod text, p_gaart_cod text, OUT gaart_descrip text,
  OUT uni1_descrip text, OUT presen_descrip text, OUT gaunitip_uni1 text, OUT gaunitip_presen text,
  OUT gaunitip_presen_visual text) LANGUAGE sql AS
$$SELECT a.descrip, u1.descrip, up.descrip, a.gaunitip_uni1, a.gaunitip_presen, coalesce(a.gaunitip_presen_visual, a.gaunitip_presen)
  FROM erp.gaart a LEFT JOIN erp.gaunitip u1 ON u1.gaunitip_cod=a.gaunitip_uni1 LEFT JOIN erp.gaunitip up ON up.gaunitip_cod=a.gaunitip_presen
  WHERE a.empgrupo_cod=p_empgrupo_cod AND a.gaart_cod=p_gaart_cod$$;

-- weight of unidades (first unit) or, when null, of cajas (second unit)
CREATE OR REPLACE FUNCTION cs_accspy_pkg.dame_peso_articulo(p_empgrupo_cod text, p_gaart_cod text, p_gaalm_cod text,
  p_unidades numeric, p_cajas numeric, p_lote text, p_ubicacion text) RETURNS numeric LANGUAGE sql AS
$$SELECT a.peso_uni1 * coalesce(p_unidades, global.gaunitip_c_conver_gaart(p_empgrupo_cod, p_gaart_cod, NULL,
  a.gaunitip_presen, NULL, a.gaunitip_uni1, p_cajas)) FROM erp.gaart a WHERE a.empgrupo_cod=p_empgrupo_cod AND a.gaart_cod=p_gaart_cod$$;

-- null when the article has no stock record in the warehouse
CREATE OR REPLACE FUNCTION cs_accspy_pkg.dame_existencias_almacen(p_empgrupo_cod text, p_gaart_cod text, p_gaalmnom_cod text,
  OUT cantidad1 numeric, OUT cantidad2 numeric) LANGUAGE sql AS
$$SELECT s, erp.a_presen(p_empgrupo_cod, p_gaart_cod, s) FROM (SELECT sum(c_stock1) s FROM erp.gaexist
  WHERE empgrupo_cod=p_empgrupo_cod AND gaart_cod=p_gaart_cod AND gaalmnom_cod=p_gaalmnom_cod) x$$;

-- stock rows per location and lot; filter 'NH' leaves out rows with zero stock
CREATE OR REPLACE FUNCTION cs_accspy_pkg.dame_ubicaciones_lotes(p_empgrupo_cod text, p_gaart_cod text, p_gaalmnom_cod text,
  p_filtro text) RETURNS TABLE(gaubic_cod text, lote text, cantidad1 numeric, cantidad2 numeric) LANGUAGE sql AS
$$SELECT gaubic_cod, lote, c_stock1, erp.a_presen(p_empgrupo_cod, p_gaart_cod, c_stock1) FROM erp.gaexist
  WHERE empgrupo_cod=p_empgrupo_cod AND gaart_cod=p_gaart_cod AND gaalmnom_cod=p_gaalmnom_cod
  AND (p_filtro IS DISTINCT FROM 'NH' OR c_stock1 <> 0) ORDER BY 1, 2$$;

-- ===== cs_accspy_pkg: carriers, vehicles, pallet types =====
CREATE OR REPLACE FUNCTION cs_accspy_pkg.dame_descrip_transportista(p_ggmenvio_cod text) RETURNS text LANGUAGE sql AS
$$SELECT ggmenvio_pkg.descrip(p_ggmenvio_cod)$$;
CREATE OR REPLACE FUNCTION cs_accspy_pkg.dame_descrip_ggvehiculo(p_ggmenvio_cod text, p_ggvehiculo_cod text) RETURNS text LANGUAGE sql AS
$$SELECT descrip FROM erp.ggvehiculo WHERE ggmenvio_cod=p_ggmenvio_cod AND ggvehiculo_cod=p_ggvehiculo_cod$$;
CREATE OR REPLACE FUNCTION cs_accspy_pkg.existe_ggmenvio_sn(p_ggmenvio_cod text) RETURNS text LANGUAGE sql AS
$$SELECT CASE WHEN EXISTS (SELECT 1 FROM erp.ggmenvio WHERE ggmenvio_cod=p_ggmenvio_cod) THEN 'S' ELSE 'N' END$$;
CREATE OR REPLACE FUNCTION cs_accspy_pkg.existe_ggvehiculo_sn(p_ggmenvio_cod text, p_ggvehiculo_cod text) RETURNS text LANGUAGE sql AS
$$SELECT CASE WHEN EXISTS (SELECT 1 FROM erp.ggvehiculo WHERE ggmenvio_cod=p_ggmenvio_cod AND ggvehiculo_cod=p_ggvehiculo_cod) THEN 'S' ELSE 'N' END$$;

-- carriers whose code or name contains p_filtro (all when null), at most p_limite (all when null)
CREATE OR REPLACE FUNCTION cs_accspy_pkg.dame_transportistas(p_empgrupo_cod text, p_emp_cod text, p_filtro text, p_limite numeric)
  RETURNS TABLE(ggmenvio_cod text, ggmenvio_nombre text) LANGUAGE sql AS
$$SELECT ggmenvio_cod, nombre FROM erp.ggmenvio WHERE coalesce(p_filtro, '') = ''
  OR ggmenvio_cod ILIKE '%'||p_filtro||'%' OR nombre ILIKE '%'||p_filtro||'%' ORDER BY 1 LIMIT p_limite::bigint$$;

-- vehicles of the carrier (all carriers' when null or '')
CREATE OR REPLACE FUNCTION cs_accspy_pkg.dame_ggvehiculos(p_ggmenvio_cod text) RETURNS TABLE(cod text, descrip text, ggmenvio_cod text) LANGUAGE sql AS
$$SELECT ggvehiculo_cod, descrip, ggmenvio_cod FROM erp.ggvehiculo
  WHERE coalesce(p_ggmenvio_cod, '') = '' OR ggmenvio_cod=p_ggmenvio_cod ORDER BY 3, 1$$;

CREATE OR REPLACE FUNCTION cs_accspy_pkg.dame_gvpalletips() RETURNS TABLE(cod text, descrip text) LANGUAGE sql AS
$$SELECT gvpalletip_cod, descrip FROM erp.gvpalletip ORDER BY 1$$;

-- ===== cs_accspy_pkg: delivery notes =====
CREATE OR REPLACE FUNCTION cs_accspy_pkg.dame_fecha_albaran(p_empgrupo_cod text, p_emp_cod text, p_tipo_doc text,
  p_ggalbtip_cod text, p_n_albaran integer) RETURNS timestamp LANGUAGE sql AS
$$SELECT f_albaran FROM erp.ggalbcab WHERE id=erp.alb_id($1, $2, $3, $4, $5)$$;

CREATE OR REPLACE FUNCTION cs_accspy_pkg.ggalbcab_dame_bultos_peso(p_empgrupo_cod text, p_emp_cod text, p_tipo_doc text,
  p_ggalbtip_cod text, p_n_albaran integer, OUT bultos bigint, OUT peso numeric) LANGUAGE sql AS
$$SELECT bultos::bigint, peso FROM erp.ggalbcab WHERE id=erp.alb_id($1, $2, $3, $4, $5)$$;

-- new open note for the order, numbered next within the order type's note type, dated from the
-- parameter list's P_F_ALBARAN (today when absent)
CREATE OR REPLACE FUNCTION cs_accspy_pkg.inicia_entrega(p_empgrupo_cod text, p_emp_cod text, p_tipo_doc text,
  p_ggpedtip_cod text, p_n_pedido integer, p_campos text, p_id_lisparam numeric, OUT tipo_mensaje text, OUT mensaje text,
  OUT row_id text, OUT ggalbtip_cod text, OUT n_albaran integer) LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE p erp.ggpedcab; v_tip text; v_n integer; v_f timestamp; v_id integer;
BEGIN
  SELECT * INTO p FROM erp.ggpedcab WHERE id=erp.ped_id($1, $2, $3, $4, $5);
  IF p.id IS NULL THEN tipo_mensaje := 'ERROR'; mensaje := format('No existe el pedido %s/%s', p_ggpedtip_cod, p_n_pedido); RETURN; END IF;
  IF p.hist = 'S' THEN tipo_mensaje := 'ERROR'; mensaje := format('El pedido %s/%s es histórico', p_ggpedtip_cod, p_n_pedido); RETURN; END IF;
  SELECT t.ggalbtip_cod INTO v_tip FROM erp.ggpedtip t WHERE t.empgrupo_cod=p_empgrupo_cod AND t.emp_cod=p_emp_cod
    AND t.tipo_doc=p_tipo_doc AND t.ggpedtip_cod=p_ggpedtip_cod;
  IF v_tip IS NULL THEN tipo_mensaje := 'ERROR'; mensaje := format('El tipo de pedido %s no tiene tipo de albarán', p_ggpedtip_cod); RETURN; END IF;
  SELECT valor_fec INTO v_f FROM erp.lista_parametros WHERE id=p_id_lisparam AND upper(nombre)='P_F_ALBARAN';
  SELECT coalesce(max(c.n_albaran), 0) + 1 INTO v_n FROM erp.ggalbcab c WHERE c.empgrupo_cod=p_empgrupo_cod
    AND c.emp_cod=p_emp_cod AND c.tipo_doc=p_tipo_doc AND c.ggalbtip_cod=v_tip;
  INSERT INTO erp.ggalbcab (empgrupo_cod, emp_cod, tipo_doc, ggalbtip_cod, n_albaran, f_albaran, estado, ped_id, ggmenvio_cod, ggvehiculo_cod)
    VALUES (p_empgrupo_cod, p_emp_cod, p_tipo_doc, v_tip, v_n, coalesce(v_f, current_date), 'A', p.id, p.ggmenvio_cod, p.ggvehiculo_cod)
    RETURNING id INTO v_id;
  tipo_mensaje := 'OK'; row_id := v_id::text; ggalbtip_cod := v_tip; n_albaran := v_n;
END $$;

-- adds a note line with the prepared quantity and serves it on the order line; n_lin = new line number
CREATE OR REPLACE FUNCTION cs_accspy_pkg.entrega_linea(p_empgrupo_cod text, p_emp_cod text, p_tipo_doc text,
  p_ggpedtip_cod text, p_n_pedido integer, p_n_lin_pedido integer, p_ggalbtip_cod text, p_n_albaran integer,
  p_c_prep1 numeric, p_c_prep2 numeric, p_dato1 text, p_dato2 text, OUT tipo_mensaje text, OUT mensaje text,
  OUT tipo_expedicion text, OUT n_lin text) LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE v_ped integer := erp.ped_id($1, $2, $3, $4, $5);
  l erp.ggpedlin; a erp.ggalbcab; v_n integer;
BEGIN
  SELECT * INTO l FROM erp.ggpedlin WHERE ped_id=v_ped AND n_lin=p_n_lin_pedido;
  IF l.ped_id IS NULL THEN tipo_mensaje := 'ERROR';
    mensaje := format('No existe la línea %s del pedido %s/%s', p_n_lin_pedido, p_ggpedtip_cod, p_n_pedido); RETURN; END IF;
  SELECT * INTO a FROM erp.ggalbcab WHERE id=erp.alb_id($1, $2, $3, $7, $8);
  IF a.id IS NULL OR a.estado <> 'A' THEN tipo_mensaje := 'ERROR';
    mensaje := format('El albarán %s/%s no existe o está cerrado', p_ggalbtip_cod, p_n_albaran); RETURN; END IF;
  SELECT coalesce(max(b.n_lin), 0) + 1 INTO v_n FROM erp.ggalblin b WHERE b.alb_id=a.id;
  INSERT INTO erp.ggalblin VALUES (a.id, v_n, p_n_lin_pedido, l.gaart_cod, l.gaalmnom_cod, p_c_prep1, p_c_prep2);
  UPDATE erp.ggpedlin SET c_serv1 = c_serv1 + coalesce(p_c_prep1, 0) WHERE ped_id=v_ped AND n_lin=p_n_lin_pedido;
  tipo_mensaje := 'OK'; tipo_expedicion := erp.tipo_exp(v_ped, p_n_lin_pedido); n_lin := v_n::text;
END $$;

-- records a lot/location of a note line and takes the quantity off that stock row
CREATE OR REPLACE FUNCTION cs_accspy_pkg.entrega_lote(p_empgrupo_cod text, p_emp_cod text, p_tipo_doc text,
  p_ggpedtip_cod text, p_n_pedido integer, p_n_lin_pedido integer, p_ggalbtip_cod text, p_n_albaran integer,
  p_n_lin text, p_gaart_cod text, p_gaalm_cod text, p_gaubic_cod text, p_lote text, p_c_prep1 numeric, p_c_prep2 numeric,
  p_dato1 text, p_dato2 text, OUT tipo_mensaje text, OUT mensaje text, OUT tipo_expedicion text) LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE v_id integer := erp.alb_id($1, $2, $3, $7, $8);
  v_ubic text := coalesce(nullif(p_gaubic_cod, ''), '*'); v_lote text := coalesce(nullif(p_lote, ''), '*'); v_stock numeric;
BEGIN
  tipo_mensaje := 'ERROR';
  IF NOT EXISTS (SELECT 1 FROM erp.ggalblin b JOIN erp.ggalbcab c ON c.id=b.alb_id
      WHERE b.alb_id=v_id AND b.n_lin=p_n_lin::integer AND c.estado='A') THEN
    mensaje := format('No existe la línea %s del albarán abierto %s/%s', p_n_lin, p_ggalbtip_cod, p_n_albaran); RETURN; END IF;
  SELECT c_stock1 INTO v_stock FROM erp.gaexist WHERE empgrupo_cod=p_empgrupo_cod AND gaart_cod=p_gaart_cod
    AND gaalmnom_cod=p_gaalm_cod AND gaubic_cod=v_ubic AND lote=v_lote FOR UPDATE;
  IF coalesce(v_stock, 0) - p_c_prep1 < 0
     AND param_pkg.dame_param_emp(p_empgrupo_cod, p_emp_cod, 'PDA_PERMITE_LOTES_NEGATIVOS', 'N') <> 'S' THEN
    mensaje := format(CASE WHEN v_stock IS NULL THEN 'No existe el lote %s en la ubicación %s'
      ELSE 'No hay existencias suficientes del lote %s en la ubicación %s' END, v_lote, v_ubic); RETURN; END IF;
  INSERT INTO erp.gaexist (empgrupo_cod, gaart_cod, gaalmnom_cod, gaubic_cod, lote, c_stock1)
    VALUES (p_empgrupo_cod, p_gaart_cod, p_gaalm_cod, v_ubic, v_lote, -p_c_prep1)
    ON CONFLICT (empgrupo_cod, gaart_cod, gaalmnom_cod, gaubic_cod, lote) DO UPDATE SET c_stock1 = gaexist.c_stock1 - p_c_prep1;
  INSERT INTO erp.ggalblot VALUES (v_id, p_n_lin::integer, v_ubic, v_lote, p_c_prep1, p_c_prep2);
  tipo_mensaje := 'OK'; tipo_expedicion := erp.tipo_exp(erp.ped_id($1, $2, $3, $4, $5), p_n_lin_pedido);
END $$;

-- closes a note line: articles without lot/location control lose the line quantity from the warehouse stock
CREATE OR REPLACE FUNCTION cs_accspy_pkg.termina_entrega_linea(p_empgrupo_cod text, p_emp_cod text, p_tipo_doc text,
  p_ggpedtip_cod text, p_n_pedido integer, p_n_lin_pedido integer, p_ggalbtip_cod text, p_n_albaran integer,
  p_n_lin text, p_dato1 text, p_dato2 text, OUT tipo_mensaje text, OUT mensaje text) LANGUAGE plpgsql AS $$
#variable_conflict use_column
DECLARE l erp.ggalblin; a erp.gaart;
BEGIN
  SELECT * INTO l FROM erp.ggalblin WHERE alb_id=erp.alb_id($1, $2, $3, $7, $8)
    AND n_lin=p_n_lin::integer;
  IF l.alb_id IS NULL THEN tipo_mensaje := 'ERROR';
    mensaje := format('No existe la línea %s del albarán %s/%s', p_n_lin, p_ggalbtip_cod, p_n_albaran); RETURN; END IF;
  SELECT * INTO a FROM erp.gaart WHERE empgrupo_cod=p_empgrupo_cod AND gaart_cod=l.gaart_cod;
  IF coalesce(a.control_lotes, 'N') <> 'S' AND coalesce(a.control_ubicaciones, 'N') <> 'S' THEN
    INSERT INTO erp.gaexist (empgrupo_cod, gaart_cod, gaalmnom_cod, c_stock1) VALUES (p_empgrupo_cod, l.gaart_cod, l.gaalmnom_cod, -l.c_uni1)
      ON CONFLICT (empgrupo_cod, gaart_cod, gaalmnom_cod, gaubic_cod, lote) DO UPDATE SET c_stock1 = gaexist.c_stock1 - l.c_uni1;
  END IF;
  tipo_mensaje := 'OK';
END $$;

-- ===== cs_accspy_pkg: packages =====
CREATE OR REPLACE FUNCTION cs_accspy_pkg.inicia_bultos(p_empgrupo_cod text, p_emp_cod text, p_tipo_doc text,
  p_ggalbtip_cod text, p_n_albaran integer) RETURNS integer LANGUAGE sql AS
$$SELECT coalesce(max(n_bulto), 0) FROM erp.ggalbbul WHERE alb_id=erp.alb_req($1, $2, $3, $4, $5)$$;

CREATE OR REPLACE FUNCTION cs_accspy_pkg.crea_bulto(p_empgrupo_cod text, p_emp_cod text, p_tipo_doc text,
  p_ggalbtip_cod text, p_n_albaran integer, p_n_bulto integer, p_gvpalletip_cod text) RETURNS void LANGUAGE sql AS
$$INSERT INTO erp.ggalbbul VALUES (erp.alb_req($1, $2, $3, $4, $5), p_n_bulto, p_gvpalletip_cod)
  ON CONFLICT (alb_id, n_bulto) DO UPDATE SET gvpalletip_cod = excluded.gvpalletip_cod$$;

CREATE OR REPLACE FUNCTION cs_accspy_pkg.llena_bulto(p_empgrupo_cod text, p_emp_cod text, p_tipo_doc text,
  p_ggalbtip_cod text, p_n_albaran integer, p_n_lin text, p_n_bulto integer, p_c_uni1 numeric) RETURNS void LANGUAGE sql AS
$$INSERT INTO erp.ggalbbulcon VALUES (erp.alb_req($1, $2, $3, $4, $5), p_n_bulto, p_n_lin::integer, p_c_uni1)
  ON CONFLICT (alb_id, n_bulto, n_lin) DO UPDATE SET c_uni1 = ggalbbulcon.c_uni1 + excluded.c_uni1$$;

-- stores the note's package count
CREATE OR REPLACE FUNCTION cs_accspy_pkg.termina_bultos(p_empgrupo_cod text, p_emp_cod text, p_tipo_doc text,
  p_ggalbtip_cod text, p_n_albaran integer) RETURNS void LANGUAGE sql AS
$$UPDATE erp.ggalbcab c SET bultos = (SELECT count(*) FROM erp.ggalbbul b WHERE b.alb_id=c.id)
  WHERE c.id=erp.alb_req($1, $2, $3, $4, $5)$$;

CREATE OR REPLACE FUNCTION cs_accspy_pkg.eliminar_bultos(p_empgrupo_cod text, p_emp_cod text, p_tipo_doc text,
  p_ggalbtip_cod text, p_n_albaran integer) RETURNS void LANGUAGE sql AS
$$DELETE FROM erp.ggalbbulcon WHERE alb_id=erp.alb_req($1, $2, $3, $4, $5);
  DELETE FROM erp.ggalbbul WHERE alb_id=erp.alb_req($1, $2, $3, $4, $5);
  UPDATE erp.ggalbcab SET bultos=0 WHERE id=erp.alb_req($1, $2, $3, $4, $5)$$;

-- stores carrier (kept when null), weight and package count
CREATE OR REPLACE FUNCTION cs_accspy_pkg.termina_entrega_bulto_lote(p_empgrupo_cod text, p_emp_cod text, p_tipo_doc text,
  p_ggalbtip_cod text, p_n_albaran integer, p_ggmenvio_cod text, p_peso numeric, p_bultos integer, p_dato1 text,
  p_dato2 text, p_dato3 text, p_dato4 text, p_modo text, OUT resultado text, OUT mensaje text) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
  UPDATE erp.ggalbcab SET ggmenvio_cod=coalesce(p_ggmenvio_cod, ggmenvio_cod), peso=p_peso, bultos=p_bultos
    WHERE id=erp.alb_id($1, $2, $3, $4, $5);
  IF FOUND THEN resultado := 'OK';
  ELSE resultado := 'ERROR'; mensaje := format('No existe el albarán %s/%s', p_ggalbtip_cod, p_n_albaran); END IF;
END $$;

-- stores carrier, vehicle (list's P_GGVEHICULO_COD), pallet type, weight and package count; closes the note
CREATE OR REPLACE FUNCTION cs_accspy_pkg.termina_entrega(p_empgrupo_cod text, p_emp_cod text, p_tipo_doc text,
  p_ggalbtip_cod text, p_n_albaran integer, p_ggmenvio_cod text, p_peso numeric, p_bultos integer, p_gvpalletip_cod text,
  p_dato1 text, p_id_lisparam numeric, p_dato2 text, OUT tipo_mensaje text, OUT mensaje text) LANGUAGE plpgsql AS $$
#variable_conflict use_column
BEGIN
  UPDATE erp.ggalbcab SET ggmenvio_cod=p_ggmenvio_cod,
    ggvehiculo_cod=(SELECT l.valor_car FROM erp.lista_parametros l WHERE l.id=p_id_lisparam
      AND upper(l.nombre)='P_GGVEHICULO_COD' LIMIT 1),
    gvpalletip_cod=coalesce(p_gvpalletip_cod, gvpalletip_cod), peso=p_peso, bultos=p_bultos, estado='C'
    WHERE id=erp.alb_id($1, $2, $3, $4, $5);
  IF FOUND THEN tipo_mensaje := 'OK';
  ELSE tipo_mensaje := 'ERROR'; mensaje := format('No existe el albarán %s/%s', p_ggalbtip_cod, p_n_albaran); END IF;
END $$;
