#!/usr/bin/env bash
# Builds the library and serves example/ under Mono: fastcgi-mono-server4 behind nginx (see README).
set -eu
ROOT=$(cd "$(dirname "$0")" && pwd)
RUN=$ROOT/.run
PORT=${PORT:-8088}
FASTCGI_PORT=${FASTCGI_PORT:-9088}
export BASE_URL=http://127.0.0.1:$PORT

build() {
    dotnet build "$ROOT/src" -c Release -nologo -v quiet
    local dll=$ROOT/src/bin/Release/net48/Quasatec.OrderedImageLoading.Controls.dll
    mkdir -p "$ROOT/example/bin" "$ROOT/tests/pages/bin"
    cp "$dll" "$ROOT/example/bin/"
    cp "$dll" "$ROOT/tests/pages/bin/"
}

start() {
    local applications=/:$ROOT/example
    [ "${1:-}" = with-tests ] && applications=$applications,/tests:$ROOT/tests/pages
    stop
    mkdir -p "$RUN"
    fastcgi-mono-server4 --applications="$applications" --socket=tcp:127.0.0.1:$FASTCGI_PORT \
        --logfile="$RUN/fastcgi.log" --loglevels=Standard >"$RUN/fastcgi.out" 2>&1 &
    echo $! >"$RUN/fastcgi.pid"
    cat >"$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:$PORT;
        root $ROOT/example;
        location ~ \.(aspx|axd)\$ {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$request_filename;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
        }
    }
}
CONF
    nginx -p "$RUN" -c "$RUN/nginx.conf"
    # The first request compiles the application, which takes a while under Mono.
    for _ in $(seq 120); do
        if curl -sf -o /dev/null "$BASE_URL/Default.aspx"; then
            echo "serving $BASE_URL/Default.aspx"
            return 0
        fi
        sleep 1
    done
    echo "the host did not answer; see $RUN" >&2
    return 1
}

stop() {
    [ -f "$RUN/nginx.pid" ] && nginx -p "$RUN" -c "$RUN/nginx.conf" -s stop 2>/dev/null || true
    [ -f "$RUN/fastcgi.pid" ] && kill "$(cat "$RUN/fastcgi.pid")" 2>/dev/null || true
    rm -f "$RUN/nginx.pid" "$RUN/fastcgi.pid"
}

case "${1:-}" in
    start) build; start ;;
    stop) stop ;;
    test)
        build
        trap stop EXIT
        start with-tests
        cd "$ROOT" && node --test tests/
        ;;
    *) echo "usage: bash host.sh start|stop|test" >&2; exit 2 ;;
esac
