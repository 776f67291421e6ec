#!/bin/bash
# Starts CHT Editor (arguments are handed on) with what it needs from stubs/: the home screen
# stand-in running, libcoredll.so beside the editor, MONO_IOMAP=all for the device's backslash
# paths. It runs in build/, where the editor finds manila.exe to restart the home screen.
# Needs a display: under Xvfb, run it as `xvfb-run -a -s "-screen 0 1280x1024x24 -noreset" ./start.sh`.
cd "$(dirname "$0")"
[ -f build/CHTEditor.exe ] || dotnet build CHTEditor.slnx
cd build
export MONO_IOMAP=all
if ! pgrep -f "mono.*manila.exe" >/dev/null; then
    mono manila.exe &
    sleep 2
fi
exec mono CHTEditor.exe "$@"
