#!/usr/bin/env bash
# Stops what start.sh started (by the pids it wrote).
RUN_DIR="${RUN_DIR:-/tmp/catalogue-stand-in}"
for f in server.pid redis.pid; do
  [ -f "$RUN_DIR/$f" ] && kill "$(cat "$RUN_DIR/$f")" 2>/dev/null; rm -f "$RUN_DIR/$f"
done
true
