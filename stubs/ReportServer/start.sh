#!/bin/bash
# Stand-in for a SQL Server Reporting Services report server, used only on this Linux machine; not
# part of the product (see ReportServer.cs). Compiles it with mcs, starts it in the background on
# 127.0.0.1:$RSSTANDIN_PORT (8300) with the reports of $RSSTANDIN_REPORTS (tests/Reports), makes the
# empty cSupportReporting database and points cSupport's CONFIG at it (SQL_SERVER_REPORTING_ENABLED = 1,
# SQL_REPORT_SERVER_URL = http://127.0.0.1:8300/ReportServer). The SQL Server stand-in must be running.
# "start.sh off" stops it and switches reporting off again (SQL_SERVER_REPORTING_ENABLED = 0).
# Settings (environment): RSSTANDIN_PORT, RSSTANDIN_REPORTS, RSSTANDIN_EDITION (Express), RSSTANDIN_SQL
# (connection string of the SQL Server stand-in), RSSTANDIN_PIDFILE (/tmp/rsstandin.pid), RSSTANDIN_LOG
# (/tmp/rsstandin.log); in a named network namespace the files carry its name (/tmp/rsstandin-NAME.pid).
set -e
here="$(cd "$(dirname "$0")" && pwd)"
repo="$(dirname "$(dirname "$here")")"
port="${RSSTANDIN_PORT:-8300}"
export RSSTANDIN_PORT="$port" RSSTANDIN_REPORTS="${RSSTANDIN_REPORTS:-$repo/tests/Reports}"
export RSSTANDIN_SQL="${RSSTANDIN_SQL:-Data Source=127.0.0.1,${SQLSTANDIN_PORT:-1433};User ID=${SQLSTANDIN_SA_USER:-sa};Password=${SQLSTANDIN_SA_PASSWORD:-StandIn!2024}}"
if ! command -v mcs >/dev/null || ! command -v mono >/dev/null; then apt-get update -qq && apt-get install -y -qq mono-complete >/dev/null; fi
ns="$(ip netns identify 2>/dev/null || true)"; ns="${ns:+-$ns}"
bin="/tmp/rsstandin$ns"; mkdir -p "$bin"
mcs -nologo -warn:0 -out:"$bin/ReportServerStandIn.exe" -r:System.Data.dll -r:System.Web.dll -r:System.Xml.Linq.dll "$here/ReportServer.cs"
log="${RSSTANDIN_LOG:-/tmp/rsstandin$ns.log}"
pidfile="${RSSTANDIN_PIDFILE:-/tmp/rsstandin$ns.pid}"
if [ -f "$pidfile" ] && kill -0 "$(cat "$pidfile")" 2>/dev/null; then kill "$(cat "$pidfile")"; sleep 1; fi
if [ "$1" = off ]; then mono "$bin/ReportServerStandIn.exe" off; exit; fi
# The stand-in outlives this script, so it keeps none of the caller's open files (such as a held flock).
(for fd in /proc/$BASHPID/fd/*; do n="${fd##*/}"; [ "$n" -gt 2 ] && eval "exec $n>&-"; done
 exec nohup mono "$bin/ReportServerStandIn.exe" >"$log" 2>&1 </dev/null) &
echo $! > "$pidfile"
for i in $(seq 1 60); do
  if grep -q "listening" "$log"; then grep "listening" "$log"; exit 0; fi
  if ! kill -0 "$(cat "$pidfile")" 2>/dev/null; then cat "$log"; exit 1; fi
  sleep 0.5
done
echo "report server stand-in did not start; see $log"; exit 1
