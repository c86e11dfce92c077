#!/usr/bin/env bash
# Builds and starts SelteRia on 127.0.0.1 with its stand-ins: PostgreSQL + orafce for the Oracle
# database, stubs/CommonWS for the authority menu service, nginx + fastcgi-mono-server4 for IIS.
# SELTERIA_FRESH_DB=1 drops the database first.
set -euo pipefail
. "$(dirname "$0")/env.sh"
"$ROOT/scripts/install.sh"
rmdir "$ROOT/src/SelteRia/ReportImages\\" 2>/dev/null || true   # MSBuild cannot glob past that folder: it is there only while the site runs
dotnet build "$ROOT/src/SelteRia/SelteRia.csproj" -nologo -v q
mkdir -p "$RUN"
mkdir -p "$ROOT/src/SelteRia/ReportImages\\"   # the chart pages list "ReportImages\" (their Windows folder) before saving a chart: a folder of that name here

# PostgreSQL with orafce, search_path as Oracle's names need it
if [ ! -f "$RUN/pg/PG_VERSION" ]; then
  mkdir -p "$RUN/pg"; [ "$(id -u)" = 0 ] && chown postgres "$RUN/pg"
  as_pg "$PG_BIN/initdb" -D "$RUN/pg" -U postgres --auth=trust -E UTF8 --locale=C.UTF-8 >/dev/null
fi
as_pg "$PG_BIN/pg_ctl" -D "$RUN/pg" status >/dev/null 2>&1 ||
  as_pg "$PG_BIN/pg_ctl" -D "$RUN/pg" -w -l "$RUN/pg/server.log" \
    -o "-c listen_addresses=127.0.0.1 -p $PG_PORT -c unix_socket_directories=''" start >/dev/null
psql_pg() { psql -h 127.0.0.1 -p "$PG_PORT" -U postgres -v ON_ERROR_STOP=1 -q "$@"; }
[ "${SELTERIA_FRESH_DB:-}" = 1 ] && psql_pg -c "DROP DATABASE IF EXISTS selteria"
if [ -z "$(psql_pg -tAc "SELECT 1 FROM pg_database WHERE datname='selteria'")" ]; then
  psql_pg -c "DO \$\$BEGIN IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname='selteria') THEN CREATE ROLE selteria LOGIN PASSWORD 'selteria'; END IF; END\$\$"
  psql_pg -c "CREATE DATABASE selteria OWNER selteria"
  psql_pg -d selteria -c "CREATE EXTENSION orafce"
  psql_pg -c "ALTER DATABASE selteria SET search_path = oracle, \"\$user\", public, pg_catalog"
  PGOPTIONS="-c search_path=public" psql -h 127.0.0.1 -p "$PG_PORT" -U selteria -d selteria -v ON_ERROR_STOP=1 -q -f "$ROOT/db/schema.sql"
fi

# fastcgi-mono-server4 for the site and for the authority stand-in, nginx in front of both
start_fcgi() { # name, application folder, port
  if [ -f "$RUN/$1.pid" ] && kill -0 "$(cat "$RUN/$1.pid")" 2>/dev/null; then return; fi
  nohup fastcgi-mono-server4 /applications=/:"$2" /socket=tcp:127.0.0.1:"$3" \
    /logfile="$RUN/$1.log" /printlog=false > "$RUN/$1.out" 2>&1 &
  echo $! > "$RUN/$1.pid"
}
start_fcgi site "$ROOT/src/SelteRia" 9088
start_fcgi menu "$ROOT/stubs/CommonWS" 9089
mkdir -p "$RUN/nginx"
cat > "$RUN/nginx.conf" <<CONF
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events { worker_connections 64; }
http {
  access_log off;
  client_body_temp_path $RUN/nginx/body; fastcgi_temp_path $RUN/nginx/fastcgi;
  proxy_temp_path $RUN/nginx/proxy; uwsgi_temp_path $RUN/nginx/uwsgi; scgi_temp_path $RUN/nginx/scgi;
  client_max_body_size 20m;
  fastcgi_read_timeout 300;
  server {
    listen 127.0.0.1:$SITE_PORT;
    root $ROOT/src/SelteRia;
    location / { include /etc/nginx/fastcgi_params; fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; fastcgi_param PATH_INFO ""; fastcgi_pass 127.0.0.1:9088; }
  }
  server {
    listen 127.0.0.1:$MENU_PORT;
    root $ROOT/stubs/CommonWS;
    location / { include /etc/nginx/fastcgi_params; fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; fastcgi_param PATH_INFO ""; fastcgi_pass 127.0.0.1:9089; }
  }
}
CONF
if [ -f "$RUN/nginx.pid" ] && kill -0 "$(cat "$RUN/nginx.pid")" 2>/dev/null; then
  nginx -c "$RUN/nginx.conf" -s reload 2>/dev/null
else
  nginx -c "$RUN/nginx.conf" 2>/dev/null
fi

# the first request compiles the pages: wait for the login page
for i in $(seq 1 120); do
  curl -sf -o /dev/null "http://127.0.0.1:$SITE_PORT/Login.aspx" && break
  sleep 2
done
curl -sf -o /dev/null "http://127.0.0.1:$SITE_PORT/Login.aspx" || { echo "the site did not answer; see $RUN/*.log" >&2; exit 1; }
echo "SelteRia: http://127.0.0.1:$SITE_PORT/Login.aspx"
