#!/usr/bin/env bash
# Builds, starts the game server stand-in and the player stand-in, and stops the server when the
# player quits. The player reads its commands from standard input (see stubs/Player/Player.cs).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/GameServer/GameServer.csproj -v q -nologo >/dev/null
dotnet build stubs/Player/Player.csproj -v q -nologo >/dev/null
coproc SERVER { exec mono stubs/GameServer/bin/Debug/net48/GameServer.exe http://127.0.0.1:9000/ gameserver-state.json > gameserver.log 2>&1; }
sleep 1
status=0
mono stubs/Player/bin/Debug/net48/Player.exe "$@" || status=$?
if [ -n "${SERVER[1]:-}" ]; then exec {SERVER[1]}>&-; fi
wait "$SERVER_PID" || true
exit $status
