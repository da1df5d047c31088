#!/usr/bin/env bash
# Builds and starts the program with its stand-ins.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build src/Rescue.csproj -nologo -v q
mono build/Stubs/RegServer.exe http://127.0.0.1:20520/ > build/RegServer.log 2>&1 &
reg=$!
mono build/Stubs/MsgServer.exe http://127.0.0.1:20540/ > build/MsgServer.log 2>&1 &
msg=$!
socat pty,raw,echo=0,link=/tmp/robotA "EXEC:mono $PWD/build/Stubs/RobotSerial.exe 200 1" 2> build/RobotA.log &
robA=$!
socat pty,raw,echo=0,link=/tmp/robotB "EXEC:mono $PWD/build/Stubs/RobotSerial.exe 200 1" 2> build/RobotB.log &
robB=$!
trap 'kill $reg $msg $robA $robB 2>/dev/null' EXIT
cd build/Bin
if [ -n "${DISPLAY:-}" ]; then
  mono Rescue.exe "$@"
else
  xvfb-run -a -s "-screen 0 1366x768x24" mono Rescue.exe "$@"
fi
