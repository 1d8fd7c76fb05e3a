#!/usr/bin/env bash
# Installs what a new Debian machine lacks (the .NET SDK is expected), starts PostgreSQL and
# loads the alert schema into the database "alerts" of the role "clientsdk" (password clientsdk).
set -eu
cd "$(dirname "$0")/.."
missing=""
for package in mono-complete xvfb xauth postgresql; do
  dpkg -s "$package" >/dev/null 2>&1 || missing="$missing $package"
done
if [ -n "$missing" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing
fi
set -- $(pg_lsclusters -h | head -n 1)
pg_ctlcluster "$1" "$2" start >/dev/null 2>&1 || pg_ctlcluster "$1" "$2" status >/dev/null
as_postgres() { runuser -u postgres -- psql -qtAc "$1"; }
[ "$(as_postgres "SELECT 1 FROM pg_roles WHERE rolname = 'clientsdk'")" = 1 ] || as_postgres "CREATE ROLE clientsdk LOGIN PASSWORD 'clientsdk'"
[ "$(as_postgres "SELECT 1 FROM pg_database WHERE datname = 'alerts'")" = 1 ] || as_postgres "CREATE DATABASE alerts OWNER clientsdk"
PGPASSWORD=clientsdk PGOPTIONS='-c client_min_messages=warning' \
  psql -q -h localhost -U clientsdk -d alerts -v ON_ERROR_STOP=1 -f src/SystemInfrastructure/AlertDatabase.sql
