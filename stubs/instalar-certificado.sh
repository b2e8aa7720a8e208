#!/usr/bin/env bash
# Stand-in for the identity certificate that the web servers have installed: makes a self-signed
# certificate with the fixed serial that the configurations name (SerialCertificadoIdentidad) and
# installs it in the machine's personal store, trusted, so WCFClient finds it. Needs Mono
# (certmgr, cert-sync) and openssl; run once per machine, as root. Running it again does nothing.
set -euo pipefail
SERIAL=5A1C0D0D1C5A
if certmgr -list -c -m My 2>/dev/null | grep -i "$SERIAL" >/dev/null; then
  echo "certificado $SERIAL ya instalado"
  exit 0
fi
dir=$(mktemp -d)
trap 'rm -rf "$dir"' EXIT
openssl req -x509 -newkey rsa:2048 -nodes -keyout "$dir/k.pem" -out "$dir/c.pem" -days 3650 \
  -subj "/CN=ClasesComunesIdentidad" -set_serial "0x$SERIAL" 2>/dev/null
openssl x509 -in "$dir/c.pem" -outform der -out "$dir/c.cer"
certmgr -add -c -m My "$dir/c.cer" >/dev/null
cert-sync "$dir/c.pem" >/dev/null
echo "certificado $SERIAL instalado"
