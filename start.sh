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
    build 001_UploadProject/UploadProject.csproj; archline
    ftpdir=${FTP_DIR:-$HOME/ftp-upload}; mkdir -p "$ftpdir"
    /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 21 -u archline -P archline -d "$ftpdir" -w >/dev/null 2>&1 & pids+=($!)
    export PATH=$top/stubs/explorer:$PATH
    echo "FTP server: 127.0.0.1:21, user archline, password archline; uploads arrive in $ftpdir"
    cd 001_UploadProject/bin/Debug/net48 && mono UploadProject.exe ;;
  002)
    build 002_ChangeSerial/ChangeSerial.csproj; archline
    cd 002_ChangeSerial/bin/Debug/net48 && mono ChangeSerial.exe ;;
  *) echo "usage: $0 001|002|003"; exit 2 ;;
esac
