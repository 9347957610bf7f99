#!/bin/bash
# Stand-in for the Windows registry's time-zone data on this Linux machine: compiles
# TimeZoneRegistry.cs with mcs and runs it under Mono, writing one key per system time zone to
# HKLM\Software\Microsoft\Windows NT\CurrentVersion\Time Zones in Mono's registry
# (/etc/mono/registry as root, else ~/.mono/registry). Run it once on the machine, as the user the
# web application and agent services run as.
set -e
here="$(cd "$(dirname "$0")" && pwd)"
mkdir -p "$here/bin"
if [ ! -f "$here/bin/TimeZoneRegistry.exe" ] || [ "$here/TimeZoneRegistry.cs" -nt "$here/bin/TimeZoneRegistry.exe" ]; then
  mcs -nologo -out:"$here/bin/TimeZoneRegistry.exe" "$here/TimeZoneRegistry.cs"
fi
mono "$here/bin/TimeZoneRegistry.exe"
