#!/usr/bin/env bash
# Starts MariaDB, loads the schema and the sample data, builds and runs the example host.
# Usage: bash examples/GuideDisplayHost/run.sh [seconds]   (no seconds: runs until Enter)
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
bash "$here/../../scripts/setup-db.sh"
mysql --default-character-set=utf8mb4 pms < "$here/sample-data.sql"
dotnet build "$here/GuideDisplayHost.csproj" -c Release -v q -nologo >/dev/null
mono "$here/bin/Release/net48/GuideDisplayHost.exe" "$@"
