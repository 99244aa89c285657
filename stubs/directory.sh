#!/usr/bin/env bash
# Stand-in for the organisation's directory (Active Directory): starts Debian's slapd (OpenLDAP)
# on 127.0.0.1:3890 with the users and groups of stubs/directory.ldif, anew each time.
set -euo pipefail
cd "$(dirname "$0")"
dir=/tmp/launchpad-directory
[ -f "$dir/slapd.pid" ] && kill "$(cat "$dir/slapd.pid")" 2>/dev/null && sleep 1
rm -rf "$dir" && mkdir -p "$dir"
sed "s#@DIR@#$dir#g" slapd.conf > "$dir/slapd.conf"
slapadd -f "$dir/slapd.conf" -l directory.ldif
slapd -f "$dir/slapd.conf" -h ldap://127.0.0.1:3890/
