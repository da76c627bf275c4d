#!/usr/bin/env bash
# Installs what is missing, builds, starts the site (start.sh) and runs the tests against it.
set -euo pipefail
cd "$(dirname "$0")"
./start.sh
# The screen tests drive Debian's headless Chromium.
dpkg -s chromium chromium-driver >/dev/null 2>&1 || { apt-get update -qq; DEBIAN_FRONTEND=noninteractive apt-get install -y -qq chromium chromium-driver >/dev/null; }
dotnet test tests/DraraTro.Tests/DraraTro.Tests.csproj -nologo
