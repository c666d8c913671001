#!/usr/bin/env bash
# Starts MariaDB (standing in for Oracle, see README.md) on 127.0.0.1 only, drops and creates the
# database and loads db/schema.sql and db/data.sql. Installs mariadb-server when it is missing.
# Settings: SOLLEFEN_DB_PORT (3307), SOLLEFEN_DB_DIR (/tmp/sollefen-mariadb), SOLLEFEN_DB_NAME (sollefen).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
port=${SOLLEFEN_DB_PORT:-3307}
dir=${SOLLEFEN_DB_DIR:-/tmp/sollefen-mariadb}
name=${SOLLEFEN_DB_NAME:-sollefen}

if ! command -v mariadbd >/dev/null 2>&1; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null
fi

mkdir -p "$dir"
cat > "$dir/my.cnf" <<CNF
[mariadbd]
datadir=$dir/data
socket=$dir/mariadb.sock
pid-file=$dir/mariadb.pid
log-error=$dir/error.log
port=$port
bind-address=127.0.0.1
lower_case_table_names=1
user=root
CNF

client=(mariadb --defaults-file="$dir/my.cnf" --socket="$dir/mariadb.sock" -uroot)
if ! mariadb-admin --socket="$dir/mariadb.sock" -uroot ping >/dev/null 2>&1; then
  if [ ! -d "$dir/data/mysql" ]; then
    mariadb-install-db --defaults-file="$dir/my.cnf" --auth-root-authentication-method=normal >/dev/null
  fi
  setsid mariadbd --defaults-file="$dir/my.cnf" </dev/null >/dev/null 2>&1 &
  for _ in $(seq 60); do
    mariadb-admin --socket="$dir/mariadb.sock" -uroot ping >/dev/null 2>&1 && break
    sleep 1
  done
fi

"${client[@]}" -e "DROP DATABASE IF EXISTS $name; CREATE DATABASE $name;
  CREATE USER IF NOT EXISTS sollefen@'127.0.0.1'; CREATE USER IF NOT EXISTS sollefen@localhost;
  GRANT ALL ON $name.* TO sollefen@'127.0.0.1'; GRANT ALL ON $name.* TO sollefen@localhost;"
"${client[@]}" "$name" < "$here/schema.sql"
"${client[@]}" "$name" < "$here/data.sql"
echo "MariaDB on 127.0.0.1:$port, database $name loaded"
