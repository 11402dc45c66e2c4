#!/usr/bin/env python3
"""Stand-in for the ER825 instrument: a plain replacement of the device that speaks
its serial command protocol (as src/ER825.cs sends and parses it) on a pseudo-terminal.

    python3 stubs/er825sim.py PORT [--heads Standard,Standard,None,Standard] [--version 32]

Opens a pseudo-terminal, links it at PORT and serves until stopped. Typing
`raw N VOLTS` on its standard input sets channel N's raw voltage.
"""
import argparse
import os
import pty
import select
import signal
import sys
import tty

FULL_SCALE = 5.0        # volts that an offset of 100 % stands for
TEMPERATURE = 23.5      # degrees Celsius
SLOTS = 8               # channel slots in a reading


class Channel:
    """One measuring channel: its head, normalisation (working and saved), offset and raw voltage."""

    def __init__(self, n, head):
        self.head = head
        self.raw = 1.0 + 0.5 * n
        self.offset = 0.0
        # normalisation: K1, K2 and the points E1, E2 as (E, S), None until set
        self.work = {"K1": 2.0 + n, "K2": 0.01 * n, "E1": None, "E2": None}
        self.saved = dict(self.work)

    def reading(self):
        """The raw voltage less the offset."""
        return self.raw - self.offset / 100.0 * FULL_SCALE

    def sigma(self):
        x = self.reading()
        k1, k2 = self.work["K1"], self.work["K2"]
        return k1 * x / (1.0 - k2 * x) if k2 * x != 1.0 else 0.0


class ER825:
    def __init__(self, heads, version):
        self.version = version
        self.chans = [Channel(n, head) for n, head in enumerate(heads)]

    def command(self, line):
        """Answer one command line with the lines the instrument prints."""
        out = ["ER825>" + line]
        try:
            out += self.answer(line.split())
        except (ValueError, IndexError, KeyError):
            out.append("ERROR " + line)
        return out

    def answer(self, w):
        if w == ["version"]:
            return ["Version : %d" % self.version]
        if w == ["hinfo"]:
            numbers = " ".join(str(n + 1) for n in range(len(self.chans)))
            return ["ER825 Head Information", "Channel " + numbers,
                    "Type " + " ".join(c.head for c in self.chans),
                    "HeadGain " + " ".join("1" for c in self.chans)]
        if w == ["info"]:
            return ["Reading V " + " ".join("%.4f" % c.reading() for c in self.chans)]
        if w == ["r"]:
            sigmas = [c.sigma() if c.head != "None" else 0.0 for c in self.chans]
            sigmas += [0.0] * (SLOTS - len(sigmas))
            return [" ".join("%.4f" % s for s in sigmas) + " %.1f" % TEMPERATURE]
        if w == ["get", "offset"]:
            return [self.offset_line(n) for n in range(len(self.chans))]
        if w[:2] == ["set", "channel"] and w[3:4] == ["offset"] and len(w) == 5:
            n = self.channel(w[2])
            if not -100.0 <= float(w[4]) <= 100.0:
                raise ValueError
            self.chans[n].offset = float(w[4])
            return []
        if w == ["set", "offset", "auto"]:
            for c in self.chans:
                c.offset = c.raw / FULL_SCALE * 100.0
            return [self.offset_line(n) for n in range(len(self.chans))]
        if w[0] == "norm":
            return self.norm(w[1:])
        raise ValueError

    def channel(self, number):
        """Zero-based index of a one-based channel number the instrument has."""
        n = int(number) - 1
        if not 0 <= n < len(self.chans):
            raise ValueError
        return n

    def norm(self, w):
        """norm [channel N ]e1|e2 [SIGMA], k1k2 [K1 K2], save, load"""
        if w[0] == "channel":
            n = self.channel(w[1])
            if self.chans[n].head == "None":
                raise ValueError
            chans, w = [n], w[2:]
        else:
            chans = [n for n, c in enumerate(self.chans) if c.head != "None"]
        what = w[0]
        if what in ("e1", "e2") and len(w) <= 2:
            key = what.upper()
            if len(w) == 2:     # the point is the present reading at the given sigma
                for n in chans:
                    self.chans[n].work[key] = (self.chans[n].reading(), float(w[1]))
            return [self.e_line(n, key) for n in chans]
        if what == "k1k2" and len(w) in (1, 3):
            if len(w) == 3:
                for n in chans:
                    self.chans[n].work.update(K1=float(w[1]), K2=float(w[2]))
            return [self.k_line(n) for n in chans]
        if w == ["save"]:
            for n in chans:
                self.chans[n].saved = dict(self.chans[n].work)
            return ["Norm Channel %d Normalisation saved" % (n + 1) for n in chans]
        if w == ["load"]:
            for n in chans:
                self.chans[n].work = dict(self.chans[n].saved)
            return sum(([self.e_line(n, "E1"), self.e_line(n, "E2"), self.k_line(n)] for n in chans), [])
        raise ValueError

    def e_line(self, n, key):
        point = self.chans[n].work[key]
        if point is None:
            return "Norm Channel %d %s not valid" % (n + 1, key)
        return "Norm Channel %d %s : %.4f Sigma : %.4f" % (n + 1, key, point[0], point[1])

    def k_line(self, n):
        c = self.chans[n]
        return "Norm Channel %d K1K2 %.4f %.4f" % (n + 1, c.work["K1"], c.work["K2"])

    def offset_line(self, n):
        return "Get Channel %d Offset %.2f %%" % (n + 1, self.chans[n].offset)

    def console(self, line):
        """raw N VOLTS, typed on the standard input."""
        w = line.split()
        try:
            if len(w) == 3 and w[0] == "raw":
                self.chans[int(w[1]) - 1].raw = float(w[2])
        except (ValueError, IndexError):
            print("raw N VOLTS, with N a channel", flush=True)


def main():
    p = argparse.ArgumentParser(description="Stand-in for the ER825 instrument on a pseudo-terminal.")
    p.add_argument("port", help="path at which to link the pseudo-terminal")
    p.add_argument("--heads", default="Standard,Standard,None,Standard")
    p.add_argument("--version", type=int, default=32)
    args = p.parse_args()

    dev = ER825(args.heads.split(","), args.version)
    master, slave = pty.openpty()
    tty.setraw(slave)
    if os.path.lexists(args.port):
        os.remove(args.port)
    os.symlink(os.ttyname(slave), args.port)
    print("ER825 stand-in at %s" % args.port, flush=True)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))

    inputs, pending = [master, sys.stdin], b""
    try:
        while True:
            for fd in select.select(inputs, [], [])[0]:
                if fd is sys.stdin:
                    line = sys.stdin.readline()
                    if line:
                        dev.console(line)
                    else:
                        inputs.remove(sys.stdin)
                    continue
                pending += os.read(master, 4096).replace(b"\r", b"\n")
                *lines, pending = pending.split(b"\n")
                for raw in lines:
                    line = raw.decode("latin-1").replace("\x1b", "").strip()
                    if line:
                        os.write(master, "".join(l + "\r\n" for l in dev.command(line)).encode("latin-1"))
    except (KeyboardInterrupt, SystemExit):
        pass
    finally:
        os.remove(args.port)


if __name__ == "__main__":
    main()
