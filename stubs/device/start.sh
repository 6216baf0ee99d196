#!/usr/bin/env bash
# Starts the program as on the device: in the device folder stand-in (layout.sh), with its own
# registry folder for the coredll stand-in, under Xvfb at 240x320 (a QVGA device) when there is
# no display. Build first with the README's build command.
set -e
top=$(cd "$(dirname "$0")/../.." && pwd)
work=${SMARTREG_DEVICE:-$top/device}
bash "$top/stubs/device/layout.sh" "$work"
export SMARTREG_REGISTRY=${SMARTREG_REGISTRY:-$work/registry}
if [ -z "${DISPLAY:-}" ]; then
  Xvfb :42 -screen 0 240x320x24 -nolisten tcp >/dev/null 2>&1 &
  export DISPLAY=:42
  sleep 1
fi
cd "$work"
exec mono "$top/bin/Debug/net48/SmartReg.exe"
