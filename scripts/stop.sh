#!/usr/bin/env bash
# Stops what start.sh started.
. "$(dirname "$0")/env.sh"
[ -f "$RUN/nginx.pid" ] && nginx -c "$RUN/nginx.conf" -s stop 2>/dev/null
for name in site menu; do
  if [ -f "$RUN/$name.pid" ]; then
    pid=$(cat "$RUN/$name.pid"); kill "$pid" 2>/dev/null
    while kill -0 "$pid" 2>/dev/null; do sleep 0.2; done
    rm -f "$RUN/$name.pid"
  fi
done
[ -f "$RUN/pg/PG_VERSION" ] && as_pg "$PG_BIN/pg_ctl" -D "$RUN/pg" -w stop >/dev/null 2>&1
rmdir "$ROOT/src/SelteRia/ReportImages\\" 2>/dev/null   # see start.sh
exit 0
