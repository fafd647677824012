#!/usr/bin/env python3
"""Stand-in for an NXP FRDM board running the ISF firmware, on a pseudo-terminal.

Usage: isf_board.py [link ...]   (default links: /dev/ttyACM9 /dev/ttyCOM9)

It opens a pseudo-terminal, keeps its own side open, and links the other side under the given
names (a /dev/ttyACM* name is listed by Mono's SerialPort.GetPortNames; a name holding "COM" is
taken by MeldaRio's command line). It speaks the ISF command interpreter, protocol 2.0:
frames 7E ... 7E with 7E and 7D escaped as 7D 5E and 7D 5D; host packets
[0x01, app, command, offset, count, data...]; replies [0x01, app, 0x80 | status, returned,
requested, data...]. It keeps real state: a byte memory per app, the accelerometer app's state
(offset 0 of app 0x02: 3 streams quick-read packets of a moving X, Y, Z at the report interval in
microseconds at offsets 8-11, 2 sends one), and one register file per slave of the RLI app 0x03.
Each packet received and each reply is printed in hex.
"""
import math
import os
import pty
import select
import sys
import time
import tty

START, ESCAPE = 0x7E, 0x7D
READ_VERSION, READ_CONFIG, WRITE_CONFIG, WRITE_REGISTER, READ_REGISTER = 0x00, 0x01, 0x02, 0x07, 0x08
OK, VERSION_RESPONSE, ERROR_COMMAND = 0x00, 0x02, 0x1C
MAILBOX_APP, ACCEL_APP, RLI_APP = 0x01, 0x02, 0x03
# 16 version bytes: family 2 at byte 5, revision bits (top 3 of byte 7) 1
VERSION = bytes([0x00, 0x58, 0xF1, 0x2C, 0x00, 0x02, 0x00, 0x20, 0x27, 0x00, 0x50, 0x00, 0x00, 0x00, 0x00, 0x00])


def frame(content):
    out = bytearray([START])
    for b in content:
        out += bytes([ESCAPE, b ^ 0x20]) if b in (START, ESCAPE) else bytes([b])
    return bytes(out + bytes([START]))


def hexs(data):
    return " ".join("%02X" % b for b in data)


class Board:
    def __init__(self):
        self.memory = {app: bytearray(256) for app in (MAILBOX_APP, ACCEL_APP)}
        self.memory[ACCEL_APP][8:12] = (50000).to_bytes(4, "little")
        self.slave = 0
        self.registers = {}
        self.sample = 0
        self.next_sample = 0.0

    def reply(self, app, status, data=b"", requested=None):
        return bytes([0x01, app, 0x80 | status, len(data), len(data) if requested is None else requested]) + bytes(data)

    def handle(self, packet):
        """Answers one host packet; returns the replies to send."""
        if len(packet) < 5 or packet[0] != 0x01:
            return []
        app, command, offset, count, data = packet[1], packet[2], packet[3], packet[4], packet[5:]
        if app == 0x00 and command == READ_VERSION:
            return [self.reply(0x00, VERSION_RESPONSE, VERSION)]
        if app in self.memory and command == READ_CONFIG:
            return [self.reply(app, OK, self.memory[app][offset:offset + count])]
        if app in self.memory and command == WRITE_CONFIG:
            self.memory[app][offset:offset + len(data)] = data
            replies = [self.reply(app, OK, requested=len(data))]
            if app == ACCEL_APP and offset == 0 and self.memory[app][0] == 2:
                replies.append(self.quick_read())
            return replies
        if app == RLI_APP and command == WRITE_CONFIG and offset == 0 and data:
            self.slave = data[0]
            return [self.reply(app, OK, requested=len(data))]
        registers = self.registers.setdefault(self.slave, bytearray(256))
        if app == RLI_APP and command == READ_REGISTER and data:
            return [self.reply(app, OK, registers[data[0]:data[0] + count], count)]
        if app == RLI_APP and command == WRITE_REGISTER and data:
            values = data[1:offset]
            registers[data[0]:data[0] + len(values)] = values
            return [self.reply(app, OK, requested=len(values))]
        return [self.reply(app, ERROR_COMMAND)]

    def quick_read(self):
        t = self.sample / 20.0
        self.sample += 1
        xyz = (int(4000 * math.sin(t)), int(4000 * math.cos(t)), int(8192 + 1000 * math.sin(3 * t)))
        values = b"".join(v.to_bytes(2, "big", signed=True) for v in xyz)
        self.memory[ACCEL_APP][0x14:0x1A] = values
        return bytes([0x01, ACCEL_APP, 0xC0, 6, 6]) + values

    def stream_due(self, now):
        """The quick-read packet due now while streaming, else None."""
        if self.memory[ACCEL_APP][0] != 3 or now < self.next_sample:
            return None
        interval = max(int.from_bytes(self.memory[ACCEL_APP][8:12], "little"), 5000) / 1e6
        self.next_sample = max(self.next_sample + interval, now)
        return self.quick_read()


def main(links):
    master, slave = pty.openpty()
    tty.setraw(slave)
    for link in links:
        if os.path.lexists(link):
            os.remove(link)
        os.symlink(os.ttyname(slave), link)
    print("ISF board stand-in at " + ", ".join(links), flush=True)
    board, packet, escaped, inside = Board(), bytearray(), False, False
    try:
        while True:
            ready, _, _ = select.select([master], [], [], 0.005)
            for b in os.read(master, 4096) if ready else b"":
                if b == START:
                    if inside and packet:
                        print("<- " + hexs(packet), flush=True)
                        for reply in board.handle(bytes(packet)):
                            print("-> " + hexs(reply), flush=True)
                            os.write(master, frame(reply))
                    packet, escaped, inside = bytearray(), False, True
                elif b == ESCAPE:
                    escaped = True
                elif inside:
                    packet.append(b ^ 0x20 if escaped else b)
                    escaped = False
            sample = board.stream_due(time.monotonic())
            if sample:
                os.write(master, frame(sample))
    except KeyboardInterrupt:
        pass
    finally:
        for link in links:
            if os.path.islink(link):
                os.remove(link)


if __name__ == "__main__":
    import signal
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    main(sys.argv[1:] or ["/dev/ttyACM9", "/dev/ttyCOM9"])
