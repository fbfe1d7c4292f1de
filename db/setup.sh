#!/usr/bin/env bash
# Starts MariaDB on this machine when it is not running, then, when they are missing, creates the infra
# database (QuaviRaInfra) and the organization's data database (QuaviRaData), the project's local user, the
# schemas and the seed data. With --reset, both databases are dropped and made anew.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
if ! mysqladmin ping >/dev/null 2>&1; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  (mysqld_safe --user=mysql >/dev/null 2>&1 &)
  for _ in $(seq 60); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
fi
if [ "${1:-}" = "--reset" ]; then
  mysql -e "DROP DATABASE IF EXISTS QuaviRaInfra; DROP DATABASE IF EXISTS QuaviRaData;"
fi
if [ -z "$(mysql -N -e "SHOW DATABASES LIKE 'QuaviRaInfra'")" ]; then
  mysql <<'SQL'
CREATE DATABASE QuaviRaInfra CHARACTER SET utf8mb4;
CREATE DATABASE QuaviRaData CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'quavira'@'localhost' IDENTIFIED BY 'quavira';
CREATE USER IF NOT EXISTS 'quavira'@'127.0.0.1' IDENTIFIED BY 'quavira';
GRANT ALL ON QuaviRaInfra.* TO 'quavira'@'localhost', 'quavira'@'127.0.0.1';
GRANT ALL ON QuaviRaData.* TO 'quavira'@'localhost', 'quavira'@'127.0.0.1';
SQL
  mysql QuaviRaInfra < "$here/infra.sql"
  mysql QuaviRaData < "$here/data.sql"
  mysql < "$here/seed.sql"
fi
echo "MariaDB ready: QuaviRaInfra and QuaviRaData"
