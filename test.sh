#!/usr/bin/env bash
# Builds everything and runs the tests with Mono under Xvfb, with the SQL Server stand-in
# (stubs/SqlServer) on a loopback port and a throw-away HOME and working folder; both go when
# the run ends.
set -euo pipefail
cd "$(dirname "$0")"
root=$(pwd)
port=${PELMELIO_SQL_PORT:-14331}
dotnet build PelmeLio.slnx -v q -nologo
out=$root/tests/PelmeLio.Tests/bin/Debug/net48
# The runner runs from the tests' own folder, so Application.StartupPath is that folder.
cp "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/* "$out/"
work=$(mktemp -d)
mkdir -p "$work/sql" "$work/home"
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll "$port" "$work/sql" > "$work/sql.log" 2>&1 &
sql=$!
trap 'kill $sql 2>/dev/null; rm -rf "$work"' EXIT
for _ in $(seq 100); do grep -q listening "$work/sql.log" 2>/dev/null && break; sleep 0.1; done
cd "$work"
HOME="$work/home" PELMELIO_SQL_PORT=$port xvfb-run -a -s "-screen 0 1280x1024x24" \
  mono "$out/xunit.console.exe" "$out/PelmeLio.Tests.dll" -parallel none -noappdomain "$@" | tee "$work/out.log" || rc=$?
# xunit's summary as one plain line: "N passed, N failed, N skipped".
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$work/out.log" |
  awk '{ print $1 - $2 - $3 - $4 " passed, " $2 + $3 " failed, " $4 " skipped" }'
exit ${rc:-0}
