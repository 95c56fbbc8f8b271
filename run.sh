#!/usr/bin/env bash
# Builds everything, starts the SQL Server stand-in (stubs/SqlServer) on 127.0.0.1:${PELMELIO_SQL_PORT:-14330}
# with its databases in .data/sql, then runs the program under Mono from .data (where its
# C:\ZALNEVEL\ folders land); the stand-in stops when the program ends.
set -euo pipefail
cd "$(dirname "$0")"
root=$(pwd)
port=${PELMELIO_SQL_PORT:-14330}
dotnet build PelmeLio.slnx -v q -nologo >/dev/null
mkdir -p .data/sql
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll "$port" "$root/.data/sql" > .data/sqlserver.log 2>&1 &
sql=$!
trap 'kill $sql 2>/dev/null' EXIT
for _ in $(seq 100); do grep -q listening .data/sqlserver.log 2>/dev/null && break; sleep 0.1; done
export FONTCONFIG_FILE="$root/fonts.conf"  # fonts.conf: Thai for Tahoma and Microsoft Sans Serif
cd .data
mono "$root/src/bin/Debug/net48/PelmeLio.exe" "$@"
