#!/usr/bin/env bash
# MariaDB (Debian's packages) stands in for MySQL: installs it when missing, starts it on
# 127.0.0.1:3306 and creates the database and user of src/appsettings.json. The user may create
# other databases too (the tests make one of their own).
set -euo pipefail
if ! command -v mariadbd-safe >/dev/null 2>&1; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null
fi
if ! mariadb-admin ping --silent >/dev/null 2>&1; then
  mkdir -p /run/mysqld
  chown mysql:mysql /run/mysqld
  (setsid mariadbd-safe --bind-address=127.0.0.1 --port=3306 >/dev/null 2>&1 &)
  for _ in $(seq 60); do
    mariadb-admin ping --silent >/dev/null 2>&1 && break
    sleep 1
  done
fi
mariadb -uroot <<'SQL'
CREATE DATABASE IF NOT EXISTS jalrano_admin CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'jalrano'@'localhost' IDENTIFIED BY 'jalrano';
CREATE USER IF NOT EXISTS 'jalrano'@'127.0.0.1' IDENTIFIED BY 'jalrano';
GRANT ALL PRIVILEGES ON *.* TO 'jalrano'@'localhost';
GRANT ALL PRIVILEGES ON *.* TO 'jalrano'@'127.0.0.1';
SQL
