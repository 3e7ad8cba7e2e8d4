#!/usr/bin/env python3
"""Stand-in for the quote and update server, which is not part of this checkout; it also serves
as the proxy that settings.lanlenor may name (it takes request lines in absolute form).

    python3 stubs/server.py [PORT] [FOLDER]

PORT is 8642 unless given (stubs/App.config points the programs there). FOLDER, this script's
folder unless given, holds quotes.csv, read at each request (a line a symbol:
SYMBOL,PreviousClose,Open,Current), and update/, the files an update was published as
(Ticker.txt, whose first line is the newest version, and Ticker.zip).
GET /quotes?s=A;B answers a line a symbol: SYMBOL,PreviousClose,Open,Current,Change
(Change = Current - PreviousClose), or SYMBOL,NotValid for a symbol quotes.csv lacks.
GET /update/NAME answers the file update/NAME.
"""
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

PORT = int(sys.argv[1]) if len(sys.argv) > 1 else 8642
FOLDER = sys.argv[2] if len(sys.argv) > 2 else os.path.dirname(os.path.abspath(__file__))


def quotes(symbols):
    prices = {}
    with open(os.path.join(FOLDER, "quotes.csv")) as data:
        for line in data:
            fields = line.strip().split(",")
            if len(fields) == 4:
                prices[fields[0]] = fields[1:]
    lines = []
    for symbol in symbols:
        if symbol in prices:
            previous, opening, current = prices[symbol]
            change = "%.2f" % (float(current) - float(previous))
            lines.append(",".join([symbol, previous, opening, current, change]))
        else:
            lines.append(symbol + ",NotValid")
    return "\n".join(lines) + "\n"


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        body = None
        if url.path == "/quotes":
            symbols = parse_qs(url.query).get("s", [""])[0]
            body = quotes(symbols.split(";")).encode()
        elif url.path.startswith("/update/"):
            name = os.path.basename(url.path)
            path = os.path.join(FOLDER, "update", name)
            if name and os.path.isfile(path):
                with open(path, "rb") as published:
                    body = published.read()
        if body is None:
            self.send_error(404)
            return
        self.send_response(200)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


ThreadingHTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
