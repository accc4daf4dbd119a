#!/usr/bin/env bash
# PellaLia: ./run.sh test   sets up MariaDB and the front-end packages, builds, and runs the tests;
#           ./run.sh start  does the same set-up and serves the site on http://127.0.0.1:5000.
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
src="$root/src/PellaLia"
graph_url=http://127.0.0.1:5001

# MariaDB from Debian's packages, started, with the pellalia user (the tests make their own database).
if ! command -v mariadb >/dev/null || ! command -v mariadbd >/dev/null; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null
fi
mariadb-admin ping --silent 2>/dev/null || service mariadb start
mariadb -uroot -e "CREATE USER IF NOT EXISTS 'pellalia'@'localhost' IDENTIFIED BY 'pellalia';
  CREATE USER IF NOT EXISTS 'pellalia'@'127.0.0.1' IDENTIFIED BY 'pellalia';
  GRANT ALL ON \`pellalia%\`.* TO 'pellalia'@'localhost'; GRANT ALL ON \`pellalia%\`.* TO 'pellalia'@'127.0.0.1';"
if ! mariadb -uroot -e "USE pellalia" 2>/dev/null; then
  mariadb -uroot -e "CREATE DATABASE pellalia CHARACTER SET utf8mb4"
  mariadb -uroot pellalia < "$src/schema.sql"
fi

(cd "$src" && npm ci --no-audit --no-fund --loglevel=error)

# The Facebook Graph stand-in (stubs/FacebookGraph) answers the calls a saved service makes.
dotnet build "$root/stubs/FacebookGraph" -v q -nologo >/dev/null
dotnet "$root/stubs/FacebookGraph/bin/Debug/net10.0/FacebookGraph.dll" --urls "$graph_url" >"$root/stubs/FacebookGraph/graph.log" 2>&1 &
graph_pid=$!
trap 'kill $graph_pid 2>/dev/null || true' EXIT
export WebConfig__GraphApiUrl=$graph_url

case "${1:-}" in
  test)  dotnet test "$root/tests/PellaLia.Tests" ;;
  start) cd "$src" && dotnet run --urls http://127.0.0.1:5000 ;;
  *)     echo "usage: ./run.sh test|start" >&2; exit 2 ;;
esac
