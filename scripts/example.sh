#!/usr/bin/env bash
# Runs the examples that play the hosts of 001, 003, 004, 005, 007's rental wrapper and 008 on made-up input,
# with the local peers some jobs need (SMTP, HTTP, TLS, the rental service, the WPServer host and its database, a
# printer; 127.0.0.1 only, stopped at the end), and prints what each job gives.
#   bash scripts/example.sh crystal          001 as Crystal's add-in loader calls it: C1, C2
#   bash scripts/example.sh sqlclr           003 as SQL Server calls it: Q1-Q4
#   bash scripts/example.sh pos [JOB...]     004 as the POS program calls it: U1-U16 (all, or those named);
#                                            U1-U4, U6 and U10 on the database (scripts/db-start.sh, loaded anew)
#   bash scripts/example.sh reports [JOB...] 005 as the POS and back-office program calls it: R1-R14 but R8,
#                                            on the database (scripts/db-start.sh, loaded anew) and a printer (CUPS)
#   bash scripts/example.sh rental [JOB...]  007's TelrolixRentalProgram as a script calls it: T1-T6
#   bash scripts/example.sh wpserver         008 as the configuration program calls it, and the host: D4, D3, D2, D1, H2
#                                            (the database of scripts/db-start.sh: DB_STATE, PGPORT, SQLSERVER_PORT, ...)
# Files (screenshots, logs) go to $EXAMPLE_OUT (default /tmp/welteren-examples).
set -euo pipefail
cd "$(dirname "$0")/.."
[ -n "${DISPLAY:-}" ] || exec xvfb-run -a bash "$0" "$@"
export MONO_IOMAP=all
out=${EXAMPLE_OUT:-/tmp/welteren-examples}
rm -rf "$out" && mkdir -p "$out"
dotnet build WELTEREN.sln -nologo -v q >/dev/null

