#!/bin/bash
# Builds the program, lays out the web application in run/lorrevex and serves it under the virtual
# directory /lorrevex with nginx and mono-fastcgi-server4 on 127.0.0.1, then prints the main menu's
# URL. It also starts the stand-in transaction server (stubs/TransactionServer) that answers the
# server procedures at the port commcfg.txt names. Settings: LORREVEX_PORT (nginx, default 8088),
# LORREVEX_FASTCGI_PORT (default 9088), LORREVEX_SERVER_PORT (default 9089), LORREVEX_RUN (the
# folder it runs in, default run/).
# "./start.sh --no-build" skips the build; "./start.sh --trace" also starts the stand-in trace
# utility (stubs/TraceUtility) at the TracePort of web.config, with Tracing=true, printing to
# run/trace.log; "./start.sh stop" stops a started program.
set -e
cd "$(dirname "$0")"
PORT=${LORREVEX_PORT:-8088}
FASTCGI_PORT=${LORREVEX_FASTCGI_PORT:-9088}
SERVER_PORT=${LORREVEX_SERVER_PORT:-9089}
RUN=${LORREVEX_RUN:-$PWD/run}
APP=$RUN/lorrevex
export MONO_IOMAP=all

for pid in "$RUN"/*.pid; do
  [ -f "$pid" ] && kill "$(cat "$pid")" 2>/dev/null || true
  rm -f "$pid"
done
[ "$1" = stop ] && exit 0
[[ " $* " = *" --no-build "* ]] || dotnet build bravavia.gen.sln -c Release -nologo -v q -clp:ErrorsOnly

rm -rf "$APP" "$RUN/nginx"
mkdir -p "$APP/bin" "$APP/log" "$RUN/nginx"
for part in bravavia.gen.*/ odc.tcpip lorrevex lorrevex.interfaces lorrevex.resources; do
  cp "$part"/bin/Release/net48/*.dll "$APP/bin/"
done
cp -r bravavia.gen.aspx/web/. "$APP/"
# the sample application's settings merged into the runtime's web.config, as installutil would
mono stubs/WebconfigInstall/bin/Release/net48/WebconfigInstall.exe install "$APP" lorrevex.web/lorrevex.config
sed "s/ TCP localhost [0-9]*/ TCP localhost $SERVER_PORT/" lorrevex.web/commcfg.txt > "$APP/commcfg.txt"
MONO_PATH="$APP/bin" mono stubs/TransactionServer/bin/Release/net48/TransactionServer.exe $SERVER_PORT \
  > "$RUN/server.log" 2>&1 &
echo $! > "$RUN/server.pid"
if [[ " $* " = *" --trace "* ]]; then
  sed -i 's#<add key="Tracing" value="false" />#<add key="Tracing" value="true" />#' "$APP/web.config"
  TRACE_PORT=$(grep -o 'key="TracePort" value="[0-9]*"' "$APP/web.config" | grep -o '[0-9]*')
  mono stubs/TraceUtility/bin/Release/net48/TraceUtility.exe $TRACE_PORT > "$RUN/trace.log" 2>&1 &
  echo $! > "$RUN/trace.pid"
fi

fastcgi-mono-server4 /applications=/lorrevex:"$APP" /socket=tcp:127.0.0.1:$FASTCGI_PORT \
  /logfile="$RUN/fastcgi.log" /printlog=false > "$RUN/fastcgi.out" 2>&1 &
echo $! > "$RUN/fastcgi.pid"

cat > "$RUN/nginx/nginx.conf" <<CONF
$( [ "$(id -u)" = 0 ] && echo "user root;" )
pid $RUN/nginx/nginx.pid;
error_log $RUN/nginx/error.log;
events {}
http {
  access_log off;
  client_body_temp_path $RUN/nginx;
  fastcgi_temp_path $RUN/nginx;
  client_body_buffer_size 1m;
  fastcgi_buffers 64 16k;
  server {
    listen 127.0.0.1:$PORT;
    root $RUN;
    location /lorrevex/ {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
    }
  }
}
CONF
nginx -p "$RUN/nginx" -c "$RUN/nginx/nginx.conf"
sleep 0.5
cp "$RUN/nginx/nginx.pid" "$RUN/nginx-master.pid"

for i in $(seq 1 60); do
  (exec 3<>/dev/tcp/127.0.0.1/$FASTCGI_PORT) 2>/dev/null && break
  sleep 0.5
done
echo "http://127.0.0.1:$PORT/lorrevex/MAIN_MENU.ashx"
