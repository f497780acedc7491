#!/usr/bin/env bash
# Stops the S3 stand-in server that start-s3.sh started (by the process id it wrote).
set -u
online=${ZALBEREL_ONLINE_DIR:-$HOME/ZalbeRel/Online}
if [ -f "$online/s3rver.pid" ]; then
    kill "$(cat "$online/s3rver.pid")" 2>/dev/null
    rm -f "$online/s3rver.pid"
fi
