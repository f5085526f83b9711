#!/bin/bash
# Installs what a fresh Debian machine lacks to build, start and test the suite, and prepares the stand-ins.
# Idempotent; run as root: ./setup.sh
set -euo pipefail
cd "$(dirname "$0")"

PKGS="mono-complete xvfb xauth openssl python3"
missing=""
for p in $PKGS; do dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"; done
if [ -n "$missing" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
fi

# 006 PDF TOC: PostgreSQL holds the DB queue (stand-in stubs/PdfTocQueue): start it, make the role, database and table.
dpkg -s postgresql >/dev/null 2>&1 || { apt-get update -qq; DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql >/dev/null; }
[ -n "$(pg_lsclusters -h)" ] || pg_createcluster "$(ls /usr/lib/postgresql | sort -V | tail -1)" main
pg_lsclusters -h | while read -r ver cluster _ status _; do
  [ "$status" = online ] || pg_ctlcluster "$ver" "$cluster" start
done
runuser -u postgres -- psql -qtAc "select 1 from pg_roles where rolname='pdftoc'" | grep -q 1 ||
  runuser -u postgres -- psql -qc "create role pdftoc login password 'pdftoc'"
runuser -u postgres -- psql -qtAc "select 1 from pg_database where datname='pdftoc'" | grep -q 1 ||
  runuser -u postgres -- psql -qc "create database pdftoc owner pdftoc"
PGPASSWORD=pdftoc PGOPTIONS="-c client_min_messages=warning" psql -q -v ON_ERROR_STOP=1 -h localhost -U pdftoc -d pdftoc -f stubs/PdfTocQueue/tblPDFTocQueue.sql
# docsportal stand-in (stubs/docsportal): a local CA and a certificate for localhost and the two
# hard-coded server names, made here (nothing secret is committed), trusted by the system and Mono. The CA
# name is unique: Mono keeps one trusted certificate per subject name.
DP=stubs/docsportal/certs
if ! grep -qs '\*\.docsportal' "$DP/ext.cnf"; then
  mkdir -p "$DP"
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=docsportal stand-in CA $(pwd | md5sum | cut -c1-8) $(date +%s)" \
    -addext "basicConstraints=critical,CA:TRUE" -addext "keyUsage=critical,keyCertSign,cRLSign" \
    -keyout "$DP/ca.key" -out "$DP/ca.crt" 2>/dev/null
  openssl req -newkey rsa:2048 -nodes -subj "/CN=localhost" -keyout "$DP/server.key" -out "$DP/server.csr" 2>/dev/null
  printf 'subjectAltName=DNS:localhost,DNS:www.docsportal.example,DNS:console.docsportal.example,DNS:*.docsportal.example,IP:127.0.0.1\nextendedKeyUsage=serverAuth\nbasicConstraints=CA:FALSE\n' > "$DP/ext.cnf"
  openssl x509 -req -in "$DP/server.csr" -CA "$DP/ca.crt" -CAkey "$DP/ca.key" -CAcreateserial -days 825 -sha256 \
    -extfile "$DP/ext.cnf" -out "$DP/server.crt" 2>/dev/null
fi
CA_DEST="/usr/local/share/ca-certificates/docsportal-ca-$(pwd | md5sum | cut -c1-8).crt"
if ! cmp -s "$DP/ca.crt" "$CA_DEST"; then
  cp "$DP/ca.crt" "$CA_DEST"
  update-ca-certificates >/dev/null 2>&1
  cert-sync --quiet /etc/ssl/certs/ca-certificates.crt >/dev/null
fi

# Console's start test lists the X windows with xwininfo (x11-utils).
if ! dpkg -s x11-utils >/dev/null 2>&1; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq x11-utils >/dev/null
fi

# Console's Mount as drive / Open in Explorer check the Windows WebClient service's start type in HKLM
# (under Mono the emulated /etc/mono/registry): register it as Windows has it, Manual (3).
WC=/etc/mono/registry/LocalMachine/system/currentcontrolset/services/webclient
if [ ! -f "$WC/values.xml" ]; then
  mkdir -p "$WC"
  printf '<values>\n  <value name="Start" type="int">3</value>\n</values>\n' > "$WC/values.xml"
fi

# Console's login and view job tests drive the program over X with xdotool.
if ! dpkg -s xdotool >/dev/null 2>&1; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq xdotool >/dev/null
fi
