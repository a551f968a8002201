#!/usr/bin/env bash
# Builds the program, the stand-ins and the tests, then runs the tests under mono in a virtual display.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/CalneDor.Tests/CalneDor.Tests.csproj -c Release -v q -nologo
dotnet build stubs/EcuDevice/EcuDevice.csproj -v q -nologo
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
xvfb-run -a mono "$runner" tests/CalneDor.Tests/bin/Release/net48/CalneDor.Tests.dll -noshadow -parallel none "$@"
