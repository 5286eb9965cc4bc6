#!/usr/bin/env bash
# Builds every project of AlvoNo.sln and runs the tests under Mono (Windows Forms under Xvfb).
# Ends with the line "N passed, N failed"; exits non-zero when a test fails.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build AlvoNo.sln -nologo -v quiet
packages="$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')"
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
results="tests/AlvoNo.Tests/bin/results.xml"
rm -f "$results"
export MONO_IOMAP=all
status=0
xvfb-run -a mono "$runner" tests/AlvoNo.Tests/bin/Debug/net48/AlvoNo.Tests.dll -noshadow -xml "$results" "$@" || status=$?
python3 - "$results" <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find('assembly')
print("%s passed, %s failed" % (a.get('passed'), int(a.get('failed')) + int(a.get('errors', 0))))
PY
exit $status
