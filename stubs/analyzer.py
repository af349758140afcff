#!/usr/bin/env python3
# Stand-in for the I2C bus analyzer, a device that is not rebuilt here.
# It opens a pseudo-terminal in raw mode and links its other end under the name given
# (default COM1, in the working folder), so the Comm dialog's port opens it. Each request
# line it receives is printed and answered with the capture in the given file: the
# capture's length in hex + "!\r\n", then the capture + "!\r\n". It has no answer of its own.
# Usage: python3 stubs/analyzer.py CAPTURE_FILE [PORT_NAME]
import os, pty, signal, sys, tty

capture_file = sys.argv[1]
link = sys.argv[2] if len(sys.argv) > 2 else "COM1"
master, slave = pty.openpty()
tty.setraw(slave)
if os.path.lexists(link):
    os.remove(link)
os.symlink(os.ttyname(slave), link)
signal.signal(signal.SIGTERM, lambda *args: sys.exit(0))
print("analyzer on " + link, flush=True)
try:
    line = b""
    while True:
        line += os.read(master, 256)
        while b"\n" in line:
            request, line = line.split(b"\n", 1)
            print("request: " + request.decode("ascii", "replace").strip(), flush=True)
            capture = open(capture_file).read().strip()
            os.write(master, ("%X!\r\n%s!\r\n" % (len(capture), capture)).encode("ascii"))
finally:
    os.remove(link)
