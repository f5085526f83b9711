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
