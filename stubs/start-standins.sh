#!/bin/bash
# Builds and starts the stand-ins for the outside servers in the background under Mono, unless already running:
#   ApiStandIn  (credentials file, Back Market API, ...) on 127.0.0.1:$API_PORT  (default 8089, as in src/App.config)
#   SmtpStandIn (mail server of EmailHelper, STARTTLS)  on 127.0.0.1:$SMTP_PORT (default 2525, as in data.sample.json)
# usage: stubs/start-standins.sh [data.json (default stubs/ApiStandIn/data.sample.json)]
# Pids, logs and the received mails (mail/*.eml) are kept in $STANDIN_RUN_DIR (default /tmp/eigenbeleg-standins).
# The data file is read at the start; to load another one, kill the printed ApiStandIn pid and run this again.
set -e
STUBS=$(cd "$(dirname "$0")" && pwd)
DATA=$(realpath "${1:-$STUBS/ApiStandIn/data.sample.json}")
API_PORT=${API_PORT:-8089}
SMTP_PORT=${SMTP_PORT:-2525}
RUN=${STANDIN_RUN_DIR:-/tmp/eigenbeleg-standins}
CERT_DIR=${STANDIN_CERT_DIR:-/var/lib/eigenbeleg-standins}
mkdir -p "$RUN/mail"

[ -f "$CERT_DIR/server.pfx" ] || "$STUBS/install-certs.sh"

start() { # name port args...
  local name=$1 port=$2; shift 2
  local pidfile="$RUN/$name.pid"
  if [ -f "$pidfile" ] && kill -0 "$(cat "$pidfile")" 2>/dev/null && grep -q "$name.exe" "/proc/$(cat "$pidfile")/cmdline" 2>/dev/null; then
    echo "$name already running: pid $(cat "$pidfile") port $port"
    return
  fi
  dotnet build "$STUBS/$name/$name.csproj" -nologo -v:q -clp:NoSummary >/dev/null
  nohup mono "$STUBS/$name/bin/Debug/net48/$name.exe" "$@" > "$RUN/$name.log" 2>&1 &
  echo $! > "$pidfile"
  for _ in $(seq 1 100); do
    (echo > "/dev/tcp/127.0.0.1/$port") 2>/dev/null && break
    sleep 0.1
  done
  echo "$name started: pid $(cat "$pidfile") port $port (log $RUN/$name.log)"
}

start ApiStandIn "$API_PORT" "$DATA" "$API_PORT"
start SmtpStandIn "$SMTP_PORT" "$RUN/mail" "$SMTP_PORT" "$CERT_DIR/server.pfx"
echo "data: $DATA; mails: $RUN/mail"
