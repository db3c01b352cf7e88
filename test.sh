#!/usr/bin/env bash
# Builds everything and runs all tests: starts MariaDB and the SQL Server stand-in when they are not
# running, keeps the settings in a new folder, and shows the windows under xvfb-run.
set -euo pipefail
cd "$(dirname "$0")"
export XDG_CONFIG_HOME="$(mktemp -d)"
bash stubs/SqlServer/start.sh
dotnet build Back.slnx
xvfb-run -a dotnet test tests/Back.Tests/Back.Tests.csproj --no-build
