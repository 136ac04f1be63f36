#!/usr/bin/env bash
# Shared by test.sh and start.sh: installs what is missing, starts MariaDB (loaded from db/schema.sql)
# and the stand-in server stubs/server.js.
set -euo pipefail
ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"

install_missing() {
  local need=()
  command -v mono >/dev/null || need+=(mono-complete)
  [ -x /usr/sbin/mariadbd ] || [ -x /usr/sbin/mysqld ] || need+=(mariadb-server)
  command -v xvfb-run >/dev/null || need+=(xvfb)
  command -v xauth >/dev/null || need+=(xauth)
  [ -d /usr/share/fonts/truetype/nanum ] || need+=(fonts-nanum)
  if [ ${#need[@]} -gt 0 ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
  fi
  [ -d "$ROOT/stubs/node_modules" ] || (cd "$ROOT/stubs" && npm ci --silent)
}

start_db() {
  mysqladmin ping >/dev/null 2>&1 || service mariadb start >/dev/null
  for _ in $(seq 30); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
  mysql -e "CREATE USER IF NOT EXISTS 'clicksocket'@'localhost' IDENTIFIED BY 'clicksocket';
            CREATE USER IF NOT EXISTS 'clicksocket'@'127.0.0.1' IDENTIFIED BY 'clicksocket';
            GRANT ALL ON *.* TO 'clicksocket'@'localhost'; GRANT ALL ON *.* TO 'clicksocket'@'127.0.0.1';"
}

# load_schema fresh: drop and reload; load_schema: only where cs2002 is not there yet
load_schema() {
  if [ "${1:-}" = fresh ] || ! mysql -e "USE cs2002" 2>/dev/null; then
    mysql -e "DROP DATABASE IF EXISTS cs2002; DROP DATABASE IF EXISTS exam;"
    mysql < "$ROOT/db/schema.sql"
  fi
}

start_stub_server() {
  if ! curl -s -o /dev/null http://127.0.0.1:3100/_log; then
    (cd "$ROOT/stubs" && exec node server.js > "$ROOT/stubs/server.log" 2>&1 < /dev/null) &
    STUB_PID=$!
    for _ in $(seq 30); do curl -s -o /dev/null http://127.0.0.1:3100/_log && break; sleep 0.5; done
  fi
}