pids=()
db=
trap 'for p in "${pids[@]}"; do kill "$p" 2>/dev/null || true; done; [ -z "$db" ] || bash scripts/db-stop.sh' EXIT
crystal() { mono examples/CrystalAddinHost/bin/Debug/CrystalAddinHost.exe "$@"; }
sqlclr() { mono examples/SqlClrHost/bin/Debug/SqlClrHost.exe "$@"; }
pos() { timeout 60 mono examples/PosComHost/bin/Debug/PosComHost.exe "$@"; }
rental() { timeout 60 mono examples/RentalScript/bin/Debug/RentalScript.exe "$@"; }
config() { timeout 60 mono examples/WPServerConfig/bin/Debug/WPServerConfig.exe "$@"; }
# sql QUERY [routing]: the query on the prism schema, the routing id given to it as the psql variable :routing
sql() { printf '%s\n' "set search_path = prism;" "$1" | psql -qX -h 127.0.0.1 -p "${PGPORT:-55432}" -U postgres -d postgres -v routing="${2:-0}"; }
# the message of the last event log entry of a source
lastlog() { tail -qn1 "$(grep -l "Source: $1" $(ls -v "$out"/eventlog/Application/*.log) | tail -n1)" | tr -d '\0'; echo; }
reports() { timeout 60 mono examples/ReportCaller/bin/Debug/ReportCaller.exe "$@"; }
# drive TITLE SHOT STEP...: the user at a dialog, by keys (k:KEYS) and typing (t:TEXT), a screenshot, then Return
drive() {
  local w s; w=$(timeout 30 xdotool search --sync --name "$1" | head -n 1); shift; sleep 1
  for s in "${@:2}"; do
    case $s in k:*) xdotool key --delay 150 --window "$w" ${s#k:};; t:*) xdotool type --window "$w" "${s#t:}";; esac 2>/dev/null
    sleep 0.3
  done
  import -window root "$out/$1.png"; echo "screenshot: $out/$1.png"
  xdotool key --window "$w" Return 2>/dev/null || true  # (fails when the window closes before the key's release)
}
# click TITLE X Y: the mouse on a dialog (once its message box closed, it takes no keys: Xvfb has no window manager)
click() { sleep 1; xdotool mousemove --window "$(xdotool search --name "$1" | head -n 1)" "$2" "$3" click 1 2>/dev/null; }
free_port() { python3 -c 'import socket; s=socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])'; }
wait_port() { for _ in $(seq ${2:-50}); do (echo >"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return; sleep 0.2; done; echo "no server on $1"; }
job() { echo; echo "== $*"; }

case "$1" in
crystal)
  # the report's field, as the POS program stored it (PCI encryption through 004)
  echo "store file" >"$out/store.txt"
  field=$(pos U7 "report phrase" 4111111111111111 0123456789abcdef 0123456789abcdef pw "$out/store.txt" |
          sed -n 's/^Encrypt (PCI) = //p')
  job "C1 Decrypt of $field"; crystal Decrypt "report phrase" "$field"
  job "C1 Decrypt with another pass phrase"; crystal Decrypt "other phrase" "$field"
  job "C2 DecryptMasking"; crystal DecryptMasking "report phrase" "$field"
  ;;
sqlclr)
  job "Q1 EXEC WP_HashString 'password', @h OUTPUT"; sqlclr WP_HashString password
  job "Q1 EXEC WP_HashStringSHA1 'password', @h OUTPUT"; sqlclr WP_HashStringSHA1 password
  for upce in 01234565 0425261 123456 12A456 1234565; do
    job "Q2 EXEC WP_UncompressUPCE '$upce', @upca OUTPUT"; sqlclr WP_UncompressUPCE $upce
  done
  for a in "1.23 5 1" "1.21 5 2" "1.24 5 3" "1.237 0 1"; do
    job "Q3 SELECT dbo.fnRoundMoney(${a// /, })"; sqlclr fnRoundMoney $a
  done
  job "Q3 SELECT dbo.fnCalculateTax(0, 0.08, 1, 1, 1)"; sqlclr fnCalculateTax 0 0.08 1 1 1
  job "Q3 SELECT dbo.fnCalculateTax(10, 0.08, 1, 1, 1): opens the context connection"; sqlclr fnCalculateTax 10 0.08 1 1 1
  job "Q4 SELECT dbo.GenerateWelterenSku(2, '9781234567890', 12345678, 12, 1, 0, 0, 0, 0)"
  sqlclr GenerateWelterenSku 2 9781234567890 12345678 12 1 0 0 0 0
  job "Q4 SELECT dbo.GenerateWelterenSku(2, NULL, 12345678, 12, 0, 0, 1, 0, 0)"
  sqlclr GenerateWelterenSku 2 NULL 12345678 12 0 0 1 0 0
  ;;
