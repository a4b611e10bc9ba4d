#!/usr/bin/env bash
# ./site.sh setup | test | start | stop
#   setup: installs what the site and the tests need (Debian packages, the npm script files)
#   test:  builds, starts the database and the site, runs the tests, stops what it started
#   start: builds, starts the database and the site on http://127.0.0.1:8080 (stop them with ./site.sh stop)
set -euo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
SITE=$ROOT/src/Obrivex_DB
RUN=$ROOT/.run
PGDATA=$RUN/pgdata

as_postgres() {
    if [ "$(id -u)" = 0 ]; then (cd / && su postgres -s /bin/sh -c "$*"); else sh -c "$*"; fi
}

# As root, the postgres user runs the database: where it cannot reach this folder, the data lives under /var/tmp.
if [ "$(id -u)" = 0 ] && ! as_postgres "test -x '$ROOT'"; then
    PGDATA=/var/tmp/obrivex_db-$(printf %s "$ROOT" | md5sum | cut -c1-8)/pgdata
fi
PGPORT=5433
DB=obrivex_form_s_o
URL=http://127.0.0.1:8080

setup() {
    local packages="mono-complete mono-fastcgi-server4 nginx-light postgresql"
    if ! dpkg -s $packages >/dev/null 2>&1; then
        local sudo=""; [ "$(id -u)" = 0 ] || sudo=sudo
        $sudo apt-get update
        DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y --no-install-recommends $packages
    fi
    (cd "$ROOT" && npm ci --no-audit --no-fund)
    mkdir -p "$SITE/Scripts"
    cp "$ROOT/node_modules/jquery/dist/jquery.js" \
       "$ROOT/node_modules/jquery-validation/dist/jquery.validate.js" \
       "$ROOT/node_modules/jquery-validation-unobtrusive/dist/jquery.validate.unobtrusive.js" "$SITE/Scripts/"
}

run_nginx() {
    nginx -p "$ROOT/" -c "$ROOT/nginx.conf" -e "$RUN/nginx-error.log" "$@"
}

build() {
    dotnet build "$SITE/Obrivex_DB.csproj" -nologo -v quiet
}

start_database() {
    mkdir -p "$RUN"
    if [ ! -d "$PGDATA" ]; then
        mkdir -p "$PGDATA"
        [ "$(id -u)" != 0 ] || chown postgres "$PGDATA"
        as_postgres "$(command -v initdb) -D '$PGDATA' -U postgres --auth=trust -E UTF8 >/dev/null"
    fi
    if ! as_postgres "$(command -v pg_ctl) -D '$PGDATA' status" >/dev/null 2>&1; then
        as_postgres "$(command -v pg_ctl) -D '$PGDATA' -l '$PGDATA/postgres.log' -w -o \"-p $PGPORT -c listen_addresses=127.0.0.1 -c unix_socket_directories=''\" start" >/dev/null
    fi
    local psql="psql -h 127.0.0.1 -p $PGPORT -U postgres -v ON_ERROR_STOP=1 -q"
    if [ -z "$($psql -tAc "SELECT 1 FROM pg_database WHERE datname = '$DB'")" ]; then
        $psql -c "CREATE DATABASE $DB"
        $psql -d $DB -f "$SITE/App_Data/schema.sql" -f "$SITE/App_Data/sample.sql"
    fi
}

start_site() {
    mkdir -p "$RUN"
    if [ ! -f "$RUN/fastcgi.pid" ] || ! kill -0 "$(cat "$RUN/fastcgi.pid")" 2>/dev/null; then
        fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:9000 >"$RUN/fastcgi.log" 2>&1 &
        echo $! >"$RUN/fastcgi.pid"
    fi
    [ -f "$RUN/nginx.pid" ] && kill -0 "$(cat "$RUN/nginx.pid")" 2>/dev/null || run_nginx
    for _ in $(seq 120); do
        curl -sf -o /dev/null "$URL/Historia_Clinica/Edit/1" && return 0
        sleep 1
    done
    echo "the site did not answer; see $RUN/fastcgi.log" >&2
    return 1
}

stop() {
    [ -f "$RUN/nginx.pid" ] && run_nginx -s stop 2>/dev/null || true
    if [ -f "$RUN/fastcgi.pid" ]; then
        local pid; pid=$(cat "$RUN/fastcgi.pid")
        kill "$pid" 2>/dev/null || true
        for _ in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
        rm -f "$RUN/fastcgi.pid"
    fi
    [ -d "$PGDATA" ] && as_postgres "$(command -v pg_ctl) -D '$PGDATA' -m fast stop" >/dev/null 2>&1 || true
}

case "${1:-}" in
    setup) setup ;;
    test)
        build
        trap stop EXIT
        start_database
        start_site
        dotnet test "$ROOT/tests/Obrivex_DB.Tests/Obrivex_DB.Tests.csproj" -nologo
        ;;
    start)
        build
        start_database
        start_site
        echo "Open $URL/Historia_Clinica/Edit/1"
        ;;
    stop) stop ;;
    *) echo "usage: $0 setup|test|start|stop" >&2; exit 2 ;;
esac
