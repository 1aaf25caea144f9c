#!/bin/bash
# Starts the database the code talks to: a private PostgreSQL cluster with db/*.sql loaded, the SQL Server
# stand-in (stubs/SqlServer) in front of it on 127.0.0.1, and the ODBC DSN keys in Mono's registry.
# Re-runnable: the cluster is kept, the schemas are loaded anew, the stand-in is restarted.
# Settings: SQLSERVER_PORT (1433), PGPORT (55432), DB_STATE (/tmp/welteren-db), DSNS ("WPServer Winprism"),
# MONO_REGISTRY_PATH (/etc/mono/registry). Trusted_Connection is No: Mono's SqlClient cannot do integrated
# security here (its GSSAPI finds no Kerberos), so the code logs in with the user and password it is given.
set -e
ROOT=$(cd "$(dirname "$0")/.." && pwd)
SQLSERVER_PORT=${SQLSERVER_PORT:-1433}
PGPORT=${PGPORT:-55432}
DB_STATE=${DB_STATE:-/tmp/welteren-db}
DSNS=${DSNS:-"WPServer Winprism"}
PGBIN=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)
PGDATA="$DB_STATE/pg"
mkdir -p "$DB_STATE"

# As root the cluster runs as postgres.
as_pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
if [ ! -f "$PGDATA/PG_VERSION" ]; then
    mkdir -p "$PGDATA"
    [ "$(id -u)" = 0 ] && chown postgres "$PGDATA"
    as_pg "$PGBIN/initdb" -D "$PGDATA" -U postgres -A trust >/dev/null
fi
if ! as_pg "$PGBIN/pg_ctl" -D "$PGDATA" status >/dev/null 2>&1; then
    as_pg "$PGBIN/pg_ctl" -D "$PGDATA" -l "$PGDATA/server.log" -w \
        -o "-p $PGPORT -k $PGDATA -c listen_addresses=127.0.0.1" start >/dev/null
fi
for f in "$ROOT/stubs/SqlServer/tsql.sql" "$ROOT"/db/*.sql; do
    PGOPTIONS="-c client_min_messages=warning" psql -q -X -v ON_ERROR_STOP=1 -h 127.0.0.1 -p "$PGPORT" -U postgres -d postgres -f "$f" >/dev/null
done

# The stand-in.
"$ROOT/scripts/db-stop.sh" --stand-in-only
dotnet build "$ROOT/stubs/SqlServer" -nologo -v q -o "$DB_STATE/sqlserver" >/dev/null
if (exec 3<>"/dev/tcp/127.0.0.1/$SQLSERVER_PORT") 2>/dev/null; then
    echo "port $SQLSERVER_PORT is taken: set SQLSERVER_PORT" >&2; exit 1
fi
nohup dotnet "$DB_STATE/sqlserver/SqlServer.dll" "$SQLSERVER_PORT" \
    "Host=127.0.0.1;Port=$PGPORT;Username=postgres;Database=postgres" "$ROOT/db" \
    >"$DB_STATE/sqlserver.log" 2>&1 &
echo $! >"$DB_STATE/sqlserver.pid"
for _ in $(seq 100); do
    (exec 3<>"/dev/tcp/127.0.0.1/$SQLSERVER_PORT") 2>/dev/null && break
    sleep 0.2
done
(exec 3<>"/dev/tcp/127.0.0.1/$SQLSERVER_PORT") 2>/dev/null || { cat "$DB_STATE/sqlserver.log" >&2; exit 1; }

# HKLM\Software\ODBC\ODBC.INI\<dsn> as Mono keeps it: a folder per key, its values in values.xml.
for dsn in $DSNS; do
    key="${MONO_REGISTRY_PATH:-/etc/mono/registry}/LocalMachine/software/odbc/odbc.ini/${dsn,,}"
    mkdir -p "$key"
    cat >"$key/values.xml" <<XML
<values>
<value name="Server" type="string">127.0.0.1,$SQLSERVER_PORT</value>
<value name="Database" type="string">prism</value>
<value name="Trusted_Connection" type="string">No</value>
</values>
XML
done
echo "SQL Server stand-in on 127.0.0.1,$SQLSERVER_PORT (PostgreSQL on 127.0.0.1:$PGPORT); DSNs: $DSNS"
