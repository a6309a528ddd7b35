#!/usr/bin/env bash
# Starts the stand-ins of the catalogue service: Redis (Debian's redis-server) on 127.0.0.1:6380 and
# the catalogue server (server.py) on 127.0.0.1:5077, which publishes its PIA items to that Redis.
# Each is started only if its port is free; their pids go to $RUN_DIR (default /tmp/catalogue-stand-in).
# Stop them with stop.sh.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
RUN_DIR="${RUN_DIR:-/tmp/catalogue-stand-in}"
REDIS_PORT="${REDIS_PORT:-6380}"
PORT="${PORT:-5077}"
mkdir -p "$RUN_DIR"
listening() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
wait_for() { for _ in $(seq 50); do listening "$1" && return 0; sleep 0.1; done; echo "port $1 did not open" >&2; return 1; }

if ! listening "$REDIS_PORT"; then
  redis-server --bind 127.0.0.1 --port "$REDIS_PORT" --save "" --appendonly no \
    --daemonize yes --pidfile "$RUN_DIR/redis.pid" --logfile "$RUN_DIR/redis.log" --dir "$RUN_DIR"
  wait_for "$REDIS_PORT"
fi
if ! listening "$PORT"; then
  nohup python3 "$here/server.py" --port "$PORT" --redis "127.0.0.1:$REDIS_PORT" \
    --requests "$RUN_DIR/support-requests" >"$RUN_DIR/server.log" 2>&1 &
  echo $! >"$RUN_DIR/server.pid"
  wait_for "$PORT"
fi
cat "$RUN_DIR/server.log" 2>/dev/null | grep -v '^[0-9][0-9]/' || true
