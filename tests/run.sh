#!/bin/sh
# Builds the program, its stand-ins and the tests, then runs the tests under Mono and Xvfb,
# as the program runs here: MONO_IOMAP=all, a registry seeded by stubs/seed-registry.sh
# (in a HOME of its own), stubs/ on PATH, a window manager. Arguments go to xunit.console (e.g. -class NAME).
set -e
cd "$(dirname "$0")/.."
[ -n "$NO_BUILD" ] || dotnet build tests/MediaExtractor.Tests.csproj -nologo -v q -clp:ErrorsOnly
OUT="${TESTS_OUT:-tests/bin/Debug/net48}"
export HOME="$(mktemp -d)"
# a temporary folder of its own: the program extracts archives into randomly named folders there
export TMPDIR="$HOME"
sh stubs/seed-registry.sh
export MONO_IOMAP=all PATH="$PWD/stubs:$PATH"
set +e
# openbox: a window manager, so that windows minimize and restore as on Windows
xvfb-run -a -s "-screen 0 1280x1024x24" sh -c 'openbox & sleep 1; exec mono "$0" "$@"' \
	"$OUT/xunit.console.exe" "$OUT/MediaExtractor.Tests.dll" -noshadow "$@" > "$HOME/xunit.log" 2>&1
RC=$?
cat "$HOME/xunit.log"
set -e
# the plain closing line: N passed, N failed
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$HOME/xunit.log" | tail -1 |
	awk '{ printf "%d passed, %d failed, %d skipped\n", $1 - $2 - $3 - $4, $2 + $3, $4 }'
exit $RC
