#!/usr/bin/env bash
# Builds the program, its stand-ins and the tests, runs every test and prints "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
rm -rf build/Tests/TestResults
dotnet build src/Rescue.csproj -nologo -v q
set +e
xvfb-run -a dotnet test tests/Rescue.Tests/Rescue.Tests.csproj -nologo --logger "trx;LogFileName=results.trx" --results-directory build/Tests/TestResults
rc=$?
set -e
trx=build/Tests/TestResults/results.trx
if [ -f "$trx" ]; then
  passed=$(grep -o 'passed="[0-9]*"' "$trx" | head -1 | tr -dc 0-9)
  failed=$(grep -o 'failed="[0-9]*"' "$trx" | head -1 | tr -dc 0-9)
  echo "${passed:-0} passed, ${failed:-0} failed"
else
  echo "0 passed, 1 failed"
  exit 1
fi
exit $rc
