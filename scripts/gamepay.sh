#!/bin/bash
# Starts GamePay (GamePay/, built by `dotnet build GamePay.slnx`) under Xvfb :99 in the background.
# Writes config.ini beside GamePay.exe if it is absent; its values can be given as
# GAMEPAY_PORT, GAMEPAY_KEY (the merchant's secretkey), GAMEPAY_USER (the merchant's userName),
# GAMEPAY_IP (this machine's address as the partitions' host) and GAMEPAY_WEBURL (the site).
# Game paths such as D:\mir\Mir200\Envir land, as Mono names them, in .run/gamepay/.
set -e
cd "$(dirname "$0")/.."
ROOT="$PWD"
RUN="$ROOT/.run"
BIN="$ROOT/GamePay/bin/Debug"
mkdir -p "$RUN/gamepay"
if [ ! -f "$BIN/config.ini" ]; then
    printf '[config]\r\nport=%s\r\nkey=%s\r\nuserid=%s\r\nipaddress=%s\r\nweburl=%s\r\nbufa=1\r\n' \
        "${GAMEPAY_PORT:-7000}" "${GAMEPAY_KEY:-test}" "${GAMEPAY_USER:-test}" \
        "${GAMEPAY_IP:-127.0.0.1}" "${GAMEPAY_WEBURL:-http://127.0.0.1:8080/}" > "$BIN/config.ini"
fi
export DISPLAY=:99
export PATH="$ROOT/stubs/iexplore:$PATH"    # iexplore.exe, Internet Explorer's stand-in (帮助, 添加分区)
if ! pgrep -f "^Xvfb :99" > /dev/null; then
    rm -f /tmp/.X99-lock /tmp/.X11-unix/X99    # left behind by an Xvfb that was killed
    nohup Xvfb :99 -screen 0 1024x768x24 > "$RUN/xvfb.log" 2>&1 &
    sleep 2
fi
if [ -f "$RUN/gamepay.pid" ] && kill -0 "$(cat "$RUN/gamepay.pid")" 2>/dev/null; then
    echo "GamePay already running (pid $(cat "$RUN/gamepay.pid"))"
    exit 0
fi
cd "$RUN/gamepay"
env -u MONO_IOMAP nohup mono "$BIN/GamePay.exe" > "$RUN/gamepay.log" 2>&1 &
echo $! > "$RUN/gamepay.pid"
echo "GamePay started (pid $!, config $BIN/config.ini, files in $RUN/gamepay)"
