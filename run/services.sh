# Sourced by run/start.sh and run/test.sh: installs what is missing from Debian, starts MariaDB (creating and
# seeding the database when it is missing), builds, and starts the mail and Fix Your Street stand-ins and the
# site at http://127.0.0.1:8080/ behind nginx. Logs, received mail and the stand-in's data go under /tmp/ccs; the
# stand-in's data, like the database, is made at the first start and kept from one start to the next.
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
SITE=$ROOT/CustomerContactSystem.WebForms
export MONO_IOMAP=all
set -e
missing=$(for p in mono-devel mono-fastcgi-server4 nginx-light mariadb-server python3-aiosmtpd; do dpkg -s $p >/dev/null 2>&1 || echo $p; done)
if [ -n "$missing" ]; then
  apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q $missing
fi
stop_services() {
  [ -f /tmp/ccs/nginx.pid ] && kill "$(cat /tmp/ccs/nginx.pid)" 2>/dev/null || true
  pkill -f "fastcgi-mono-server4.exe /applications=/:$SITE" 2>/dev/null || true
  pkill -f "aiosmtpd -n -l 127.0.0.1:2525" 2>/dev/null || true
  pkill -f "stubs/fixyourstreet/server.py" 2>/dev/null || true
  sleep 1
}
stop_services
mkdir -p /tmp/ccs/mail/cur /tmp/ccs/mail/new /tmp/ccs/mail/tmp "$SITE/Docs"
service mariadb start >/dev/null
if ! mysql -e "USE CustomerContactSystem" 2>/dev/null; then
  mysql -e "CREATE DATABASE CustomerContactSystem;
    CREATE USER IF NOT EXISTS 'ccs'@'localhost' IDENTIFIED BY 'ccs'; CREATE USER IF NOT EXISTS 'ccs'@'127.0.0.1' IDENTIFIED BY 'ccs';
    GRANT ALL ON CustomerContactSystem.* TO 'ccs'@'localhost'; GRANT ALL ON CustomerContactSystem.* TO 'ccs'@'127.0.0.1';"
  cat "$ROOT"/CustomerContactSystem.Core/sql/schema.sql "$ROOT"/CustomerContactSystem.Core/sql/seed.sql | mysql CustomerContactSystem
fi
dotnet build "$ROOT/CustomerContactSystem.slnx" -nologo -v q
trap stop_services EXIT
/usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:2525 -c aiosmtpd.handlers.Mailbox /tmp/ccs/mail > /tmp/ccs/smtp.log 2>&1 &
[ -f /tmp/ccs/fys.json ] || cp "$ROOT/stubs/fixyourstreet/data.json" /tmp/ccs/fys.json
/usr/bin/python3 "$ROOT/stubs/fixyourstreet/server.py" /tmp/ccs/fys.json 8081 > /tmp/ccs/fys.log 2>&1 &
fastcgi-mono-server4 /applications=/:$SITE /socket=tcp:127.0.0.1:9000 > /tmp/ccs/fastcgi.log 2>&1 &
nginx -p "$ROOT/" -c run/nginx.conf
for i in $(seq 1 120); do
  [ "$(curl -s -o /dev/null -w "%{http_code}" http://127.0.0.1:8080/Login.aspx)" = 200 ] && break
  sleep 1
done
set +e
