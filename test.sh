#!/bin/bash
# Builds everything and runs all tests under mono and Xvfb; ends with "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
bash build.sh || exit 1
# The runner is copied beside the tests: forms that keep files beside the program (finn.ini) keep them there.
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: *//')
rm -rf bin/xunit && cp -r "$packages/xunit.runner.console/2.9.3/tools/net48" bin/xunit
runner=bin/xunit/xunit.console.exe
rm -f bin/test-results.xml
xvfb-run -a mono "$runner" bin/Tests/Tests.dll -noshadow -parallel none -verbose -xml bin/test-results.xml
code=$?
count() { grep -o "$1=\"[0-9]*\"" bin/test-results.xml 2>/dev/null | head -1 | grep -o '[0-9]*' || echo 0; }
total=$(count total) passed=$(count passed) skipped=$(count skipped)
echo "$passed passed, $((total - passed - skipped)) failed"
exit $code
