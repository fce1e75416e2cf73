#!/usr/bin/env bash
# The test command: makes MariaDB (standing for MySQL) ready for the tests, then runs them.
set -euo pipefail
cd "$(dirname "$0")/.."

if ! mariadb-admin ping --silent 2>/dev/null; then
    if ! command -v mariadbd >/dev/null; then
        apt-get update -qq
        DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null
    fi
    service mariadb start
fi

mariadb <<'SQL'
CREATE USER IF NOT EXISTS 'inventory'@'localhost' IDENTIFIED BY 'inventory';
GRANT ALL PRIVILEGES ON `inventory\_test%`.* TO 'inventory'@'localhost';
SQL
export DATALAYER_MYSQL="server=localhost;port=3306;database=inventory_test;user=inventory;password=inventory"

dotnet test tests/DataLayer.Tests "$@"
