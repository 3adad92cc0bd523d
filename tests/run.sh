#!/usr/bin/env bash
# Builds the program and its tests, then runs the tests under Mono in a virtual X display, with a
# home folder of their own so that the settings they save stay apart. Ends on "N passed, N failed".
set -eo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/DocumentLogoReplacer.Tests -c Release -nologo -v quiet
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
log=$(mktemp)
set +e
HOME=$(mktemp -d) MONO_IOMAP=all xvfb-run -a -s "-screen 0 1024x768x24" \
  mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
  tests/DocumentLogoReplacer.Tests/bin/Release/net48/DocumentLogoReplacer.Tests.dll -parallel none -noshadow | tee "$log"
status=${PIPESTATUS[0]}
set -e
read -r total errors failed skipped < <(sed -nE 's/.*Total: ([0-9]+), Errors: ([0-9]+), Failed: ([0-9]+), Skipped: ([0-9]+).*/\1 \2 \3 \4/p' "$log")
echo "$((total - errors - failed - skipped)) passed, $((errors + failed)) failed"
[ "$status" -eq 0 ] && [ "$total" -gt 0 ]
