#!/usr/bin/env bash
# Stops the Azurite started by start.sh (by its pid file).
RUN_DIR="${RUN_DIR:-/tmp/azurite-stand-in}"
[ -f "$RUN_DIR/azurite.pid" ] && kill "$(cat "$RUN_DIR/azurite.pid")" 2>/dev/null; rm -f "$RUN_DIR/azurite.pid"
