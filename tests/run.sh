#!/usr/bin/env bash
# The test command: builds every program and stand-in, then runs all tests under Mono
# (in a virtual display when there is none) and ends with the line "N passed, N failed".
set -u
cd "$(dirname "$0")/.."
pkgs=${NUGET_PACKAGES:-$HOME/.nuget/packages}
# OUT=/some/folder builds and runs from there instead of the projects' own bin/obj folders
out=${OUT:+-p:OutputPath=$OUT/bin/ -p:IntermediateOutputPath=$OUT/obj/}
dotnet build tests/Tests.csproj -nologo -v q -clp:ErrorsOnly $out || exit 1
exe=${OUT:+$OUT/bin/Tests.exe}; exe=${exe:-tests/bin/Debug/net48/Tests.exe}
work=$(mktemp -d)
xpid=
if [ -z "${DISPLAY:-}" ]; then
  Xvfb -displayfd 1 -nolisten tcp -screen 0 1280x1024x24 >"$work/display" 2>/dev/null & xpid=$!
  for _ in $(seq 50); do [ -s "$work/display" ] && break; sleep 0.1; done
  export DISPLAY=:$(cat "$work/display")
fi
mkdir -p "$work/home"
HOME=$work/home MONO_REGISTRY_PATH=$work/machine MONO_IOMAP=all \
  mono "$pkgs/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" "$exe" \
  -parallel none -noshadow -xml "$work/result.xml" "$@"
rc=$?
[ -n "$xpid" ] && kill "$xpid"
read -r passed failed errors <<<"$(python3 - "$work/result.xml" <<'PY'
import sys, xml.etree.ElementTree as E
try:
    r = E.parse(sys.argv[1]).getroot(); a = r.findall('assembly')
    print(sum(int(x.get('passed', 0)) for x in a), sum(int(x.get('failed', 0)) for x in a), sum(int(x.get('errors', 0)) for x in a))
except Exception:
    print(0, 0, 1)
PY
)"
rm -rf "$work"
echo "$passed passed, $((failed + errors)) failed"
[ "$rc" = 0 ] && [ "$failed" = 0 ] && [ "$errors" = 0 ] && [ "$passed" -gt 0 ]
