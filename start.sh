#!/usr/bin/env bash
# Starts the API as it runs here and leaves it running: the project's own MariaDB (schema loaded
# when the database is new), fastcgi-mono-server4 serving src/ and nginx in front of it,
# answering on http://127.0.0.1:8080.
set -e
root=$(cd "$(dirname "$0")" && pwd)
run=$root/.run
mkdir -p "$run/tmp"

packages="openssl mono-complete mono-fastcgi-server4 nginx-light mariadb-server libmono-microsoft-web-infrastructure1.0-cil"
if ! dpkg -s $packages >/dev/null 2>&1; then
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q $packages
fi

dotnet build "$root/src/webbox_api.csproj" -nologo -v q

# The database settings are the ones the application reads from src/Web.config.
setting() { sed -n "s/.*key=\"$1\" value=\"\([^\"]*\)\".*/\1/p" "$root/src/Web.config"; }
port=$(setting conport) database=$(setting condatabase) user=$(setting conuser) password=$(setting conpassword)
sql() { mariadb --no-defaults --socket="$run/db.sock" -uroot "$@"; }

if [ ! -d "$run/db" ]; then
  mariadb-install-db --no-defaults --datadir="$run/db" --user=root --auth-root-authentication-method=normal >"$run/db-install.log"
fi
# The application connects with SslMode = Required: the server gets a self-signed certificate.
[ -f "$run/db-cert.pem" ] || openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost \
  -keyout "$run/db-key.pem" -out "$run/db-cert.pem" 2>/dev/null
if ! sql -e "SELECT 1" >/dev/null 2>&1; then
  setsid mariadbd --no-defaults --datadir="$run/db" --socket="$run/db.sock" --port="$port" --bind-address=127.0.0.1 --user=root \
    --ssl-cert="$run/db-cert.pem" --ssl-key="$run/db-key.pem" >"$run/db.log" 2>&1 </dev/null &
  for i in $(seq 60); do sql -e "SELECT 1" >/dev/null 2>&1 && break; sleep 1; done
fi
if ! sql -e "USE \`$database\`" 2>/dev/null; then
  sql -e "CREATE DATABASE \`$database\`; CREATE USER IF NOT EXISTS '$user'@'localhost' IDENTIFIED BY '$password' REQUIRE SSL; GRANT ALL ON \`$database\`.* TO '$user'@'localhost';"
  sql "$database" <"$root/db/schema.sql"
fi

cat >"$run/nginx.conf" <<CONF
daemon on;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events {}
http {
  access_log off;
  client_body_temp_path $run/tmp; fastcgi_temp_path $run/tmp; proxy_temp_path $run/tmp; uwsgi_temp_path $run/tmp; scgi_temp_path $run/tmp;
  client_max_body_size 4m;
  server {
    listen 127.0.0.1:8080;
    root $root/src;
    location / {
      fastcgi_pass 127.0.0.1:9000;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
pkill -f "fastcgi-mono-server4.exe /applications=/:$root/src" || true
[ -f "$run/nginx.pid" ] && kill "$(cat "$run/nginx.pid")" 2>/dev/null || true
sleep 1
setsid fastcgi-mono-server4 /applications=/:"$root/src" /socket=tcp:127.0.0.1:9000 >"$run/fastcgi.log" 2>&1 </dev/null &
nginx -c "$run/nginx.conf"

# The first request compiles Global.asax and starts the application.
for i in $(seq 120); do
  curl -sf -o /dev/null http://127.0.0.1:8080/api/login/listaoperarios && { echo "webbox_api answers on http://127.0.0.1:8080"; exit 0; }
  sleep 2
done
echo "webbox_api did not answer; see $run/fastcgi.log" >&2
exit 1
