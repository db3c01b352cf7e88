#!/usr/bin/env bash
# Builds everything and runs all tests (windows under xvfb-run).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Back.slnx
xvfb-run -a dotnet test tests/Back.Tests/Back.Tests.csproj --no-build
