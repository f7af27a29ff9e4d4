#!/usr/bin/env python3
"""Stand-in for the house-ad service that Webservice calls (a plain replacement, not the real server).

Listens on 127.0.0.1 and is reached as an HTTP proxy: start it, then run the game with
http_proxy=http://127.0.0.1:PORT. A POST answers the ad list from ads.json beside this file (or
the data file given), followed by a SOAP envelope (the game reads the JSON before the first '<');
any GET answers a blank placeholder PNG for an ad image. Usage: adservice.py [PORT [ADS_FILE]]
(PORT 0 or none: any free port; the port is printed on the first line). ADSERVICE_DELAY, if set,
holds each POST's reply for that many seconds, as a slow network does."""
import json, os, struct, sys, time, zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

ADS = sys.argv[2] if len(sys.argv) > 2 else os.path.join(os.path.dirname(os.path.abspath(__file__)), "ads.json")


def blank_png(width=64, height=64):
    def chunk(kind, data):
        return struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data))
    rows = b"".join(b"\0" + b"\xff" * (width * 3) for _ in range(height))
    header = struct.pack(">IIBBBBB", width, height, 8, 2, 0, 0, 0)
    return b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", header) + chunk(b"IDAT", zlib.compress(rows)) + chunk(b"IEND", b"")


class Handler(BaseHTTPRequestHandler):
    def answer(self, body, kind):
        self.send_response(200)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_POST(self):
        self.rfile.read(int(self.headers.get("Content-Length", 0)))
        time.sleep(float(os.environ.get("ADSERVICE_DELAY", 0)))
        with open(ADS, encoding="utf-8") as f:
            ads = json.dumps(json.load(f))
        envelope = ('<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="http://schemas.xmlsoap.org/soap/envelope/">'
                    "<soap:Body><GetBrariVikResponse xmlns=\"http://tempuri.org/\" /></soap:Body></soap:Envelope>")
        self.answer((ads + envelope).encode("utf-8"), "text/xml; charset=utf-8")

    def do_GET(self):
        self.answer(blank_png(), "image/png")


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 0), Handler)
    print(server.server_address[1], flush=True)
    server.serve_forever()
