#!/bin/bash
# Builds everything and runs all tests under mono and Xvfb; ends with "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
bash build.sh || exit 1
# The runner is copied beside the tests: forms that keep files beside the program (finn.ini) keep them there.
rm -rf bin/xunit && cp -r ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48 bin/xunit
runner=bin/xunit/xunit.console.exe
xvfb-run -a mono "$runner" bin/Tests/Tests.dll -noshadow -parallel none -verbose -xml bin/test-results.xml
code=$?
total=$(grep -o 'total="[0-9]*"' bin/test-results.xml | head -1 | grep -o '[0-9]*')
failed=$(grep -o 'failed="[0-9]*"' bin/test-results.xml | head -1 | grep -o '[0-9]*')
echo "$((total - failed)) passed, $failed failed"
exit $code
