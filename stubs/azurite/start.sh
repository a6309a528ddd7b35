#!/usr/bin/env bash
# Starts the stand-in of the add-in's blob storage: Microsoft's storage emulator Azurite (npm package
# "azurite", pinned in package.json/package-lock.json), its blob service only, on 127.0.0.1:10000,
# account devstoreaccount1. Installs it first (npm ci) when node_modules is missing. Started only if
# the port is free; data and log go to $RUN_DIR (default /tmp/azurite-stand-in), the pid to
# $RUN_DIR/azurite.pid. Stop it with stop.sh. Then (also when it was already running) init.js creates the
# container peltedex and puts in it the files of blobs/ (each under its path there). The add-in reaches
# it through its settings BlobContainerURL and BlobSasToken (PelteDex.Properties.Settings; the token is
# sas.js's output).
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
RUN_DIR="${RUN_DIR:-/tmp/azurite-stand-in}"
BLOB_PORT="${BLOB_PORT:-10000}"
mkdir -p "$RUN_DIR"
listening() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }

if ! listening "$BLOB_PORT"; then
  [ -x "$here/node_modules/.bin/azurite-blob" ] || (cd "$here" && npm ci --no-audit --no-fund --silent)
  nohup "$here/node_modules/.bin/azurite-blob" --blobHost 127.0.0.1 --blobPort "$BLOB_PORT" \
    --location "$RUN_DIR/data" --debug "$RUN_DIR/debug.log" --skipApiVersionCheck \
    >"$RUN_DIR/azurite.log" 2>&1 &
  echo $! >"$RUN_DIR/azurite.pid"
  for _ in $(seq 100); do listening "$BLOB_PORT" && break; sleep 0.1; done
  listening "$BLOB_PORT" || { echo "azurite did not open port $BLOB_PORT" >&2; cat "$RUN_DIR/azurite.log" >&2; exit 1; }
fi
node "$here/init.js" "http://127.0.0.1:$BLOB_PORT/devstoreaccount1"
echo "azurite blob service on http://127.0.0.1:$BLOB_PORT/devstoreaccount1, container peltedex"
