#!/usr/bin/env bash
# Starts MariaDB and the SQL Server stand-in (127.0.0.1, port SQLSERVER_PORT or 1433) when they are
# not running, and creates the login that the stand-in passes on to MariaDB: user opus, password opus.
set -euo pipefail
cd "$(dirname "$0")"
port=${SQLSERVER_PORT:-1433}
if ! mariadb-admin ping --silent 2>/dev/null; then
  service mariadb start >/dev/null 2>&1 || (mysqld_safe >/dev/null 2>&1 &)
  for _ in $(seq 60); do mariadb-admin ping --silent 2>/dev/null && break; sleep 1; done
fi
mariadb -e "CREATE USER IF NOT EXISTS 'opus'@'localhost' IDENTIFIED BY 'opus'; GRANT ALL ON *.* TO 'opus'@'localhost';"
if ! (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; then
  dotnet build -c Release -v q -nologo
  nohup dotnet bin/Release/net10.0/SqlServer.dll > "${TMPDIR:-/tmp}/sqlserver-standin.log" 2>&1 &
  for _ in $(seq 30); do (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break; sleep 1; done
fi
echo "MariaDB and the SQL Server stand-in are up on 127.0.0.1:$port (login opus / opus)"
