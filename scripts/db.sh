#!/bin/bash
# Starts MariaDB (SQL Server stand-in) on 127.0.0.1:3306 with its data under .run/ and
# creates database gamepay (user gamepay/gamepay) from database/schema.sql when it is absent.
set -e
export PATH="$PATH:/usr/sbin:/sbin"
cd "$(dirname "$0")/.."
ROOT=$(pwd)
RUN="$ROOT/.run/mariadb"
CNF="$ROOT/database/my.cnf"
SOCK="$RUN/mysqld.sock"
ME=$(id -un)
MY="mariadb --no-defaults --socket=$SOCK -u $ME"

if ! command -v mariadbd >/dev/null 2>&1; then
    apt-get install -y mariadb-server >/dev/null
fi
mkdir -p "$RUN"
if [ ! -d "$RUN/data/mysql" ]; then
    mariadb-install-db --defaults-file="$CNF" --datadir="$RUN/data" --user="$ME" \
        --auth-root-authentication-method=socket >"$RUN/install.log" 2>&1
fi
if ! $MY -e "select 1" >/dev/null 2>&1; then
    setsid nohup mariadbd --defaults-file="$CNF" --datadir="$RUN/data" --socket="$SOCK" \
        --pid-file="$RUN/mariadbd.pid" --log-error="$RUN/error.log" --user="$ME" >/dev/null 2>&1 < /dev/null &
    for i in $(seq 1 60); do
        $MY -e "select 1" >/dev/null 2>&1 && break
        sleep 1
    done
    $MY -e "select 1" >/dev/null || { tail -20 "$RUN/error.log"; exit 1; }
fi
if [ -z "$($MY -N -e "show databases like 'gamepay'")" ]; then
    $MY -e "create database gamepay character set utf8mb4 collate utf8mb4_general_ci"
    $MY -e "create user if not exists 'gamepay'@'127.0.0.1' identified by 'gamepay';
        create user if not exists 'gamepay'@'localhost' identified by 'gamepay';
        grant all on gamepay.* to 'gamepay'@'127.0.0.1';
        grant all on gamepay.* to 'gamepay'@'localhost';
        grant select on mysql.proc to 'gamepay'@'127.0.0.1';
        grant select on mysql.proc to 'gamepay'@'localhost';"
    $MY --default-character-set=utf8mb4 gamepay < "$ROOT/database/schema.sql" || { $MY -e "drop database gamepay"; exit 1; }
fi
echo "MariaDB up on 127.0.0.1:3306 (database gamepay)"
