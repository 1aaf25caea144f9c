#!/usr/bin/env bash
# Builds the solution and runs the tests under Mono (the README's test command).
# Installs Mono, Xvfb, OpenSSL, gcc, PostgreSQL and CUPS from Debian's packages when they are missing.
set -euo pipefail
cd "$(dirname "$0")/.."

need=""
command -v mono >/dev/null || need="$need mono-complete"
command -v xvfb-run >/dev/null || need="$need xvfb xauth"
command -v openssl >/dev/null || need="$need openssl"
command -v gcc >/dev/null || need="$need gcc"
ls /usr/lib/postgresql/*/bin/initdb >/dev/null 2>&1 || need="$need postgresql"
command -v lpr >/dev/null && [ -x /usr/sbin/cupsd ] || need="$need cups-daemon cups-client cups-bsd"
if [ -n "$need" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi
export MONO_IOMAP=all

dotnet build WELTEREN.sln -nologo -v q
# PostgreSQL, the SQL Server stand-in and the DSN settings
bash scripts/db-start.sh
# a private CUPS with the printer Till (005's printing)
bash scripts/printer-start.sh
export CUPS_SERVER=${PRINTER_STATE:-/tmp/welteren-cups}/cups.sock
log=$(mktemp)
set +e
# No shadow copies: Mono looks for the native stand-ins (libWPComm.so, libuser32.so) next to the assembly.
xvfb-run -a dotnet test tests/WELTEREN.Tests.csproj --no-build -nologo -- xUnit.ShadowCopy=false 2>&1 | tee "$log"
rc=${PIPESTATUS[0]}
set -e
# the plain closing line: "tests: N passed, N failed"
sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\),.*/tests: \2 passed, \1 failed/p' "$log" | tail -n 1
rm -f "$log"
exit $rc
