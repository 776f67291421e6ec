#!/bin/bash
# Starts CHT Editor (arguments are handed on) with what it needs from stubs/: the home screen
# stand-in running, libcoredll.so beside the editor, MONO_IOMAP=all for the device's backslash
# paths. Needs a display: under Xvfb, run it as `xvfb-run -a ./start.sh`.
cd "$(dirname "$0")"
[ -f build/CHTEditor.exe ] || dotnet build CHTEditor.slnx
export MONO_IOMAP=all PATH="$PWD/build:$PATH"
if ! pgrep -f "build/manila.exe" >/dev/null; then
    mono "$PWD/build/manila.exe" &
    sleep 2
fi
exec mono build/CHTEditor.exe "$@"
