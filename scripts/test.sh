#!/usr/bin/env bash
# Builds every part, the stubs, the example and the tests, then runs all tests under Mono against the
# local MariaDB (scripts/setup-db.sh prepares it).
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/setup-db.sh
dotnet build GuideDisplay.slnx -c Release -nologo -v q
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Release/net48/Tests.dll
