#!/bin/bash
# Starts MariaDB, the stand-ins (stubs/) and the program under Mono (with Xvfb when there is no display); arguments go to the program (e.g. --job Name).
set -euo pipefail
cd "$(dirname "$0")"
bash db/setup.sh >/dev/null
bash stubs/start-standins.sh >/dev/null
dotnet build src/EigenbelegToolAlpha.csproj -nologo -v:q -clp:NoSummary >/dev/null
mkdir -p "$HOME/Desktop"
export LANG=de_DE.UTF-8 MONO_IOMAP=all FONTCONFIG_FILE="$PWD/fonts.conf"
# the code reads some files relative to its working directory: the exe's folder
cd src/bin/Debug/net48
EXE=EigenbelegToolAlpha.exe
if [ -z "${DISPLAY:-}" ]; then
  exec xvfb-run -a -s "-screen 0 1920x1080x24" mono "$EXE" "$@"
else
  exec mono "$EXE" "$@"
fi
