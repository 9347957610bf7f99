#!/bin/bash
# Stand-in for SQL Server used only on this Linux machine; not part of the product.
# Ensures a PostgreSQL cluster runs on loopback, builds the stand-in and starts it in the background.
# Settings (environment): SQLSTANDIN_PORT (1433), SQLSTANDIN_SA_USER (sa), SQLSTANDIN_SA_PASSWORD (StandIn!2024),
# SQLSTANDIN_PG (Npgsql connection string; default uses role/database "standin" on 127.0.0.1:5432),
# SQLSTANDIN_PIDFILE (/tmp/sqlstandin.pid).
set -e
here="$(cd "$(dirname "$0")" && pwd)"
port="${SQLSTANDIN_PORT:-1433}"
if ! command -v pg_ctlcluster >/dev/null; then apt-get update -qq && apt-get install -y -qq postgresql >/dev/null; fi
ver="$(ls /usr/lib/postgresql | sort -n | tail -1)"
if ! pg_lsclusters -h | grep -q "^$ver main"; then pg_createcluster "$ver" main >/dev/null; fi
if ! pg_lsclusters -h | grep "^$ver main" | grep -q online; then pg_ctlcluster "$ver" main start; fi
for i in $(seq 1 30); do su postgres -c "psql -qtAc 'select 1'" >/dev/null 2>&1 && break; sleep 1; done
if [ -z "$SQLSTANDIN_PG" ]; then
  su postgres -c "psql -qtAc \"select 1 from pg_roles where rolname='standin'\"" | grep -q 1 ||
    su postgres -c "psql -qc \"create role standin login superuser password 'standin'\""
  su postgres -c "psql -qtAc \"select 1 from pg_database where datname='standin'\"" | grep -q 1 ||
    su postgres -c "psql -qc 'create database standin owner standin'"
  export SQLSTANDIN_PG="Host=127.0.0.1;Port=5432;Username=standin;Password=standin;Database=standin"
fi
dotnet build -c Release -v q -nologo "$here" >/dev/null
log="${SQLSTANDIN_LOG:-/tmp/sqlstandin.log}"
pidfile="${SQLSTANDIN_PIDFILE:-/tmp/sqlstandin.pid}"
if [ -f "$pidfile" ] && kill -0 "$(cat "$pidfile")" 2>/dev/null; then kill "$(cat "$pidfile")"; sleep 1; fi
# The stand-in outlives this script, so it keeps none of the caller's open files (such as a held flock).
(for fd in /proc/$BASHPID/fd/*; do n="${fd##*/}"; [ "$n" -gt 2 ] && eval "exec $n>&-"; done
 SQLSTANDIN_PORT="$port" exec nohup dotnet "$here/bin/Release/net10.0/SqlServerStandIn.dll" >"$log" 2>&1) &
echo $! > "$pidfile"
for i in $(seq 1 60); do
  if grep -q "listening" "$log"; then echo "SQL Server stand-in listening on 127.0.0.1:$port (pid $(cat "$pidfile"), log $log)"; exit 0; fi
  if ! kill -0 "$(cat "$pidfile")" 2>/dev/null; then cat "$log"; exit 1; fi
  sleep 0.5
done
echo "stand-in did not start; see $log"; exit 1
