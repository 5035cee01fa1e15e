#!/bin/bash
# Starts MariaDB if it isn't running, creates the databases and the user of src/App.config and loads db/schema.sql.
set -euo pipefail
cd "$(dirname "$0")"
if ! mysqladmin -uroot ping --silent >/dev/null 2>&1; then
  service mariadb start >/dev/null 2>&1 || (mysqld_safe >/dev/null 2>&1 &)
  for i in $(seq 1 30); do mysqladmin -uroot ping --silent >/dev/null 2>&1 && break; sleep 1; done
fi
mysql -uroot <<'SQL'
CREATE DATABASE IF NOT EXISTS eigenbeleg CHARACTER SET utf8mb4;
CREATE DATABASE IF NOT EXISTS app_database CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'eigenbeleg'@'localhost' IDENTIFIED BY 'eigenbeleg';
CREATE USER IF NOT EXISTS 'eigenbeleg'@'127.0.0.1' IDENTIFIED BY 'eigenbeleg';
GRANT ALL ON *.* TO 'eigenbeleg'@'localhost';
GRANT ALL ON *.* TO 'eigenbeleg'@'127.0.0.1';
FLUSH PRIVILEGES;
SQL
mysql -uroot --default-character-set=utf8mb4 eigenbeleg < schema.sql
mysql -uroot --default-character-set=utf8mb4 app_database < schema.sql
