#!/bin/bash
# Points Console (002_VelbeRio) at the docsportal stand-in: writes the three server names that
# Console reads from HKCU\Software\ZENSAREX\VelbeRio as localhost:PORT into Mono's registry store
# for the current user (~/.mono/registry; run Console with the same HOME). Usage: point-console.sh [PORT]
set -euo pipefail
PORT="${1:-${DOCSPORTAL_PORT:-8443}}"
KEY="$HOME/.mono/registry/CurrentUser/software/zensarex/velberio"
mkdir -p "$KEY"
python3 - "$KEY/values.xml" "localhost:$PORT" <<'PY'
import sys, xml.etree.ElementTree as ET
path, host = sys.argv[1], sys.argv[2]
try:
    root = ET.parse(path).getroot()
except (OSError, ET.ParseError):
    root = ET.Element("values")
for name in ("PrimaryServerDomainName", "WebDavServerDomainName", "PreviewServerDomainName"):
    for v in root.findall("value[@name='%s']" % name):
        root.remove(v)
    v = ET.SubElement(root, "value", name=name, type="string")
    v.text = host
ET.ElementTree(root).write(path, encoding="utf-8")
PY
echo "Console points at https://localhost:$PORT ($KEY/values.xml)"
