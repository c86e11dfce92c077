#!/usr/bin/env bash
# Installs what the site and its stand-ins need, where it is missing (Debian 12).
set -euo pipefail
. "$(dirname "$0")/env.sh"
missing=()
for p in mono-complete mono-fastcgi-server4 nginx-light postgresql-15 postgresql-15-orafce; do
  dpkg -s "$p" >/dev/null 2>&1 || missing+=("$p")
done
if [ ${#missing[@]} -gt 0 ]; then
  $SUDO apt-get update
  DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y --no-install-recommends "${missing[@]}"
fi
command -v dotnet >/dev/null || { echo "the .NET SDK (dotnet) is needed to build" >&2; exit 1; }
