#!/usr/bin/env bash
# Stops what start.sh started.
. "$(dirname "$0")/env.sh"
[ -f "$RUN/nginx.pid" ] && nginx -c "$RUN/nginx.conf" -s stop 2>/dev/null
for name in site menu; do
  [ -f "$RUN/$name.pid" ] && kill "$(cat "$RUN/$name.pid")" 2>/dev/null && rm -f "$RUN/$name.pid"
done
[ -f "$RUN/pg/PG_VERSION" ] && as_pg "$PG_BIN/pg_ctl" -D "$RUN/pg" -w stop >/dev/null 2>&1
exit 0
