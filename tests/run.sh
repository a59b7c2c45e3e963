#!/usr/bin/env bash
# Builds the program and its tests, then runs the tests under Mono inside a virtual X display.
# The last line printed is "N passed, N failed".
set -u
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build tests/SpriteEditor.Tests/SpriteEditor.Tests.csproj -nologo -v q "-clp:NoSummary;ErrorsOnly" || { echo "0 passed, 1 failed"; exit 1; }
out=tests/SpriteEditor.Tests/bin/Debug/net48
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48*/xunit.console.exe | head -n 1)
rm -f "$out/results.xml"
xvfb-run -a -s "-screen 0 1600x1000x24" mono "$runner" "$out/SpriteEditor.Tests.dll" -noappdomain -xml "$out/results.xml"
rc=$?
if [ -f "$out/results.xml" ]; then
  python3 - "$out/results.xml" <<'PY'
import sys, xml.etree.ElementTree as ET
r = ET.parse(sys.argv[1]).getroot()
p = sum(int(a.get("passed", 0)) for a in r.iter("assembly"))
f = sum(int(a.get("failed", 0)) + int(a.get("errors", 0) or 0) for a in r.iter("assembly"))
print(f"{p} passed, {f} failed")
PY
else
  echo "0 passed, 1 failed"; exit 1
fi
exit $rc
