#!/bin/bash
# Builds every part and runs the tests under Mono; the last line reads "N passed, N failed".
set -e
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build bravavia.gen.sln -c Release -nologo -v q -clp:ErrorsOnly
# the browser tests drive Debian's Chromium with playwright-core
[ -d tests/node_modules/playwright-core ] || npm ci --prefix tests --no-audit --no-fund --silent
runner="$(dotnet nuget locals global-packages --list | sed 's/^[^:]*: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
rm -f tests/results.xml
# Mono keeps the registry under $HOME/.mono, and reads HOME once at start: the tests get their own.
home="$(mktemp -d)"
HOME="$home" mono "$runner" tests/bin/Release/net48/Tests.dll -noappdomain -xml tests/results.xml "$@" || true
rm -rf "$home"
[ -f tests/results.xml ] || { echo "0 passed, 1 failed"; exit 1; }
passed=$(grep -o '<assembly [^>]*' tests/results.xml | sed -E 's/.* passed="([0-9]+)".*/\1/')
failed=$(grep -o '<assembly [^>]*' tests/results.xml | sed -E 's/.* failed="([0-9]+)".*/\1/')
echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
