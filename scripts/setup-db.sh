#!/usr/bin/env bash
# Starts MariaDB when it isn't running, creates database pms and its user guide on this machine,
# and loads the schema. The connection string settings point at them.
set -euo pipefail
top=$(cd "$(dirname "$0")/.." && pwd)
if ! mysqladmin ping >/dev/null 2>&1; then
  service mariadb start >/dev/null
fi
mysql <<'SQL'
CREATE DATABASE IF NOT EXISTS pms CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'guide'@'localhost' IDENTIFIED BY 'guide';
CREATE USER IF NOT EXISTS 'guide'@'127.0.0.1' IDENTIFIED BY 'guide';
GRANT ALL ON pms.* TO 'guide'@'localhost';
GRANT ALL ON pms.* TO 'guide'@'127.0.0.1';
SQL
mysql --default-character-set=utf8mb4 pms < "$top/PartialViewGuideDisplayScreen/sql/schema.sql"
