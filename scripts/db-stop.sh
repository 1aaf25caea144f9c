#!/bin/bash
# Stops the SQL Server stand-in and the private PostgreSQL cluster that scripts/db-start.sh started.
# With --stand-in-only the cluster keeps running.
DB_STATE=${DB_STATE:-/tmp/welteren-db}
if [ -f "$DB_STATE/sqlserver.pid" ]; then
    kill "$(cat "$DB_STATE/sqlserver.pid")" 2>/dev/null
    rm -f "$DB_STATE/sqlserver.pid"
    sleep 0.5
fi
[ "$1" = --stand-in-only ] && exit 0
PGBIN=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)
as_pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
if [ -f "$DB_STATE/pg/PG_VERSION" ] && as_pg "$PGBIN/pg_ctl" -D "$DB_STATE/pg" status >/dev/null 2>&1; then
    as_pg "$PGBIN/pg_ctl" -D "$DB_STATE/pg" -m fast stop >/dev/null
fi
exit 0
