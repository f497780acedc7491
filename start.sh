#!/usr/bin/env bash
# Starts ZalbeRel with what it needs from stubs/: the S3 stand-in server (s3rver, 127.0.0.1:4568) and the
# stand-in cubes (127.0.0.1:47001 firing cube, 47002 DMX cube; their messages go to ~/ZalbeRel/cubes.log),
# then opens the main window, under xvfb-run when no display is set. Both stand-ins are left running.
set -eu
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build src -v q -nologo
dotnet build stubs/CubeStandIn -v q -nologo
bash stubs/s3/start-s3.sh
mkdir -p "$HOME/ZalbeRel"
if ! (exec 3<>/dev/tcp/127.0.0.1/47001) 2>/dev/null; then
    nohup mono stubs/CubeStandIn/bin/Debug/net48/CubeStandIn.exe > "$HOME/ZalbeRel/cubes.log" 2>&1 < /dev/null &
    echo "stand-in cubes started; their messages go to $HOME/ZalbeRel/cubes.log"
fi
if [ -n "${DISPLAY:-}" ]; then
    mono src/bin/Debug/net48/ZalbeRel.exe
else
    xvfb-run -a -s "-screen 0 1600x1000x24" mono src/bin/Debug/net48/ZalbeRel.exe
fi
