#!/usr/bin/env python3
# Stand-in for the maker's product catalogue service (the TelnoBex client's web API), which cannot be had:
# a small HTTP server on 127.0.0.1 answering the routes ApiClient and ApiService call from a data file
# (catalogue.json: products, configuration, PIA items, categories), issuing bearer tokens for Basic
# credentials, and storing the support requests it receives in a folder it prints at start. It also serves,
# from the same file, what the add-in reads from two other hosts of the maker: the newest add-in version
# (versionupdate/blob/peltedexupdate.json) and the catalogue items' installer hash lists (installerfiles/<id>_hash.json).
# With --redis HOST:PORT it also publishes the PIA items to that Redis as the service's cache
# (key R2023_PIA_COMPACT_S), which the client reads when UseRedisCache is on.
import argparse
import base64
import email.parser
import email.policy
import json
import os
import socket
import sys
import tempfile
import threading
import time
import uuid
from datetime import datetime, timezone
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlparse, parse_qs

TOKEN_LIFETIME = 3600


class Catalogue:
    def __init__(self, path):
        with open(path, encoding="utf-8") as f:
            self.data = json.load(f)
        self.items = {item["id"]: item for item in self.data.get("items", [])}

    def compact(self, item):
        # The compact form: every property key becomes a field of "properties".
        return {
            "id": item["id"],
            "name": item.get("name", ""),
            "parentId": item.get("parentId", 0),
            "properties": {p["propertyKey"]: p.get("value") for p in item.get("properties", [])},
            "relations": self.relations(item),
        }

    def small(self, item):
        small = dict(item)
        small["properties"] = {p["propertyKey"]: str(p.get("value")) for p in item.get("properties", [])}
        small["relations"] = self.relations(item)
        return small

    def full(self, item):
        full = dict(item)
        full["relations"] = self.relations(item)
        return full

    def relations(self, item):
        # Related items are given in full (without their own relations).
        out = []
        for rel in item.get("relations", []):
            related = [dict(self.items[r["id"]], relations=[]) for r in rel.get("items", []) if r["id"] in self.items]
            out.append({"type": rel.get("type"), "items": related})
        return out

    def source(self, dsn):
        ids = self.data.get("sources", {}).get(dsn)
        if ids is None:
            return None
        return [self.compact(self.items[i]) for i in ids if i in self.items]

    def replaced_by(self, item_id):
        item = self.items.get(item_id)
        if item is None:
            return None
        out = []
        for rel in item.get("relations", []):
            if rel.get("type") == "replacedBy":
                out += [self.full(self.items[r["id"]]) for r in rel.get("items", []) if r["id"] in self.items]
        return out

    def items_in_categories(self, category_ids):
        names = {c["name"] for c in self.data.get("categories", []) if c["id"] in category_ids}
        return [self.small(i) for i in self.data.get("items", []) if i.get("category") in names]

    def all_compact(self):
        out = []
        for dsn in self.data.get("sources", {}):
            out += self.source(dsn)
        return out


class State:
    def __init__(self, catalogue, requests_dir):
        self.catalogue = catalogue
        self.requests_dir = requests_dir
        self.tokens = {}
        self.lock = threading.Lock()
        self.count = 0

    def issue_token(self, key):
        token = str(uuid.uuid4())
        with self.lock:
            self.tokens[token] = (key, time.time() + TOKEN_LIFETIME)
        return token

    def valid_token(self, header):
        parts = (header or "").split()
        if len(parts) != 2 or parts[0].lower() != "bearer":
            return False
        with self.lock:
            entry = self.tokens.get(parts[1])
        return entry is not None and entry[1] > time.time()

    def store_request(self, fields, files):
        with self.lock:
            self.count += 1
            n = self.count
        folder = os.path.join(self.requests_dir, datetime.now().strftime("%Y%m%d-%H%M%S-") + "%03d" % n)
        os.makedirs(folder)
        names = []
        for name, (filename, content) in files.items():
            safe = os.path.basename(filename or name) or name
            with open(os.path.join(folder, safe), "wb") as f:
                f.write(content)
            names.append(safe)
        record = dict(fields, attachments=names, received=datetime.now(timezone.utc).isoformat())
        with open(os.path.join(folder, "request.json"), "w", encoding="utf-8") as f:
            json.dump(record, f, indent=2, ensure_ascii=False)
        return folder


def parse_form(content_type, body):
    """Fields and files of a multipart/form-data or urlencoded body."""
    fields, files = {}, {}
    if content_type.lower().startswith("multipart/"):
        msg = email.parser.BytesParser(policy=email.policy.HTTP).parsebytes(
            b"Content-Type: " + content_type.encode() + b"\r\n\r\n" + body)
        for part in msg.iter_parts():
            name = part.get_param("name", header="content-disposition")
            filename = part.get_param("filename", header="content-disposition")
            payload = part.get_payload(decode=True) or b""
            if filename is not None:
                files[name] = (filename, payload)
            else:
                fields[name] = payload.decode("utf-8", "replace")
    else:
        for k, v in parse_qs(body.decode("utf-8", "replace"), keep_blank_values=True).items():
            fields[k] = v[0]
    return fields, files


