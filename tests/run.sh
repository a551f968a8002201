#!/usr/bin/env bash
# Builds the program, the stand-ins and the tests, then runs the tests under mono in a virtual display.
# The runner runs beside the tests, in the tests' own application domain, with the program's
# config as its own: unloading a separate domain times out on Mono's WinForms finalizers.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/CalneDor.Tests/CalneDor.Tests.csproj -c Release -v q -nologo
dotnet build stubs/EcuDevice/EcuDevice.csproj -v q -nologo
out=tests/CalneDor.Tests/bin/Release/net48
cp "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net472/{xunit.console.exe,*.dll} "$out"
# The tests start from the program's config and the default user settings.
cp src/App.config "$out/xunit.console.exe.config"
rm -rf "$HOME/.local/share/.NET Foundation/xunit.console.exe_"*
xvfb-run -a mono "$out/xunit.console.exe" "$out/CalneDor.Tests.dll" -noappdomain -noshadow -parallel none "$@"
