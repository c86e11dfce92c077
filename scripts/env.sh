# Settings shared by the scripts: ports on 127.0.0.1 and the folder of the running parts.
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
RUN=${SELTERIA_RUN:-/tmp/selteria}
SITE_PORT=8088          # the site (nginx)
MENU_PORT=8089          # the CommonWS authority stand-in (nginx), named in src/SelteRia/web.config
PG_PORT=5488            # PostgreSQL, named in src/SelteRia/web.config
PG_BIN=/usr/lib/postgresql/15/bin
SUDO=""; [ "$(id -u)" = 0 ] || SUDO=sudo
# PostgreSQL does not run as root: run it as the postgres user then.
as_pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