pos)
  shift
  todo=${*:-U1 U2 U3 U4 U5 U6 U7 U8 U9 U10 U11 U12 U13 U14 U15 U16}
  if [[ " $todo " =~ \ U(1|2|3|4|6|10)\  ]]; then db=1; bash scripts/db-start.sh >/dev/null; fi
  for j in $todo; do
    job "$j"
    case $j in
    U1)
      pos U1 7 & p=$!
      timeout 30 xdotool search --sync --onlyvisible --name '^OK$' >/dev/null; sleep 1
      import -window root "$out/U1-not-open.png"; xdotool key Return
      wait $p
      echo "screenshot: $out/U1-not-open.png (the message box of the second CloseStore)"
      ;;
    U2)
      # a made-up catalogue: catalogue 1, its product families 11 and 12, their items 111, 112 and 121 (each id is
      # its media set's too), and the base file names of each media set
      sql "insert into Catalog values (1, 1);
        insert into CatalogProductFamily values (11, 1, 11), (12, 1, 12);
        insert into CatalogItem values (111, 11, 111), (112, 11, 112), (121, 12, 121);
        insert into MediaBaseFileName values (1, 'spring-list', false, 1), (11, 'fiction', false, 1), (11, 'novels', false, 2),
          (12, 'poetry', true, 1), (12, 'verse', false, 2), (111, '9780000000011', false, 1),
          (112, '9780000000028', false, 1), (112, 'sku-112', false, 2), (121, '9780000000035', false, 1);"
      # the media base folder: files named <base file name><suffix of a display type>.<extension>
      mkdir -p "$out/media/covers"
      touch "$out"/media/{spring-list.jpg,fiction.jpg,fiction_thumb.jpg,novels.jpg,poetry.png,verse_zoom.png,sku-112.jpg,notes.txt} \
        "$out"/media/covers/{9780000000011.jpg,9780000000011_thumb.jpg,9780000000028_zoom.jpg}
      echo "-- the whole catalogue, base folder $out/media:"; pos U2 "$out/media" 1 0 0
      sql "delete from Media;"
      echo "-- item 112 of product family 11:"; pos U2 "$out/media" 1 11 112
      echo "-- a base folder that does not exist:"; pos U2 "$out/missing" 1 0 0
      ;;
    U3)
      # Each try: current password, new one, confirmation; the dialog's message, then Cancel (but after the change).
      for try in "mismatch register1 drawer22 drawer23" "wrong register9 drawer22 drawer22" "good register1 drawer22 drawer22"; do
        read -r name current new confirm <<<"$try"
        pos U3 "127.0.0.1,${SQLSERVER_PORT:-1433}" WPServer cashier1 "Your password has expired." "$new" & p=$!
        drive "Change User Password" "U3-$name" "t:$current" k:Tab "t:$new" k:Tab "t:$confirm"
        drive "^Password$" "U3-$name-message"
        [ "$name" = good ] || click "Change User Password" 227 265
        wait $p
      done
      ;;
    U4)
      # the passphrase of SystemParameters 2013 (db/security.sql): ledger2019 + vault. Each try: the old passphrase's
      # parts, the new one's first part after a capital R (Rack7, Register2025; and again as its confirmation), second
      # part till; the dialog's message, then Cancel (but after the change). Mono takes xdotool's typed capitals as
      # lower case, so the shift goes as a key of its own.
      id=$(sql "select SysParamID from SystemParameters where ParamType = 2013;" | sed -n '3s/ //gp')
      sql "select SysParamID, ParamType, ParamValue from SystemParameters where ParamType = 2013;"
      for try in "wrong-old ledger2018 vault egister2025" "pattern ledger2019 vault ack7" "good ledger2019 vault egister2025"; do
        read -r name old1 old2 new1 <<<"$try"
        pos U4 "127.0.0.1,${SQLSERVER_PORT:-1433}" pos pos "$id" & p=$!
        drive "^Password$" "U4-$name" "t:$old1" 'k:Tab shift+r' "t:$new1" 'k:Tab shift+r' "t:$new1" k:Tab "t:$old2" k:Tab t:till k:Tab t:till
        [ "$name" = good ] || { drive "^Change Password$" "U4-$name-message"; click "^Password$" 291 206; }
        wait $p
      done
      sql "select SysParamID, ParamType, ParamValue from SystemParameters where ParamType = 2013; select * from OldPassword;"
      ;;
    U5)
      convert -size 800x600 gradient:gold-navy "$out/swatch.png"
      pos U5 "$out/swatch.png" 50 25 & p=$!
      w=$(timeout 30 xdotool search --sync --name "Select Swatch" | head -n 1)
      sleep 1; import -window root "$out/U5-open.png"
      xdotool mousemove --window "$w" 100 150 click 1 2>/dev/null
      sleep 1; import -window root "$out/U5-moved.png"
      xdotool key --window "$w" Return 2>/dev/null
      wait $p
      echo "screenshots: $out/U5-open.png (box at 50%, 25%), $out/U5-moved.png (after a click at 100,150)"
      ;;
    U6)
      port=$(free_port)
      python3 -W ignore -m smtpd -n -c DebuggingServer "127.0.0.1:$port" >"$out/smtp.log" 2>&1 & pids+=($!)
      wait_port "$port"
      echo "till receipt" >"$out/receipt.txt"
      pos U6 "127.0.0.1:$port" store@example.test buyer@example.test "Your receipt" "Thank you for shopping" "$out/receipt.txt"
      for _ in $(seq 25); do [ "$(grep -c "END MESSAGE" "$out/smtp.log")" -ge 3 ] && break; sleep 0.2; done
      echo "-- what the SMTP server got:"; cat "$out/smtp.log"
      ;;
    U7)
      echo "line 1 of the store file" >"$out/store.txt"
      pos U7 "store pass phrase" 4111111111111111 0123456789abcdef0123456789abcdef fedcba9876543210 "hub password" "$out/store.txt"
      ;;
    U8) pos U8 1000 234 ;;
    U9) pos U9 password1 ;;
    U10)
      pos U10 WL9PO-SB9K1-M9DEV-NOKEY-RFTV7
      sql "select count(*) as licence_keys_and_hardware_strings from SystemParameters where ParamType in (4221, 4222);"
      ;;
    U11) pos U11 ;;
    U12)
      mkdir -p "$out/codesite"
      MONO_REGISTRY_PATH="$out/registry" pos U12 "$out/codesite" "Sale started"
      echo "-- the log file:"; cat "$out/codesite/PosComHost.csl"
      ;;
    U13)
      MONO_EVENTLOG_TYPE="local:$out/eventlog" pos U13 "WELTEREN POS" "Register 1 opened"
      echo "-- the event log:"; cat "$out"/eventlog/Application/*.log; echo
      ;;
    U14)
      port=$(free_port)
      mkdir -p "$out/www/cgi-bin"
      printf '#!/bin/sh\nprintf "Content-Type: text/plain\\r\\n\\r\\n"\necho "$REQUEST_METHOD $CONTENT_TYPE: $(head -c "$CONTENT_LENGTH")"\n' >"$out/www/cgi-bin/echo.sh"
      chmod +x "$out/www/cgi-bin/echo.sh"
      (cd "$out/www" && exec python3 -m http.server --cgi --bind 127.0.0.1 "$port" >"$out/http.log" 2>&1) & pids+=($!)
      wait_port "$port"
      pos U14 "http://127.0.0.1:$port/cgi-bin/echo.sh" "sku=12345678&qty=2"
      pos U14 "http://127.0.0.1:$port/missing" "sku=12345678&qty=2"
      ;;
    U15)
      port=$(free_port)
      openssl req -x509 -newkey rsa:2048 -nodes -days 1 -subj /CN=127.0.0.1 -addext subjectAltName=IP:127.0.0.1 \
        -keyout "$out/tls.key" -out "$out/tls.pem" 2>/dev/null
      openssl s_server -accept "127.0.0.1:$port" -cert "$out/tls.pem" -key "$out/tls.key" -rev -quiet >"$out/tls.log" 2>&1 & pids+=($!)
      wait_port "$port"
      echo "-- the peer's self-signed certificate is not trusted:"
      pos U15 127.0.0.1 "$port" "Hello register"
      echo "-- trusted in a Mono certificate store of this run (HOME=$out/home):"
      HOME="$out/home" cert-sync --quiet --user "$out/tls.pem" >/dev/null
      HOME="$out/home" pos U15 127.0.0.1 "$port" "Hello register"
      ;;
    U16) pos U16 "Smith & Sons/Café 10%" ;;
    esac
  done
  ;;
rental)
  shift
  port=$(free_port)
  openssl req -x509 -newkey rsa:2048 -nodes -days 1 -subj /CN=127.0.0.1 -addext subjectAltName=IP:127.0.0.1 \
    -keyout "$out/rental.key" -out "$out/rental.pem" 2>/dev/null
  dotnet stubs/RentalService/bin/Debug/RentalService.dll "$port" "$out/rental.pem" "$out/rental.key" "$out/rental.json" >"$out/rental.log" 2>&1 & pids+=($!)
  wait_port "$port"
  # the service's certificate trusted in a Mono certificate store of this run; no WPServer DSN in the registry of
  # this run, so the wrapper logs to the event log only
  export HOME="$out/home" MONO_REGISTRY_PATH="$out/registry" MONO_EVENTLOG_TYPE="local:$out/eventlog"
  cert-sync --quiet --user "$out/rental.pem" >/dev/null
  for j in ${@:-T1 T2 T3 T4 T5 T6}; do
    job "$j"; rental "$j" "https://127.0.0.1:$port/WinPrismRentalService.svc" store store-password
  done
  if [ -d "$out/eventlog" ]; then
    echo; echo "-- what the wrapper logged (event log, source WPServer):"
    for f in $(ls -v "$out"/eventlog/Application/*.log); do tail -n1 "$f" | tr -d '\0'; echo; done
  fi
  ;;
wpserver)
  # the host and its database (scripts/start.sh) in the background; the host takes commands on port 8018
  if (echo >/dev/tcp/127.0.0.1/8018) 2>/dev/null; then echo "port 8018 is taken: stop the WPServer host that runs"; exit 1; fi
  export HOME="$out/home" MONO_EVENTLOG_TYPE="local:$out/eventlog"
  mkdir -p "$HOME/Desktop"  # where Mono's file dialog opens
  db=1
  bash scripts/start.sh >"$out/host.log" 2>&1 & pids+=($!)
  wait_port 8018 600

  job "D4 GetInstalledAcctModules: the modules of the licence key (SystemParameters 4222, never seeded)"
  config D4
  sql "select count(*) as licence_keys from SystemParameters where ParamType = 4222;"
  echo "-- why, in the event log (source WPServerUtil):"; lastlog WPServerUtil

  job "D3 WriteEventLog.AddEntry to the system log"
  config D3 "Routings checked by the configuration program" 779
  sql "select ModuleID, AppText, NativeDbText from SystemLog where ModuleID = 779;"

  job "D2 FormGuid: a server object's class GUID from WELTERENWPServerStandard.dll"
  config D2 >"$out/D2.txt" & p=$!
  w=$(timeout 30 xdotool search --sync --name "Select GUID" | head -n 1)
  xdotool key --window "$w" Tab space  # the "..." button
  timeout 30 xdotool search --sync --name "^Open$" >/dev/null; sleep 1
  xdotool type "$PWD/WELTERENWPServerStandard/bin/Debug/WELTERENWPServerStandard.dll"; xdotool key Return
  sleep 2; xdotool mousemove --window "$w" 135 126 click 1  # the first row
  sleep 1; import -window root "$out/D2-list.png"
  xdotool mousemove --window "$w" 421 331 click 1  # OK
  wait $p; cat "$out/D2.txt"
  guid=$(sed -n 's/.*Guid = //p' "$out/D2.txt")
  echo "screenshot: $out/D2-list.png"

  job "D1 formCmd: the command lines of a new routing of $guid"
  config D1 "$guid" >"$out/D1.txt" & p=$!
  w=$(timeout 30 xdotool search --sync --name "Command Line" | head -n 1)
  sleep 1; xdotool mousemove --window "$w" 150 100 click 1
  xdotool type Delay=1; xdotool key Return; xdotool type BatchQty=10
  sleep 0.5; import -window root "$out/D1-cmdline.png"
  xdotool mousemove --window "$w" 128 23 click 1  # the tab "Cmd File $(F1)"
  sleep 0.5; xdotool mousemove --window "$w" 150 100 click 1; xdotool type Mode=2
  sleep 0.5; import -window root "$out/D1-cmdfile.png"
  xdotool mousemove --window "$w" 188 285 click 1  # OK
  wait $p; cat "$out/D1.txt"
  routing=$(sed -n 's/^routing \([0-9]*\),.*/\1/p' "$out/D1.txt")
  sql "select Type, CommandLine from Web_CommandLine where Routing_Id = :routing;" "$routing"
  sql "select ParamName, ParamValue from SystemParameters where ParamName = 'Routing ' || :'routing';" "$routing"
  echo "screenshots: $out/D1-cmdline.png, $out/D1-cmdfile.png"

  job "H2 ServiceCommandClient to the host: routing $routing"
  config H2 "$routing"
  sql "select Routing_Id, Status from Web_Transfer where Routing_Id = :routing;" "$routing"
  echo "-- the host's output:"; cat "$out/host.log"
  ;;
