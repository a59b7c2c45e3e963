#!/usr/bin/env bash
# Builds the program and starts it under Mono; the arguments are files to open.
set -eu
top="$(cd "$(dirname "$0")" && pwd)"
dotnet build "$top/src/SpriteEditor.csproj" -nologo -v q -clp:NoSummary >&2
export MONO_IOMAP=all
exe="$top/src/bin/Debug/net48/SpriteEditor.exe"
if [ -n "${DISPLAY:-}" ]; then
  exec mono "$exe" "$@"
else
  exec xvfb-run -a -s "-screen 0 1600x1000x24" mono "$exe" "$@"
fi