class Handler(BaseHTTPRequestHandler):
    state = None
    protocol_version = "HTTP/1.1"

    def log_message(self, fmt, *args):
        sys.stderr.write("%s %s\n" % (self.log_date_time_string(), fmt % args))

    def send_json(self, status, obj):
        body = json.dumps(obj, ensure_ascii=False).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def error(self, status, message):
        self.send_json(status, {"status": status, "message": message})

    def read_body(self):
        length = int(self.headers.get("Content-Length") or 0)
        return self.rfile.read(length) if length else b""

    def do_GET(self):
        st = self.state
        cat = st.catalogue
        url = urlparse(self.path)
        parts = [p for p in url.path.split("/") if p]
        query = parse_qs(url.query)
        if parts in (["api", "config"], ["api", "products"]):
            if not st.valid_token(self.headers.get("Authorization")):
                return self.error(401, "missing, unknown or expired bearer token")
            return self.send_json(200, cat.data["config"] if parts[1] == "config" else cat.data["products"])
        if parts == ["api", "nomenclature", "categories"]:
            return self.send_json(200, cat.data.get("categories", []))
        if parts == ["api", "nomenclature", "list"]:
            raw = (query.get("categoryIds") or [""])[0]
            try:
                ids = {int(x) for x in raw.split(",") if x.strip()}
            except ValueError:
                return self.error(400, "categoryIds must be numbers")
            return self.send_json(200, cat.items_in_categories(ids))
        if len(parts) == 4 and parts[:3] == ["api", "nomenclature", "item"]:
            item = cat.items.get(int(parts[3])) if parts[3].isdigit() else None
            if item is None:
                return self.error(404, "no item " + parts[3])
            return self.send_json(200, cat.full(item))
        if len(parts) == 4 and parts[:2] == ["api", "sources"]:
            if parts[3] == "limitlessData":
                found = cat.replaced_by(int(parts[2])) if parts[2].isdigit() else None
            elif parts[2] == parts[3]:
                found = cat.source(parts[2])
            else:
                found = None
            if found is None:
                return self.error(404, "no source " + "/".join(parts[2:]))
            return self.send_json(200, found)
        if parts == ["api", "propertyGroup", "list"]:
            return self.send_json(200, cat.data.get("propertyGroups", []))
        if parts == ["api", "properties", "list"]:
            return self.send_json(200, cat.data.get("propertyInfos", []))
        if parts == ["systemdata", "content", "165.json"]:
            return self.send_json(200, {"families": cat.data.get("families", [])})
        if parts in (["systemdata", "content", "168.json"], ["downloads"]):
            return self.send_json(200, cat.data["products"])
        if parts == ["versionupdate", "blob", "peltedexupdate.json"] and "versionUpdate" in cat.data:
            return self.send_json(200, cat.data["versionUpdate"])
        if len(parts) == 2 and parts[0] == "installerfiles" and parts[1] in cat.data.get("installerFiles", {}):
            return self.send_json(200, cat.data["installerFiles"][parts[1]])
        return self.error(404, "no route " + url.path)

    def do_POST(self):
        st = self.state
        url = urlparse(self.path)
        parts = [p for p in url.path.split("/") if p]
        body = self.read_body()
        if parts == ["api", "token"]:
            auth = (self.headers.get("Authorization") or "").split()
            try:
                key, secret = base64.b64decode(auth[1]).decode("ascii").split(":", 1) if len(auth) == 2 and auth[0] == "Basic" else ("", "")
            except Exception:
                key, secret = "", ""
            if not key or not secret:
                return self.error(401, "Basic credentials (key:secret) required")
            token = st.issue_token(key)
            return self.send_json(200, {"access_token": token, "token_type": "Bearer",
                                        "expires_in": TOKEN_LIFETIME, "scope": "catalogue"})
        if parts == ["api", "support"]:
            fields, files = parse_form(self.headers.get("Content-Type") or "", body)
            missing = [f for f in ("name", "email", "subject", "message") if not fields.get(f)]
            if missing:
                return self.error(400, "missing fields: " + ", ".join(missing))
            folder = st.store_request(fields, files)
            print("support request stored in " + folder, flush=True)
            return self.send_json(202, {"status": 202, "stored": os.path.basename(folder)})
        return self.error(404, "no route " + url.path)


def publish_to_redis(address, catalogue):
    """SET R2023_PIA_COMPACT_S to the compact PIA items, over Redis' own protocol."""
    host, port = address.rsplit(":", 1)
    value = json.dumps(catalogue.all_compact(), ensure_ascii=False).encode("utf-8")
    args = [b"SET", b"R2023_PIA_COMPACT_S", value]
    cmd = b"*%d\r\n" % len(args) + b"".join(b"$%d\r\n%s\r\n" % (len(a), a) for a in args)
    with socket.create_connection((host, int(port)), timeout=5) as s:
        s.sendall(cmd)
        reply = s.recv(64)
    if not reply.startswith(b"+OK"):
        raise RuntimeError("redis answered " + reply.decode("ascii", "replace"))


def main():
    here = os.path.dirname(os.path.abspath(__file__))
    ap = argparse.ArgumentParser(description=__doc__)
    ap.add_argument("--port", type=int, default=5077)
    ap.add_argument("--data", default=os.path.join(here, "catalogue.json"))
    ap.add_argument("--requests", default=os.path.join(tempfile.gettempdir(), "catalogue-support-requests"))
    ap.add_argument("--redis", help="HOST:PORT of a Redis to publish the PIA items to")
    args = ap.parse_args()

    catalogue = Catalogue(args.data)
    os.makedirs(args.requests, exist_ok=True)
    if args.redis:
        publish_to_redis(args.redis, catalogue)
        print("PIA items published to redis " + args.redis, flush=True)
    Handler.state = State(catalogue, args.requests)
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    print("catalogue server on http://127.0.0.1:%d/ (data %s)" % (args.port, args.data), flush=True)
    print("support requests are stored in " + args.requests, flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
