#!/usr/bin/env bash
# Installs what is missing, starts MariaDB (fresh from db/schema.sql) and stubs/server.js, builds, runs the tests.
source "$(dirname "$0")/env.sh"
install_missing
start_db
load_schema fresh
start_stub_server
trap '[ -z "${STUB_PID:-}" ] || kill "$STUB_PID"' EXIT
cd "$ROOT"
dotnet build src/ClickSocketDaemon.csproj -nologo -v q
dotnet test tests/ClickSocketDaemon.Tests -nologo -v q
