#!/bin/bash
# Builds everything and runs all the tests under Mono (in a virtual X display for the client's window).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Obrefen.UAT.sln -nologo -v q
runner="$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
MONO_IOMAP=all xvfb-run -a mono "$runner" tests/Obrefen.UAT.Tests/bin/Debug/Obrefen.UAT.Tests.dll -noshadow -xml TestResult.xml
