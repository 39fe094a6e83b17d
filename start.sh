#!/usr/bin/env bash
# Starts one program under Mono: ./start.sh 001 | 002 | 003
# Builds it, starts what it needs (a virtual display when there is none, the stand-ins and servers on 127.0.0.1),
# runs it from its own folder with MONO_IOMAP=all, and stops what it started when the program ends.
set -u
cd "$(dirname "$0")"
top=$PWD
export MONO_IOMAP=all MONO_WINFORMS_XIM_STYLE=disabled   # no input method under Xvfb: typing would crash Mono
pids=()
trap 'for p in "${pids[@]}"; do kill "$p" 2>/dev/null; done' EXIT
if [ -z "${DISPLAY:-}" ]; then
  n=90; while [ -e /tmp/.X$n-lock ]; do n=$((n + 1)); done
  Xvfb :$n -nolisten tcp -screen 0 1280x1024x24 >/dev/null 2>&1 & pids+=($!)
  export DISPLAY=:$n; sleep 2
fi
build() { dotnet build "$1" -nologo -v q -clp:ErrorsOnly || exit 1; }
archline() { # the ARCHline.XP stand-in: its registry keys (when absent) and its install folder
  build stubs/ARCHline/ARCHline.csproj
  mono stubs/ARCHline/bin/Debug/net48/ARCHlineStub.exe --seed "${ARCHLINE_DIR:-$HOME/ARCHline}"
}
case "${1:-}" in
  001)
    build UploadProject/UploadProject.csproj; archline
    ftpdir=${FTP_DIR:-$HOME/ftp-upload}; mkdir -p "$ftpdir"
    /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 21 -u archline -P archline -d "$ftpdir" -w >/dev/null 2>&1 & pids+=($!)
    export PATH=$top/stubs/explorer:$PATH
    echo "FTP server: 127.0.0.1:21, user archline, password archline; uploads arrive in $ftpdir"
    cd UploadProject/bin/Debug/net48 && mono UploadProject.exe ;;
  002)
    build ChangeSerial/ChangeSerial.csproj; archline
    cd ChangeSerial/bin/Debug/net48 && mono ChangeSerial.exe ;;
  003)
    build S3Transfer/S3Transfer.csproj
    s3port=${S3_PORT:-9000}
    moto_server -H 127.0.0.1 -p "$s3port" >/dev/null 2>&1 & pids+=($!)
    echo "S3 server: http://127.0.0.1:$s3port (moto_server; any access codes are taken)"
    cfport=${CLOUDFRONT_PORT:-9001}
    python3 stubs/CloudFront/cloudfront_server.py "$cfport" >/dev/null 2>&1 & pids+=($!)
    echo "CloudFront stand-in: http://127.0.0.1:$cfport (stubs/CloudFront, distributions kept in memory)"
    exe=$top/S3Transfer/bin/Debug/net48/S3Transfer.exe
    # the user settings Mono keeps for this exe: point the S3 endpoint at the local server
    cfg=${XDG_DATA_HOME:-$HOME/.local/share}/S3Transfer/S3Transfer.exe_Url_$(printf %s "file://$exe" | sha1sum | cut -c1-40)/user.config
    python3 - "$cfg" S3Host=127.0.0.1 S3Port="$s3port" CloudFrontHost=127.0.0.1 CloudFrontPort="$cfport" <<'PY'
import sys, os, xml.etree.ElementTree as ET
path, pairs, G = sys.argv[1], [a.split('=', 1) for a in sys.argv[2:]], 'S3Transfer.Properties.Settings'
if not os.path.exists(path):
    os.makedirs(os.path.dirname(path), exist_ok=True)
    sec = 'System.Configuration.%s, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089'
    open(path, 'w').write('<?xml version="1.0" encoding="utf-8"?><configuration><configSections><sectionGroup name="userSettings" type="%s">'
        '<section name="%s" type="%s" allowExeDefinition="MachineToLocalUser" requirePermission="false" /></sectionGroup></configSections>'
        '<userSettings><%s /></userSettings></configuration>' % (sec % 'UserSettingsGroup', G, sec % 'ClientSettingsSection', G))
tree = ET.parse(path); settings = tree.getroot().find('userSettings/' + G)
for name, value in pairs:
    s = settings.find("setting[@name='%s']" % name)
    if s is None: s = ET.SubElement(settings, 'setting', name=name, serializeAs='String'); ET.SubElement(s, 'value')
    s.find('value').text = value
tree.write(path, encoding='utf-8', xml_declaration=True)
PY
    cd S3Transfer/bin/Debug/net48 && mono S3Transfer.exe ;;
  *) echo "usage: $0 001|002|003"; exit 2 ;;
esac