reports)
  shift
  bash scripts/db-start.sh >/dev/null
  bash scripts/printer-start.sh >/dev/null
  # the printer; the file dialogs start on the desktop folder
  export CUPS_SERVER=${PRINTER_STATE:-/tmp/welteren-cups}/cups.sock XDG_DESKTOP_DIR=$out EXAMPLE_OUT=$out
  add='k:Down Down Down Tab space'   # in a generator dialog: choose the fourth field of the view, POSID
  for j in ${@:-R1 R2 R3 R4 R5 R6 R7 R9 R10 R11 R12 R13 R14}; do
    job "$j"
    case $j in
    R1) reports R1 42; reports R1 5 ;;
    R2) reports R2 POSID desc ;;
    R4)
      reports R4 3 & p=$!
      timeout 30 xdotool search --sync --name '^Registers$' >/dev/null; sleep 1; import -window root "$out/R4.png"
      wait $p; echo "screenshot: $out/R4.png"
      ;;
    R5)
      reports R5 Till; sleep 2
      echo "-- the printer Till got: a PostScript page, then the raw slip:"
      head -n 2 "${PRINTER_STATE:-/tmp/welteren-cups}/out/till.prn"; tail -n 1 "${PRINTER_STATE:-/tmp/welteren-cups}/out/till.prn"
      ;;
    R6)
      reports R6 dialog "$out/default.csv" & p=$!
      drive "Report Generator Export" R6-dialog "t:$out/registers.pdf" "k:Tab Tab p"; wait $p
      head -c 300 "$out/registers.pdf"; echo
      reports R6 pdf "$out/scheduled.pdf"; echo "-- $out/scheduled.pdf:"; grep -a "^(" "$out/scheduled.pdf"
      reports R6 FormatTab "$out/registers.tab"; echo "-- $out/registers.tab:"; cat "$out/registers.tab"
      ;;
    R9)
      reports R9 Column & p=$!; drive "Report Generator Columns" R9-column "$add" 'k:Shift+Tab Up Up Tab space' 'k:Tab Tab Tab Tab Tab' 't:closed' 'k:Tab Delete' 't:16'; wait $p
      reports R9 Query & p=$!; drive "Report Generator Query" R9-query "$add" 'k:Tab Tab Tab Tab Tab Down Down' 'k:Tab Tab' 't:1'; wait $p
      reports R9 Sort & p=$!; drive "Report Generator Sort" R9-sort "$add" 'k:Tab Tab Tab Tab Tab space'; wait $p
      reports R9 Group & p=$!; drive "Report Generator Group" R9-group "$add" 'k:Tab Tab Tab Tab Tab space'; wait $p
      ;;
    R12)
      reports R12 export & p=$!; drive "Save As" R12-export "t:$out/registers.xml"; wait $p
      head -n 12 "$out/registers.xml"
      reports R12 import & p=$!; drive "Open" R12-import "t:$out/registers.xml"; wait $p
      ;;
    *) reports "$j" ;;
    esac
  done
  bash scripts/printer-start.sh --stop
  ;;
esac
