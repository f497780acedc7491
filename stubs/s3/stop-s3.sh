#!/usr/bin/env bash
# Stops the S3 stand-in server that start-s3.sh started (by the process id it wrote) and waits until it has exited.
set -u
online=${ZALBEREL_ONLINE_DIR:-$HOME/ZalbeRel/Online}
if [ -f "$online/s3rver.pid" ]; then
    pid=$(cat "$online/s3rver.pid")
    kill "$pid" 2>/dev/null
    rm -f "$online/s3rver.pid"
    # Waits until it is gone, so that a server started right after (the next test run) does not find the
    # port still answering and rely on this one.
    for _ in $(seq 1 50); do
        kill -0 "$pid" 2>/dev/null || break
        sleep 0.1
    done
fi
