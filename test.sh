#!/usr/bin/env bash
# Installs what is missing, builds, starts the site (start.sh) and runs the tests against it.
set -euo pipefail
cd "$(dirname "$0")"
./start.sh
dotnet test tests/DraraTro.Tests/DraraTro.Tests.csproj -nologo
