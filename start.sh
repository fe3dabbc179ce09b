#!/usr/bin/env bash
# Starts the state server (the web API's replacement) on 127.0.0.1 and, in front of it, the
# launcher that plays the phone. The server stops when the launcher ends.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/Launcher/Launcher.csproj -nologo -v q >/dev/null
dotnet build stubs/StateServer/StateServer.csproj -nologo -v q >/dev/null
port="${STATE_SERVER_PORT:-5080}"
data="${XDG_DATA_HOME:-$HOME/.local/share}/ScaleModelHelper/server"
dotnet stubs/StateServer/bin/Debug/net10.0/StateServer.dll "http://127.0.0.1:$port/" "$data" &
server=$!
trap 'kill $server 2>/dev/null' EXIT
export SCALEMODELHELPER_API="http://127.0.0.1:$port/scalemodelhelperonline/api"
dotnet stubs/Launcher/bin/Debug/net10.0/Launcher.dll
