#!/usr/bin/env bash
# Starts the REST server stand-in on a loopback port, then the app through the Android host stand-in
# with the app's base address pointed at it; the server stops when the app finishes. Given a link
# (bash start.sh <link>), the app opens with it, as when the user taps it in a mail.
set -euo pipefail
cd "$(dirname "$0")"
PORT="${PORT:-5099}"
dotnet build ValdaVex.sln -v q -nologo -clp:ErrorsOnly
# A RemitApi already answering on the port (the start in another terminal) is used as it is: its
# users and the links it printed stay valid.
if ! curl -s -o /dev/null "http://127.0.0.1:$PORT/api/countries"; then
  dotnet stubs/RemitApi/bin/Debug/net10.0/RemitApi.dll --urls "http://127.0.0.1:$PORT" &
  server=$!
  trap 'kill $server 2>/dev/null' EXIT
  until curl -s -o /dev/null "http://127.0.0.1:$PORT/api/countries"; do sleep 0.5; done
fi
export VALDAVEX_API_URL="http://127.0.0.1:$PORT/api/"
export VALDAVEX_WEB_URL="http://127.0.0.1:$PORT"
export VALDAVEX_TWITTER_URL="http://127.0.0.1:$PORT/twitter/"
export VALDAVEX_DATA_DIR="${VALDAVEX_DATA_DIR:-$PWD/.data}"
dotnet stubs/AndroidLauncher/bin/Debug/net10.0/AndroidLauncher.dll "$@"
