#!/usr/bin/env bash
# Starts the daemon with its stand-ins: MariaDB with the schema, stubs/server.js, stubs/ on PATH (chrome.exe),
# and the window under xvfb-run where there is no display.
source "$(dirname "$0")/env.sh"
install_missing
start_db
load_schema
start_stub_server
cd "$ROOT"
dotnet build src/ClickSocketDaemon.csproj -nologo -v q
export PATH="$ROOT/stubs:$PATH"
EXE="$ROOT/src/bin/Debug/net48/ClickSocketDaemon.exe"
if [ -n "${DISPLAY:-}" ]; then exec mono "$EXE"; else exec xvfb-run -a -s "-screen 0 1024x768x24" mono "$EXE"; fi
