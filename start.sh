#!/bin/bash
# Starts the whole platform on this machine: MariaDB (with the schema), the site on
# fastcgi-mono-server4 behind nginx at http://127.0.0.1:8080/, and GamePay under Xvfb.
set -e
cd "$(dirname "$0")"
ROOT="$PWD"
RUN="$ROOT/.run"
mkdir -p "$RUN"
bash scripts/db.sh
dotnet build GamePay.slnx -v q -nologo
if ! curl -s -o /dev/null http://127.0.0.1:8080/ ; then
    pkill -f fastcgi-mono-server4 || true
    MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$ROOT/006_SystemWeb/web" \
        /socket=tcp:127.0.0.1:9000 > "$RUN/fastcgi.log" 2>&1 &
    sed -e "s|@ROOT@|$ROOT/006_SystemWeb/web|" -e "s|@RUN@|$RUN|" scripts/nginx.conf > "$RUN/nginx.conf"
    nohup nginx -c "$RUN/nginx.conf" > "$RUN/nginx.log" 2>&1 &
    for i in $(seq 1 60); do
        curl -s -o /dev/null http://127.0.0.1:8080/ && break
        sleep 1
    done
fi
if [ -f scripts/gamepay.sh ]; then bash scripts/gamepay.sh; fi
echo "site: http://127.0.0.1:8080/  (administrator: http://127.0.0.1:8080/admin/Default.aspx)"
