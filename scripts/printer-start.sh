#!/bin/bash
# Starts a private CUPS scheduler for 005's printing (R5): it listens on a socket only and has one printer, Till
# (the default), that keeps what it is sent in $PRINTER_STATE/out/till.prn, through a backend of its own. Programs
# find it by CUPS_SERVER=$PRINTER_STATE/cups.sock. Re-runnable; --stop stops it. PRINTER_STATE: /tmp/welteren-cups.
set -e
S=${PRINTER_STATE:-/tmp/welteren-cups}
if [ -f "$S/cupsd.pid" ]; then kill "$(cat "$S/cupsd.pid")" 2>/dev/null || true; sleep 0.5; fi
rm -rf "$S"
[ "$1" = --stop ] && exit 0
mkdir -p "$S/etc/ppd" "$S/state" "$S/cache" "$S/spool/tmp" "$S/log" "$S/bin/backend" "$S/out"
chmod 777 "$S/out"
for d in filter daemon cgi-bin monitor notifier; do ln -s "/usr/lib/cups/$d" "$S/bin/$d"; done
cat >"$S/bin/backend/spool" <<'EOF'
#!/bin/sh
[ $# -eq 0 ] && { echo 'direct spool "Unknown" "Keeps each job in a file"'; exit 0; }
cat "${6:--}" >>"${DEVICE_URI#spool:}"
EOF
chmod 755 "$S/bin/backend/spool"
printf 'Listen %s/cups.sock\n<Location />\n  Order allow,deny\n  Allow all\n</Location>\n<Location /admin>\n  Order allow,deny\n  Allow all\n</Location>\n' "$S" >"$S/etc/cupsd.conf"
printf 'ServerRoot %s/etc\nServerBin %s/bin\nStateDir %s/state\nCacheDir %s/cache\nRequestRoot %s/spool\nTempDir %s/spool/tmp\nErrorLog %s/log/error_log\nAccessLog %s/log/access_log\nPageLog %s/log/page_log\n' \
    "$S" "$S" "$S" "$S" "$S" "$S" "$S" "$S" "$S" >"$S/etc/cups-files.conf"
nohup /usr/sbin/cupsd -f -c "$S/etc/cupsd.conf" -s "$S/etc/cups-files.conf" >"$S/log/cupsd.out" 2>&1 &
echo $! >"$S/cupsd.pid"
for _ in $(seq 50); do [ -S "$S/cups.sock" ] && break; sleep 0.1; done
export CUPS_SERVER="$S/cups.sock"
lpadmin -p Till -E -v "spool:$S/out/till.prn" -m raw 2>/dev/null
lpadmin -d Till
echo "CUPS on $CUPS_SERVER, printer Till: $S/out/till.prn"
