#!/usr/bin/env bash
# The start command: builds the WPServer host (when needed), starts the database (scripts/db-start.sh: PostgreSQL,
# the SQL Server stand-in, the ODBC DSN keys) and runs the host in the foreground under Mono until Ctrl+C.
# The event log (source WPServer) goes to files under $MONO_EVENTLOG_DIR (default /tmp/welteren-eventlog).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build WPServer/WPServer.csproj -nologo -v q >/dev/null
bash scripts/db-start.sh
export MONO_IOMAP=all MONO_EVENTLOG_TYPE=${MONO_EVENTLOG_TYPE:-local:${MONO_EVENTLOG_DIR:-/tmp/welteren-eventlog}}
exec mono WPServer/bin/Debug/WPServer.exe
