#!/usr/bin/env bash
# ./run.sh start : build, then start IxlaDex with its stand-ins (server, browser, auto_update.exe)
# ./run.sh test  : build, then run all the tests
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
export IXLADEX_PORT=${IXLADEX_PORT:-8931}
export MONO_IOMAP=all
PROXY=(env http_proxy=http://127.0.0.1:$IXLADEX_PORT no_proxy=)  # the mono runs alone: the build's restore keeps its own

build() {  # $1: the folder IxlaDex.exe runs from
    dotnet build -nologo -v q "$2"
    gcc -shared -fPIC -O2 -o "$1/libkernel32.so" stubs/kernel32.c
    cp stubs/auto_update.exe "$1/"
    bash stubs/register-browser.sh
}

with_display() {  # a virtual display (Xvfb) when there is none
    if [ -z "${DISPLAY:-}" ]; then
        local n=90
        while [ -e /tmp/.X11-unix/X$n ] || [ -e /tmp/.X$n-lock ]; do n=$((n + 1)); done
        Xvfb :$n -screen 0 1280x1024x24 -nolisten tcp -noreset -ac >xvfb.log 2>&1 & local xvfb=$!
        python3 - $n <<'PY' || { echo "Xvfb :$n did not start" >&2; cat xvfb.log >&2; }
import socket, sys, time  # wait until the X server accepts a client
for _ in range(200):
    try:
        s = socket.socket(socket.AF_UNIX)
        s.connect("/tmp/.X11-unix/X" + sys.argv[1])
        s.sendall(b"l\0\x0b\0\0\0\0\0\0\0\0\0")
        if s.recv(1) == b"\x01":
            sys.exit(0)
    except OSError:
        pass
    time.sleep(0.1)
sys.exit(1)
PY
        DISPLAY=:$n "$@" || { local rc=$?; kill $xvfb; return $rc; }
        kill $xvfb
    else
        "$@"
    fi
}

case "${1:-start}" in
start)
    OUT=$ROOT/src/bin/Debug/net48
    build "$OUT" src/IxlaDex.csproj
    python3 stubs/server.py --port "$IXLADEX_PORT" ${IXLADEX_SERVER_ARGS:-} & SERVER=$!
    trap 'kill $SERVER' EXIT
    cd "$OUT"
    with_display "${PROXY[@]}" mono IxlaDex.exe
    ;;
test)
    OUT=$ROOT/tests/IxlaDex.Tests/bin/Debug/net48
    build "$OUT" tests/IxlaDex.Tests/IxlaDex.Tests.csproj
    cp -r ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/. "$OUT/"
    cd "$OUT"
    set +e
    with_display "${PROXY[@]}" mono xunit.console.exe IxlaDex.Tests.dll -noappdomain -parallel none >test.out 2>&1
    rc=$?
    cat test.out
    set -e
    sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' test.out |
        { read -r total errors failed skipped && echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"; }
    exit "$rc"
    ;;
esac
