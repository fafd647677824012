#!/usr/bin/env bash
# Runs a command beside the stand-in ISF board (isf_board.py, at /dev/ttyACM9 and /dev/ttyCOM9),
# with the serial line shim ptyioctl.so preloaded (built with gcc when needed); stops the board after.
dir=$(cd "$(dirname "$0")" && pwd)
[ "$dir/ptyioctl.so" -nt "$dir/ptyioctl.c" ] || gcc -shared -fPIC -O2 -o "$dir/ptyioctl.so" "$dir/ptyioctl.c" -ldl || exit 1
python3 "$dir/isf_board.py" &
board=$!
trap 'kill $board 2>/dev/null' EXIT
for _ in $(seq 50); do [ -e /dev/ttyCOM9 ] && break; sleep 0.1; done
LD_PRELOAD="$dir/ptyioctl.so${LD_PRELOAD:+:$LD_PRELOAD}" "$@"
