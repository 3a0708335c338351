#!/usr/bin/env bash
# Builds everything, starts the database, the stand-ins and the site, and runs every test against them.
. "$(dirname "$0")/services.sh"
runner=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
mono "$runner" "$ROOT/tests/CustomerContactSystem.Tests/bin/Debug/net48/CustomerContactSystem.Tests.dll" -parallel none -noshadow | tee /tmp/ccs/tests.log
status=${PIPESTATUS[0]}
exit $status
