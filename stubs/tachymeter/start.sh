#!/usr/bin/env bash
# Starts the program against the total station's stand-in: builds the program and the LD_PRELOAD
# library, starts tachymeter.sh on a pseudo-terminal, points the Port setting at it and runs the
# program under Mono.
#   start.sh [READINGS]   (default: messwerte-beispiel.txt beside this script)
set -euo pipefail
hier=$(cd "$(dirname "$0")" && pwd)
werte=$(readlink -f "${1:-$hier/messwerte-beispiel.txt}")
arbeit=$(mktemp -d)
pty="$arbeit/tachymeter"

dotnet build "$hier/../../BaggerAbmessung/BaggerAbmessung.csproj" -o "$arbeit/bin" >/dev/null
gcc -shared -fPIC -o "$arbeit/pty_ioctl.so" "$hier/pty_ioctl.c" -ldl

"$hier/tachymeter.sh" "$pty" "$werte" &
stand_in=$!
trap 'kill $stand_in 2>/dev/null || true' EXIT
for _ in $(seq 50); do [ -e "$pty" ] && break; sleep 0.1; done

sed -i "s#key=\"Port\" value=\"[^\"]*\"#key=\"Port\" value=\"$pty\"#" "$arbeit/bin/BaggerAbmessung.exe.config"
LD_PRELOAD="$arbeit/pty_ioctl.so" mono "$arbeit/bin/BaggerAbmessung.exe"
