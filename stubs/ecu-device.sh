#!/bin/bash
# Stand-in for the ECU device, written from the program's callers in src/: makes a socat
# pseudo-terminal pair, runs the device stand-in (stubs/EcuDevice) on one end and, once the device
# is ready, links the other end as the port the program opens; all of it goes when this script ends.
# Usage: stubs/ecu-device.sh [port link, default /dev/ttyUSB0]
# With ECU_DEVICE_STATUS=<file> the device keeps its status there (see stubs/EcuDevice/Program.cs).
here="$(cd "$(dirname "$0")" && pwd)"
port="${1:-/dev/ttyUSB0}"
near="$(mktemp -u /tmp/ecu-port.XXXXXX)"
far="$(mktemp -u /tmp/ecu-device.XXXXXX)"
[ -n "$ECU_DEVICE_STATUS" ] || { export ECU_DEVICE_STATUS="$far.status"; own_status=1; }
exe="$here/EcuDevice/bin/Debug/net48/EcuDevice.exe"
[ -f "$exe" ] || dotnet build "$here/EcuDevice/EcuDevice.csproj" -nologo -v q >&2 || exit 1

cleanup()
{
    [ -n "$device" ] && kill "$device" 2>/dev/null
    [ -n "$link" ] && kill "$link" 2>/dev/null
    [ -L "$port" ] && [ "$(readlink "$port")" = "$pts" ] && rm -f "$port"
    [ -n "$own_status" ] && rm -f "$ECU_DEVICE_STATUS"
}
trap cleanup EXIT
trap 'exit 130' INT
trap 'exit 143' TERM

rm -f "$ECU_DEVICE_STATUS"
socat -d -d pty,raw,echo=0,link="$near" pty,raw,echo=0,link="$far" &
link=$!
for i in $(seq 50); do [ -e "$near" ] && [ -e "$far" ] && break; sleep 0.1; done
[ -e "$far" ] || { echo "socat made no pseudo-terminal pair" >&2; exit 1; }
pts="$(readlink "$near")"
mono "$exe" "$far" &
device=$!
for i in $(seq 300); do [ -e "$ECU_DEVICE_STATUS" ] && break; sleep 0.1; done
ln -sfn "$pts" "$port"
wait "$device"
