#!/usr/bin/env bash
# Starts OdataP (builds it first when needed).
set -e
cd "$(dirname "$0")"
exe=OdataP/bin/Debug/net48/OdataP.exe
[ -f "$exe" ] || dotnet build OdataP.sln -nologo -v q
cd "$(dirname "$exe")"
export MONO_IOMAP=all
if [ -n "$DISPLAY" ]; then
  exec mono OdataP.exe "$@"
else
  exec xvfb-run -a -s "-screen 0 1280x1024x24" mono OdataP.exe "$@"
fi
