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

# Console's start test lists the X windows with xwininfo (x11-utils).
if ! dpkg -s x11-utils >/dev/null 2>&1; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq x11-utils >/dev/null
fi
