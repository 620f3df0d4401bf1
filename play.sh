#!/usr/bin/env bash
# Starts the time server stand-in (unless one already answers at TIME_SERVER_URL), then the player
# with stdin passed through; stops the server it started on exit.
set -euo pipefail
cd "$(dirname "$0")"
export TIME_SERVER_URL="${TIME_SERVER_URL:-http://127.0.0.1:5757/}"
port="$(echo "$TIME_SERVER_URL" | sed -nE 's#^[a-z]+://[^/:]+:([0-9]+).*#\1#p')"
port="${port:-80}"

answers() { curl -s -m 1 -o /dev/null "$TIME_SERVER_URL"; }

server_pid=""
stop_server() { if [ -n "$server_pid" ]; then kill "$server_pid" 2>/dev/null || true; wait "$server_pid" 2>/dev/null || true; fi; }
trap stop_server EXIT

if ! answers; then
	if ! log="$(dotnet build stubs/time_server/time_server.csproj -v q -nologo 2>&1)"; then echo "$log" >&2; exit 1; fi
	dotnet stubs/time_server/bin/Debug/net10.0/time_server.dll --port "$port" >&2 &
	server_pid=$!
	for _ in $(seq 1 100); do
		answers && break
		kill -0 "$server_pid" 2>/dev/null || { echo "time server did not start" >&2; exit 1; }
		sleep 0.1
	done
	answers || { echo "time server does not answer at $TIME_SERVER_URL" >&2; exit 1; }
fi

dotnet run --project player
