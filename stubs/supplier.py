#!/usr/bin/env python3
"""Stand-in for the supplier's catalogue service, which can't be had here.

Serves only what ApiService calls: the sign-in, the product detail and price pages, and the
category lists. Its store is the lstProduct rows of two files in the supplier's own reply shape,
read on each request. Defaults match src/appsettings.json.
"""
import argparse
import json
import math
import os
import secrets
import time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
CATEGORIES = {
    "GetTradeMarkCategory": ("TradeMarkCode", "TradeMarkName", "tradeMarkCode", "tradeMarkName"),
    "GetRangeCategory": ("RangeCode", "RangeName", "rangeCode", "rangeName"),
    "GetPatternCategory": ("PatternCode", "PatternName", "patternCode", "patternName"),
    "unit": ("UnitCode", "UnitName", "unitCode", "unitName"),
}

parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
parser.add_argument("--port", type=int, default=5100)
parser.add_argument("--user", default="catalogue")
parser.add_argument("--password", default="catalogue-password")
parser.add_argument("--mltoken", default="local-mltoken")
parser.add_argument("--ttl", type=float, default=3600, help="seconds a token lives")
parser.add_argument("--details", default=os.path.join(ROOT, "Tests", "Api", "GetProductInfor.json"))
parser.add_argument("--prices", default=os.path.join(ROOT, "Tests", "Api", "responseProductNT3.json"))
args = parser.parse_args()

tokens = {}  # token -> time it expires


def rows(path):
    with open(path, encoding="utf-8") as file:
        return json.load(file)["Data"]["lstProduct"]


class Handler(BaseHTTPRequestHandler):
    def reply(self, status, body=None):
        data = json.dumps(body, ensure_ascii=False).encode("utf-8") if body is not None else b""
        self.send_response(status)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_POST(self):
        if urlparse(self.path).path != "/api/Account/Login":
            return self.reply(404)
        length = int(self.headers.get("Content-Length") or 0)
        try:
            login = json.loads(self.rfile.read(length) or b"{}")
        except ValueError:
            return self.reply(400)
        if login.get("UserID") != args.user or login.get("Password") != args.password:
            return self.reply(200, {"Success": False})
        token = secrets.token_hex(24)
        tokens[token] = time.time() + args.ttl
        self.reply(200, {"Success": True, "Data": {"UserID": args.user, "FullName": "Catalogue reader",
                                                   "Token": token, "TimeToExpire": int(args.ttl)}})

    def do_GET(self):
        url = urlparse(self.path)
        authorization = self.headers.get("Authorization", "")
        token = authorization[len("Bearer "):] if authorization.startswith("Bearer ") else ""
        if tokens.get(token, 0) < time.time() or self.headers.get("MLToken") != args.mltoken:
            return self.reply(401)
        if url.path in ("/api/Product/GetProductInfor", "/api/Product/GetProductInforNT"):
            lst = rows(args.details if url.path.endswith("GetProductInfor") else args.prices)
            query = parse_qs(url.query)
            page = int(query.get("page", ["1"])[0])
            size = int(query.get("pageSize", ["10"])[0])
            return self.reply(200, {"Success": True, "Data": {
                "totalRecord": len(lst), "totalPage": math.ceil(len(lst) / size), "page": str(page),
                "lstProduct": lst[(page - 1) * size:page * size]}})
        category = url.path.removeprefix("/api/Category/")
        if category not in CATEGORIES:
            return self.reply(404)
        code, name, code_key, name_key = CATEGORIES[category]
        entries = {}
        for row in rows(args.details):
            entries.setdefault(row.get(code_key), {code: row.get(code_key), name: row.get(name_key)})
        self.reply(200, {"Success": True, "Data": list(entries.values())})


ThreadingHTTPServer(("127.0.0.1", args.port), Handler).serve_forever()
