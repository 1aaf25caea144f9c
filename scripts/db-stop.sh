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
if [ -f "$DB_STATE/pg/PG_VERSION" ]; then
    if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$PGBIN/pg_ctl" -D "$DB_STATE/pg" -m fast stop; else "$PGBIN/pg_ctl" -D "$DB_STATE/pg" -m fast stop; fi
fi
exit 0
