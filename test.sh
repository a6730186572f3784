#!/usr/bin/env bash
# Installs what is missing, builds everything and runs all tests.
set -eo pipefail
cd "$(dirname "$0")"
missing=()
for p in mono-devel libgdiplus xvfb xauth gcc; do
  dpkg -s "$p" >/dev/null 2>&1 || missing+=("$p")
done
if [ ${#missing[@]} -gt 0 ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${missing[@]}" >/dev/null
fi
dotnet build OdataP.sln -nologo -v q
export MONO_IOMAP=all
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/Tests.dll -noshadow
