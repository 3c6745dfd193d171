#!/usr/bin/env bash
# Stands in for the ERP's Oracle database server: a private PostgreSQL 15 cluster
# listening only on a unix socket in ${DALRAZO_BD_DIR:-/tmp/dalrazo-bd}.
#   servidor.sh start  - create the cluster if absent, start it, (re)load esquema/paquetes/datos
#   servidor.sh stop   - stop it (pid from postmaster.pid)
# Connection: Host=<dir>;Username=dalrazo;Database=dalrazo
set -euo pipefail
DIR=${DALRAZO_BD_DIR:-/tmp/dalrazo-bd}
DATA=$DIR/data
BIN=${PG_BIN:-/usr/lib/postgresql/15/bin}
SQL=$(cd "$(dirname "$0")" && pwd)
export PGCLIENTENCODING=UTF8 PGOPTIONS="-c client_min_messages=warning"

# initdb/pg_ctl as postgres when run by root (the server refuses to run as root)
as_owner() {
  if [ "$(id -u)" = 0 ]; then
    if command -v runuser >/dev/null; then (cd / && runuser -u postgres -- "$@")
    else (cd / && su -s /bin/sh postgres -c "$(printf '%q ' "$@")"); fi
  else "$@"; fi
}
psql_() { "$BIN/psql" -X -q -v ON_ERROR_STOP=1 -h "$DIR" -U dalrazo "$@"; }
running() { [ -f "$DATA/postmaster.pid" ] && as_owner "$BIN/pg_ctl" status -D "$DATA" >/dev/null 2>&1; }

start() {
  mkdir -p "$DIR"; chmod 755 "$DIR"
  [ "$(id -u)" = 0 ] && chown -R postgres: "$DIR"
  if [ ! -f "$DATA/PG_VERSION" ]; then
    as_owner "$BIN/initdb" -D "$DATA" -U dalrazo --auth=trust -E UTF8 --no-locale >"$DIR/initdb.log"
    cat >>"$DATA/postgresql.conf" <<EOF
listen_addresses = ''
unix_socket_directories = '$DIR'
fsync = off
synchronous_commit = off
full_page_writes = off
EOF
  fi
  running || as_owner "$BIN/pg_ctl" start -w -t 60 -D "$DATA" -l "$DIR/server.log" >/dev/null
  for _ in $(seq 60); do "$BIN/pg_isready" -q -h "$DIR" && break; sleep 0.5; done
  [ -n "$(psql_ -d postgres -tAc "SELECT 1 FROM pg_database WHERE datname='dalrazo'")" ] ||
    psql_ -d postgres -c "CREATE DATABASE dalrazo"
  for f in esquema paquetes datos; do psql_ -d dalrazo -1 -f "$SQL/$f.sql"; done
  echo "dalrazo-bd ready: Host=$DIR;Username=dalrazo;Database=dalrazo"
}

stop() {
  if running; then as_owner "$BIN/pg_ctl" stop -D "$DATA" -m fast -w >/dev/null; echo "dalrazo-bd stopped"
  else echo "dalrazo-bd not running"; fi
}

case "${1:-}" in
  start) start ;;
  stop) stop ;;
  *) echo "usage: $0 start|stop" >&2; exit 2 ;;
esac
