#!/usr/bin/env bash
# Starts DraraTro on http://127.0.0.1:8080: installs what is missing (Debian packages), builds,
# starts PostgreSQL (database, schema and data created when missing), cupsd with one cups-pdf
# queue per printer of the data, fastcgi-mono-server4 and nginx.
set -euo pipefail
cd "$(dirname "$0")"
RAIZ=$(pwd)
SITE=$RAIZ/DraraTro
BANCO=${DRARA_BANCO:-drara}
PORTA=${DRARA_PORTA:-8080}
FASTCGI=${DRARA_FASTCGI:-9000}

pacotes="mono-complete mono-fastcgi-server4 nginx-light postgresql cups printer-driver-cups-pdf libmono-microsoft-web-infrastructure1.0-cil poppler-utils tesseract-ocr"
faltam=""
for p in $pacotes; do dpkg -s "$p" >/dev/null 2>&1 || faltam="$faltam $p"; done
if [ -n "$faltam" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $faltam >/dev/null
fi

dotnet build DraraTro.sln -nologo -v q -clp:ErrorsOnly

# PostgreSQL: role drara (password drara) and the database, created from database/ when missing.
versao=$(ls /etc/postgresql | sort -n | tail -1)
pg_ctlcluster "$versao" main start 2>/dev/null || true
sql() { su postgres -c "psql -tAq -c \"$1\""; }
[ "$(sql "select 1 from pg_roles where rolname='drara'")" = 1 ] || sql "create role drara login superuser password 'drara'" >/dev/null
if [ "$(sql "select 1 from pg_database where datname='$BANCO'")" != 1 ]; then
    sql "create database $BANCO owner drara" >/dev/null
    PGPASSWORD=drara psql -q -h 127.0.0.1 -U drara -d "$BANCO" -v ON_ERROR_STOP=1 -f database/schema.sql -f database/dados.sql
fi

# Printers: one cups-pdf queue per printer name in the data; its PDFs are named job_N-… so none overwrites another.
pgrep -x cupsd >/dev/null || cupsd </dev/null >/dev/null 2>&1
for i in $(seq 20); do lpstat -r 2>/dev/null | grep -q "is running" && break; sleep 0.5; done
PGPASSWORD=drara psql -tA -h 127.0.0.1 -U drara -d "$BANCO" -c "select nome_impressora from impressoras" |
while IFS= read -r nome; do
    [ -z "$nome" ] || lpadmin -p "$nome" -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_noopt.ppd -o Label-default=1
done

# fastcgi-mono-server4 behind nginx.
for pid in /tmp/drara-$PORTA-fastcgi.pid /tmp/drara-$PORTA-nginx.pid; do
    [ -f $pid ] && kill "$(cat $pid)" 2>/dev/null || true
done
sleep 1
sed "s#@SITE@#$SITE#; s#@PORTA@#$PORTA#g; s#@FASTCGI@#$FASTCGI#" "$RAIZ/database/nginx.conf" > /tmp/drara-$PORTA-nginx.conf
nginx -c /tmp/drara-$PORTA-nginx.conf </dev/null >/dev/null 2>&1
(cd "$SITE"; MONO_IOMAP=all setsid fastcgi-mono-server4 --applications=/:"$SITE" --socket=tcp:127.0.0.1:$FASTCGI \
    </dev/null >/tmp/drara-$PORTA-fastcgi.log 2>&1 & echo $! > /tmp/drara-$PORTA-fastcgi.pid)
for i in $(seq 120); do
    curl -sf -o /dev/null http://127.0.0.1:$PORTA/Usuario/Login && break
    sleep 1
done
echo "DraraTro em http://127.0.0.1:$PORTA"
