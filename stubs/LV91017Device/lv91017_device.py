#!/usr/bin/env python3
"""Stand-in for the 91017 trainer on a serial line (not the real device).

It opens a pseudo-terminal and links it as a serial port (default /dev/ttyUSB9, which Mono's
SerialPort.GetPortNames lists), so LV91017Editor opens it like the trainer's COM port. The trainer
keeps a memory image:
  - Upload (the editor discards its output buffer, then writes one block): the block is stored at
    the start of the image.
  - Download (the editor discards its input buffer, then reads): the whole image is sent back,
    paced at the line's speed.
The pty runs in packet mode, so the editor's buffer discards reach this script as flush events.
It stores and answers only while the editor's line settings match the trainer's (baud, 8 data
bits, no parity, 1 stop bit); otherwise the editor's read times out as with a trainer on another
speed.

    python3 stubs/LV91017Device/lv91017_device.py [--link /dev/ttyUSB9] [--baud 19200]
        [--size 256] [--image FILE]

--image keeps the memory in FILE (read at start, written after each upload). Ctrl+C stops it.
Mono needs bin/libptyserial.so (built from ptyserial.c) preloaded to open a pseudo-terminal:
    LD_PRELOAD=$PWD/bin/libptyserial.so xvfb-run -a mono bin/LV91017Editor.exe
"""
import argparse
import fcntl
import os
import pty
import select
import signal
import sys
import termios
import tty

TIOCPKT = 0x5420
TIOCPKT_FLUSHREAD = 0x01
TIOCPKT_FLUSHWRITE = 0x02
BAUDS = {getattr(termios, "B%d" % b): b for b in
         (150, 300, 600, 1200, 1800, 2400, 4800, 9600, 19200, 38400) if hasattr(termios, "B%d" % b)}


def line_matches(slave, baud):
    """True if the port is set as the trainer's line: its speed, 8 data bits, no parity, 1 stop bit."""
    iflag, oflag, cflag, lflag, ispeed, ospeed, cc = termios.tcgetattr(slave)
    return (BAUDS.get(ospeed) == baud and cflag & termios.CSIZE == termios.CS8
            and not cflag & (termios.PARENB | termios.CSTOPB))


def main():
    parser = argparse.ArgumentParser(description="91017 trainer stand-in on a pseudo-terminal")
    parser.add_argument("--link", default="/dev/ttyUSB9", help="serial port name to create")
    parser.add_argument("--baud", type=int, default=19200, help="the trainer's line speed")
    parser.add_argument("--size", type=int, default=256, help="memory image size in bytes")
    parser.add_argument("--image", help="file that keeps the memory image")
    args = parser.parse_args()

    memory = bytearray(args.size)
    if args.image and os.path.exists(args.image):
        with open(args.image, "rb") as f:
            data = f.read()
        memory[:len(data)] = data

    master, slave = pty.openpty()
    tty.setraw(slave)
    fcntl.ioctl(master, TIOCPKT, b"\x01\x00\x00\x00")
    if os.path.lexists(args.link):
        os.remove(args.link)
    os.symlink(os.ttyname(slave), args.link)
    signal.signal(signal.SIGTERM, lambda *a: sys.exit(0))
    print("91017 trainer stand-in on %s (%s), %d baud 8N1, %d bytes"
          % (args.link, os.ttyname(slave), args.baud, len(memory)), flush=True)

    outgoing = b""      # what is left to send of the image
    offset = 0          # where the next received bytes of the current block go
    byte_time = 10.0 / args.baud    # start bit, 8 data bits, stop bit
    try:
        while True:
            timeout = None
            if outgoing:
                chunk, outgoing = outgoing[:16], outgoing[16:]
                os.write(master, chunk)
                timeout = len(chunk) * byte_time
            ready, _, _ = select.select([master], [], [], timeout)
            if not ready:
                continue
            packet = os.read(master, 4096)
            if packet[0] == 0:
                # Data: the next bytes of the block being uploaded.
                data = packet[1:]
                if not line_matches(slave, args.baud):
                    print("%d bytes ignored: the port is not at %d baud 8N1" % (len(data), args.baud),
                          flush=True)
                    continue
                if offset + len(data) > len(memory):
                    memory.extend(bytes(offset + len(data) - len(memory)))
                memory[offset:offset + len(data)] = data
                offset += len(data)
                print("stored %d bytes at %d" % (len(data), offset - len(data)), flush=True)
                if args.image:
                    with open(args.image, "wb") as f:
                        f.write(memory)
                continue
            if packet[0] & TIOCPKT_FLUSHWRITE:
                # The editor starts an upload.
                offset = 0
            if packet[0] & TIOCPKT_FLUSHREAD:
                # The editor starts a read: send the image from its start.
                if line_matches(slave, args.baud):
                    outgoing = bytes(memory)
                    print("sending %d bytes" % len(memory), flush=True)
                else:
                    outgoing = b""
                    print("read ignored: the port is not at %d baud 8N1" % args.baud, flush=True)
    finally:
        if os.path.islink(args.link):
            os.remove(args.link)


if __name__ == "__main__":
    try:
        main()
    except KeyboardInterrupt:
        pass
