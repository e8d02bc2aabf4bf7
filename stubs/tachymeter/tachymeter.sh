#!/usr/bin/env bash
# Stand-in for the total station (a device, not rebuilt here): opens a pseudo-terminal at PTY-PATH
# with socat and answers each command line it receives with the next line of READINGS, ended by
# CR LF, in the instrument's reply format. The user writes the readings file.
#   tachymeter.sh PTY-PATH READINGS
set -euo pipefail
if [ "${1:-}" = "--antworten" ]; then
    exec 3<"$2"
    while IFS= read -r befehl; do
        IFS= read -r antwort <&3 || antwort=""
        printf '%s\r\n' "${antwort%$'\r'}"
    done
    exit 0
fi
[ $# -eq 2 ] || { echo "usage: $0 PTY-PATH READINGS" >&2; exit 2; }
exec socat PTY,link="$1",raw,echo=0 EXEC:"'$0' --antworten '$(readlink -f "$2")'"
