#!/usr/bin/env bash
# Starts the S3 stand-in server (npm's s3rver) on 127.0.0.1 in the background, with the bucket
# "example-show-files" that OnlineFileManager uses; installs s3rver into stubs/s3/node_modules first when it is
# missing. The server keeps its files in $ZALBEREL_ONLINE_DIR/s3 (default $HOME/ZalbeRel/Online/s3), its log in
# s3rver.log and its process id in s3rver.pid beside them. Port: $ZALBEREL_S3_PORT (default 4568); the program
# finds the server through AWS_ENDPOINT_URL_S3 (default http://127.0.0.1:4568), so set both to use another port.
# Does nothing when a server already answers on the port. Stop it with stubs/s3/stop-s3.sh.
set -eu
here=$(cd "$(dirname "$0")" && pwd)
port=${ZALBEREL_S3_PORT:-4568}
online=${ZALBEREL_ONLINE_DIR:-$HOME/ZalbeRel/Online}
data=$online/s3

answers() { (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; }

if answers; then
    echo "s3rver: already listening on 127.0.0.1:$port"
    exit 0
fi
if [ ! -x "$here/node_modules/.bin/s3rver" ]; then
    (cd "$here" && npm ci --no-audit --no-fund --silent)
fi
mkdir -p "$data"
nohup "$here/node_modules/.bin/s3rver" -d "$data" -a 127.0.0.1 -p "$port" --configure-bucket example-show-files \
    > "$online/s3rver.log" 2>&1 < /dev/null &
pid=$!
echo "$pid" > "$online/s3rver.pid"
for _ in $(seq 1 100); do
    if answers; then
        echo "s3rver: pid $pid on 127.0.0.1:$port, files in $data"
        exit 0
    fi
    sleep 0.1
done
echo "s3rver did not start, see $online/s3rver.log" >&2
exit 1
