#!/bin/bash
# Starts the web application on this machine: builds it, fills web/bin with the built assemblies,
# starts the SQL Server stand-in, writes the time zones to Mono's registry, creates the databases
# with the setup's scripts when they are not there, and serves web/ under Mono on a loopback port
# (in the background, like the stand-in), under the virtual directory that the setup gives it in IIS
# (Rep), since the pages write Request.ApplicationPath + "/Common/..." into their links.
# Settings (environment): WEB_PORT (8080), WEB_ADDRESS (127.0.0.1), WEB_VPATH (/Rep),
# WEB_LOG (/tmp/csupportweb.log), WEB_SKIP_BUILD (1: serve what is built). Builds wait for
# /tmp/build.lock, which the other builds on this machine take too.
# Debian's xsp4 (4.2) does not start on Mono 6.8 (mono/mono#18500); stubs/XspHost/XspHost.cs takes its
# place with the same command line (--port --address --root).
set -e
here="$(cd "$(dirname "$0")" && pwd)"
repo="$(dirname "$here")"
web="$here/web"
port="${WEB_PORT:-8080}"
address="${WEB_ADDRESS:-127.0.0.1}"
vpath="/$(echo "${WEB_VPATH:-/Rep}" | sed 's|^/*||; s|/*$||')"
log="${WEB_LOG:-/tmp/csupportweb.log}"
pidfile=/tmp/csupportweb.pid

if ! command -v mcs >/dev/null || ! command -v mono >/dev/null; then
  apt-get update -qq && apt-get install -y -qq mono-complete >/dev/null
fi

# jQuery UI, which Fenvolia.dll embeds for FenvoliaDialog (the build takes it when it is there).
[ -f /usr/share/javascript/jquery-ui/jquery-ui.min.js ] || { apt-get update -qq && apt-get install -y -qq libjs-jquery-ui >/dev/null; }

# The web application and the setup (whose scripts and SqlServices create the databases).
if [ "${WEB_SKIP_BUILD:-0}" != 1 ]; then
  flock -o /tmp/build.lock dotnet build -v q -nologo -clp:ErrorsOnly "$here/Fenvolia.cSupport.Web.csproj"
  flock -o /tmp/build.lock dotnet build -v q -nologo -clp:ErrorsOnly "$repo/002_Fenvolia/cSupportSetup.csproj"
fi
setupbin="$repo/002_Fenvolia/bin/Debug/net48"

mkdir -p "$web/bin"
cp "$here"/bin/Debug/net48/*.dll "$web/bin/"
mcs -nologo -warn:0 -out:"$web/bin/Fenvolia.WebHost.exe" -r:System.Web.dll -r:System.ServiceModel.dll "$repo/stubs/XspHost/XspHost.cs"

# jQuery, which PageBase puts in every page's head as Common/script/jquery-1.3.2.min.js: Debian's,
# with the members of 1.3.2 that the pages call and later versions dropped (stubs/jQuery).
[ -f /usr/share/javascript/jquery/jquery.min.js ] || { apt-get update -qq && apt-get install -y -qq libjs-jquery >/dev/null; }
cat /usr/share/javascript/jquery/jquery.min.js "$repo/stubs/jQuery/jquery-1.3.2-members.js" > "$web/Common/script/jquery-1.3.2.min.js"

# The stand-in is started when none answers on its port (one may serve this machine or this network namespace already).
(exec 3<>"/dev/tcp/127.0.0.1/${SQLSTANDIN_PORT:-1433}") 2>/dev/null || "$repo/stubs/SqlServer/start.sh"
# The time zones that Windows keeps in its registry (the pages' time-zone lists, WorldTimeZone).
"$repo/stubs/TimeZoneRegistry/register.sh"

tools="$(mktemp -d)"
mcs -nologo -warn:0 -out:"$tools/CreateDatabases.exe" -r:"$setupbin/cSupportSetup.exe" -r:"$setupbin/Fenvolia.dll" \
  -r:System.Data.dll "$here/web-host/CreateDatabases.cs"
MONO_PATH="$setupbin" mono "$tools/CreateDatabases.exe" "Data Source=127.0.0.1,${SQLSTANDIN_PORT:-1433};User ID=${SQLSTANDIN_SA_USER:-sa};Password=${SQLSTANDIN_SA_PASSWORD:-StandIn!2024}"
rm -rf "$tools"

if [ -f "$pidfile" ] && kill -0 "$(cat "$pidfile")" 2>/dev/null; then kill "$(cat "$pidfile")"; sleep 1; fi
# Started directly (not in a subshell), so that the pid file names the host itself and no shell keeps
# this script's output open.
cd "$web"
nohup mono bin/Fenvolia.WebHost.exe --port "$port" --address "$address" --applications "$vpath:$web" >"$log" 2>&1 </dev/null &
echo $! > "$pidfile"
for i in $(seq 1 120); do
  if curl -s -m 60 -o /dev/null "http://$address:$port${vpath%/}/Login.aspx"; then
    echo "c.Support web application on http://$address:$port${vpath%/}/ (pid $(cat "$pidfile"), log $log)"; exit 0
  fi
  if ! kill -0 "$(cat "$pidfile")" 2>/dev/null; then cat "$log"; exit 1; fi
  sleep 1
done
echo "the web application did not answer; see $log"; exit 1
