#!/usr/bin/env bash
# Installs what is missing (as root), builds the program and its tests, and runs the tests under
# Mono inside Xvfb. Fails when a test fails.
set -euo pipefail
cd "$(dirname "$0")"

missing=()
command -v mono >/dev/null || missing+=(mono-complete)
command -v xvfb-run >/dev/null || missing+=(xvfb)
command -v xdotool >/dev/null || missing+=(xdotool)
if [ ${#missing[@]} -gt 0 ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y "${missing[@]}"
fi

dotnet build tests/Exam_Center.Tests/Exam_Center.Tests.csproj -c Release

runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/nunit.consolerunner/3.16.3/tools/nunit3-console.exe"
out=tests/Exam_Center.Tests/bin/Release/net48
status=0
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" "$out/Exam_Center.Tests.dll" \
  --work="$out" --noheader | tee "$out/nunit.log" || status=$?
grep -o 'Test Count: [0-9]*, Passed: [0-9]*, Failed: [0-9]*' "$out/nunit.log" \
  | sed -E 's/.*Passed: ([0-9]+), Failed: ([0-9]+)/tests: \1 passed, \2 failed/' || true
exit $status
