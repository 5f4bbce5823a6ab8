#!/usr/bin/env bash
# Starts the lexicon server stand-in on this machine and the app on the console platform, pointed at it.
set -euo pipefail
cd "$(dirname "$0")"
port="${LEXSERVER_PORT:-5080}"
dotnet build FenriVan.sln -nologo -v q -clp:ErrorsOnly >&2
dotnet stubs/LexServer/bin/Debug/net10.0/LexServer.dll "$port" >&2 &
server=$!
trap 'kill $server' EXIT
until (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; do sleep 0.2; done
FENRIVAN_LEXURL="http://127.0.0.1:$port/api/v2/lex/suche/" dotnet stubs/FenriVan.Host/bin/Debug/net10.0/FenriVan.Host.dll
