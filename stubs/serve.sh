#!/usr/bin/env bash
# Makes this machine serve the stand-in authentication server (stubs/auth_server.py):
# adds the hosts line, lets Mono trust the stub CA, starts the server in the background
# and waits until it answers. "bash stubs/serve.sh stop" stops it.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$here/run"
if [ -f "$here/run/server.pid" ]; then
  kill "$(cat "$here/run/server.pid")" 2>/dev/null || true
  rm -f "$here/run/server.pid"
fi
[ "${1:-}" = stop ] && exit 0
grep -q 'auth\.ixmark\.example' /etc/hosts || echo '127.0.0.1 auth.ixmark.example' >> /etc/hosts
cert-sync --user "$here/ca.crt" > /dev/null
python3 "$here/auth_server.py" > "$here/run/server.out" 2>&1 &
echo $! > "$here/run/server.pid"
for i in $(seq 50); do
  if (exec 3<> /dev/tcp/127.0.0.1/443) 2> /dev/null; then
    exit 0
  fi
  sleep 0.2
done
cat "$here/run/server.out"
exit 1
