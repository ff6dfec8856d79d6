#!/bin/bash
# Starts the whole platform on this machine: MariaDB (with the schema), the site on
# fastcgi-mono-server4 behind nginx at http://127.0.0.1:8080/, the gateways' stand-in at
# http://127.0.0.1:8099/ and GamePay under Xvfb.
set -e
cd "$(dirname "$0")"
ROOT="$PWD"
RUN="$ROOT/.run"
mkdir -p "$RUN"
bash scripts/db.sh
dotnet build GamePay.slnx -v q -nologo
if ! curl -sf -o /dev/null -m 60 http://127.0.0.1:8080/ ; then
    pkill -f "socket=tcp:127.0.0.1:9000" || true
    pkill -f "nginx -c $RUN/nginx.conf" || true
    MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$ROOT/SystemWeb/web" \
        /socket=tcp:127.0.0.1:9000 > "$RUN/fastcgi.log" 2>&1 &
    sed -e "s|@ROOT@|$ROOT/SystemWeb/web|" -e "s|@RUN@|$RUN|" scripts/nginx.conf > "$RUN/nginx.conf"
    nohup nginx -c "$RUN/nginx.conf" > "$RUN/nginx.log" 2>&1 &
    for i in $(seq 1 120); do
        curl -sf -o /dev/null -m 60 http://127.0.0.1:8080/ && break
        sleep 1
    done
fi
if ! curl -s -o /dev/null http://127.0.0.1:8099/__last ; then
    nohup mono stubs/GatewayServer/bin/Debug/GatewayServer.exe 8099 > "$RUN/gateway.log" 2>&1 &
fi
bash scripts/gamepay.sh
echo "site: http://127.0.0.1:8080/  (administrator: http://127.0.0.1:8080/admin/Default.aspx)"
