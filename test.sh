#!/bin/bash
# Builds everything, starts what the tests need (start.sh) and runs all tests under Mono.
cd "$(dirname "$0")"
bash start.sh || exit 1
RUNNER=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
mono "$RUNNER" tests/bin/Tests.dll -parallel none -noshadow -xml .run/results.xml
rc=$?
python3 - <<'PY'
import xml.etree.ElementTree as ET
a = ET.parse('.run/results.xml').getroot().find('assembly')
print(f"{a.get('passed')} passed, {int(a.get('failed')) + int(a.get('errors') or 0)} failed")
PY
exit $rc
