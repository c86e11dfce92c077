#!/usr/bin/env bash
# Installs what is missing, builds, starts the site and its stand-ins on a fresh database with
# tests/data, runs the tests over HTTP, and stops what it started.
set -euo pipefail
. "$(dirname "$0")/env.sh"
trap '"$ROOT/scripts/stop.sh"' EXIT
SELTERIA_FRESH_DB=1 "$ROOT/scripts/start.sh"
for f in "$ROOT"/tests/data/*.sql; do
  [ -e "$f" ] && psql -h 127.0.0.1 -p "$PG_PORT" -U selteria -d selteria -v ON_ERROR_STOP=1 -q -f "$f"
done
dotnet test "$ROOT/tests/SelteRia.Tests/SelteRia.Tests.csproj" -nologo
