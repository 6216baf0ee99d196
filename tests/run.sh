#!/usr/bin/env bash
# Builds everything and runs every test under Mono, with an X display for the forms.
set -e
cd "$(dirname "$0")/.."
dotnet build SmartReg.csproj -v q -nologo
dotnet build tests/SmartReg.Tests/SmartReg.Tests.csproj -v q -nologo
if [ -z "${DISPLAY:-}" ]; then
  Xvfb :43 -screen 0 240x320x24 -nolisten tcp >/dev/null 2>&1 &
  xvfb=$!
  trap 'kill $xvfb' EXIT
  export DISPLAY=:43
  sleep 1
fi
runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
results=tests/SmartReg.Tests/bin/results.xml
status=0
mono "$runner" tests/SmartReg.Tests/bin/Debug/net48/SmartReg.Tests.dll -noappdomain -parallel none -xml "$results" || status=$?
passed=$(grep -o 'passed="[0-9]*"' "$results" | head -1 | tr -dc 0-9)
failed=$(grep -o 'failed="[0-9]*"' "$results" | head -1 | tr -dc 0-9)
echo "${passed:-0} passed, ${failed:-0} failed"
exit $status
