#!/bin/bash
# Installs what is missing (Mono, Xvfb), builds both programs, the stand-ins and the tests, and
# runs the tests under Xvfb with a registry of their own (HKCU in $HOME, HKLM and HKCR in
# $MONO_REGISTRY_PATH), so that the machine's registry is never touched. Xvfb runs with -noreset:
# a server that resets when a first client leaves refuses the next one while a busy machine waits.
set -e
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! command -v xauth >/dev/null; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel xvfb xauth
fi
dotnet build CHTEditor.slnx
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
registry="$(mktemp -d)"
cd build
HOME="$registry" MONO_REGISTRY_PATH="$registry/machine" MONO_IOMAP=all \
    xvfb-run -a -s "-screen 0 1280x1024x24 -noreset" mono "$runner" CHTEditor.Tests.dll -parallel none -noshadow
