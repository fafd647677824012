#!/usr/bin/env python3
"""Stand-in for an FRDM board's OpenSDA bootloader drive (the board's USB mass storage device).

Usage, as root: frdm_drive.py [mount point] [flashed image]
    (defaults: /media/FRDM-KL25Z and /tmp/FRDM-KL25Z.flashed)

It mounts a small tmpfs at the mount point, a folder named like the board's volume; its device
name starts with "/", so Mono lists it among the drives. Then it acts as the bootloader: once a
firmware file (.bin, .srec, .s19, .hex) has been written to the drive, it checks it (an empty file
fails), keeps it as the flashed image, removes it from the drive (the board re-enumerates) and
writes LASTSTAT.TXT with "Ready." or the failure. A new mount, like a board just plugged in, has
no LASTSTAT.TXT. Stopping it (Ctrl-C or SIGTERM) unmounts the drive.
"""
import os
import shutil
import signal
import subprocess
import sys
import time

FIRMWARE = (".bin", ".srec", ".s19", ".hex")
SETTLE = 0.5  # seconds a file stays unchanged before it counts as written


def program(drive, name, image):
    path = os.path.join(drive, name)
    if os.path.getsize(path) == 0:
        status = "Failed: empty firmware file."
    else:
        shutil.copyfile(path, image)
        status = "Ready."
    os.remove(path)
    with open(os.path.join(drive, "LASTSTAT.TXT"), "w") as laststat:
        laststat.write(status + "\n")
    print(name + ": " + status, flush=True)


def main(drive, image):
    os.makedirs(drive, exist_ok=True)
    subprocess.run(["mount", "-t", "tmpfs", "-o", "size=4m", "/frdm-drive/" + os.path.basename(drive), drive], check=True)
    print("FRDM drive stand-in mounted at " + drive + ", flashed image kept at " + image, flush=True)
    try:
        while True:
            time.sleep(0.1)
            for name in os.listdir(drive):
                path = os.path.join(drive, name)
                if name.lower().endswith(FIRMWARE) and time.time() - os.stat(path).st_ctime > SETTLE:
                    program(drive, name, image)
    except (KeyboardInterrupt, SystemExit):
        pass
    finally:
        subprocess.run(["umount", drive])


if __name__ == "__main__":
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    main(sys.argv[1] if len(sys.argv) > 1 else "/media/FRDM-KL25Z",
         sys.argv[2] if len(sys.argv) > 2 else "/tmp/FRDM-KL25Z.flashed")
