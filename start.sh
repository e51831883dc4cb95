#!/usr/bin/env bash
# Starts the game on the stand-ins: builds the stand-in game server and the Player, starts the server on 127.0.0.1 (a free port, or
# PORT=<n>), runs the Player against it (stubs/Player/Program.cs) and stops the server when the Player stops.
# The Player keeps its PlayerPrefs in a fresh data folder, or in --data <folder>; the server is new each run, so each run boots a new player.
# Usage: ./start.sh [--data <folder>] [--time <seconds>]
set -euo pipefail
cd "$(dirname "$0")"

work=$(mktemp -d)
server=
stop() {
	if [ -n "$server" ]; then kill "$server" 2>/dev/null || true; wait "$server" 2>/dev/null || true; fi
	rm -rf "$work"
}
trap stop EXIT

for project in stubs/GameServer stubs/Player; do
	dotnet build "$project" -v q -nologo > "$work/build.log" || { cat "$work/build.log"; exit 1; }
done

dotnet run --no-build --project stubs/GameServer -- --port "${PORT:-0}" > "$work/server.log" 2>&1 &
server=$!
until root=$(grep -o 'http://[^ ]*' "$work/server.log"); do
	kill -0 "$server" 2>/dev/null || { cat "$work/server.log"; exit 1; }
	sleep 0.2
done
echo "Game server at $root"

args=(--server "$root" "$@")
[[ " $* " == *" --data "* ]] || args+=(--data "$work/data")
dotnet run --no-build --project stubs/Player -- "${args[@]}"
