#!/usr/bin/env python3
"""Stand-in for the vendor's web service (map server, tool server, licence server, shop).

Serves, on 127.0.0.1 only, the calls that src/web.cs makes, plain or proxied
("GET http://host/path?q HTTP/1.1"); every answer comes from the catalogue in
stubs/data/ (models.json and maps/<MODEL>/).  The licence server always refuses.
CONNECT is refused at once, so an https server looks unreachable.

    python3 stubs/server.py [--port N] [--tool-version N] [--config FILE]
                            [--log FILE] [--data DIR] [--verbose]
"""
import argparse
import hashlib
import html
import io
import json
import os
import re
import signal
import sys
import threading
import time
import zipfile
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import unquote, urlsplit

HERE = os.path.dirname(os.path.abspath(__file__))
WWW = "www.mapupdate.example"
MAPTOOL = "maptool.mapupdate.example"
LOCAL_HOSTS = ("127.0.0.1", "localhost", "")

REFUSED_KEY = ('<?xml version="1.0"?>\n<result>\n'
               '<ret_code ret_message="failed">-3</ret_code>\n</result>\n')


class Catalogue:
    """models.json plus the map folders; zips are built in memory and cached."""

    def __init__(self, data_dir):
        self.data_dir = data_dir
        self.maps_dir = os.path.join(data_dir, "maps")
        with open(os.path.join(data_dir, "models.json"), encoding="utf-8") as f:
            self.models = json.load(f)
        self._zips = {}
        self._lock = threading.Lock()
        for model in self.models:
            try:
                first = self.package_list(model).splitlines()[0].decode("ascii")
            except (OSError, IndexError, UnicodeDecodeError) as e:
                sys.exit(f"catalogue: {model}: {e}")
            want = self.version_line(model)
            if first != want:
                sys.exit(f"catalogue: {model}: package.lst starts {first!r}, models.json says {want!r}")

    def version_line(self, model, key="version"):
        m = self.models[model]
        return f"{model},{m['map_name']},{m[key]}"

    def package_list_path(self, model):
        found = []
        for root, _dirs, files in os.walk(os.path.join(self.maps_dir, model)):
            if "package.lst" in files:
                found.append(os.path.join(root, "package.lst"))
        if len(found) != 1:
            raise FileNotFoundError(f"{model}: {len(found)} package.lst in map")
        return found[0]

    def package_list(self, model):
        with open(self.package_list_path(model), "rb") as f:
            return f.read()

    def zip_bytes(self, model):
        """Zip of maps/<model>/ with its top folders as the zip's top folders."""
        root = os.path.join(self.maps_dir, model)
        entries = []
        for d, dirs, files in os.walk(root):
            dirs.sort()
            rel = os.path.relpath(d, root).replace(os.sep, "/")
            if rel != ".":
                entries.append((rel + "/", None))
            for name in sorted(files):
                p = os.path.join(d, name)
                st = os.stat(p)
                entries.append(((name if rel == "." else rel + "/" + name), (p, st.st_size, st.st_mtime_ns)))
        sig = tuple(entries)
        with self._lock:
            cached = self._zips.get(model)
            if cached and cached[0] == sig:
                return cached[1]
            buf = io.BytesIO()
            with zipfile.ZipFile(buf, "w", zipfile.ZIP_DEFLATED) as z:
                for name, info in entries:
                    zi = zipfile.ZipInfo(name, date_time=(2020, 1, 1, 0, 0, 0))  # same bytes every run
                    if info is None:
                        zi.external_attr = (0o40755 << 16) | 0x10
                        z.writestr(zi, b"")
                    else:
                        zi.external_attr = 0o644 << 16
                        zi.compress_type = zipfile.ZIP_DEFLATED
                        with open(info[0], "rb") as f:
                            z.writestr(zi, f.read())
            data = buf.getvalue()
            self._zips[model] = (sig, data)
            return data


def parse_query(q):
    """a=b&c=d -> dict; '+' is kept as is (the program does not form-encode)."""
    out = {}
    for part in q.split("&"):
        if part:
            k, _, v = part.partition("=")
            out.setdefault(unquote(k), unquote(v))
    return out


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"
    server_version = "MapServiceStandIn/1.0"

    def version_string(self):
        return self.server_version

    # ---- plumbing -------------------------------------------------------
    def log_message(self, fmt, *args):
        if self.server.opts.verbose:
            super().log_message(fmt, *args)

    def send(self, status, body=b"", ctype="text/plain; charset=utf-8", headers=(), head_only=False):
        if isinstance(body, str):
            body = body.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(body)))
        for k, v in headers:
            self.send_header(k, v)
        if self.close_connection:
            self.send_header("Connection", "close")
        self.end_headers()
        if head_only or self.command == "HEAD":
            return
        try:
            for i in range(0, len(body), 65536):
                self.wfile.write(body[i:i + 65536])
        except (BrokenPipeError, ConnectionResetError):
            self.close_connection = True   # the client stopped reading (it may, on a map zip)

    def not_found(self):
        self.send(404, "not found\n")

    def do_CONNECT(self):
        self.close_connection = True
        self.send(405, "CONNECT not supported\n", headers=[("Allow", "GET, HEAD, POST")])

    def do_GET(self):
        self.route()

    def do_HEAD(self):
        self.route()

    def do_POST(self):
        form = ""
        if self.headers.get("Transfer-Encoding"):
            self.close_connection = True         # body not read: answer, then hang up
        else:
            n = int(self.headers.get("Content-Length") or 0)
            if n:
                form = self.rfile.read(n).decode("ascii", "replace")
        self.route(form)

    def record(self, event, q, keys):
        line = time.strftime("%Y-%m-%dT%H:%M:%S") + " " + event + " " + \
            " ".join(f"{k}={q.get(k, '')}" for k in keys) + "\n"
        with self.server.log_lock, open(self.server.opts.log, "a", encoding="utf-8") as f:
            f.write(line)

    # ---- routing --------------------------------------------------------
    def route(self, form=""):
        """form: a POST's url-encoded body, read as the query is"""
        if self.path.startswith("/"):
            host = (self.headers.get("Host") or "").split(":")[0].lower()
            url = urlsplit(self.path)
        else:
            url = urlsplit(self.path)
            host = (url.hostname or "").lower()
        path, q = url.path, parse_query(url.query + "&" + form)
        on_www = host in (WWW,) + LOCAL_HOSTS
        on_tool = host in (MAPTOOL,) + LOCAL_HOSTS
        if on_www and path == "/WEBAPI/KAP6":
            return self.kap6(q)
        if on_www and path == "/WEBAPI/MTX":
            return self.mtx(q)
        if on_www and path in ("/SC_Key_Service/SC_Key_Gen", "/Map_Update_Service/Get_Free_Key"):
            return self.send(200, REFUSED_KEY, "text/xml; charset=utf-8")
        if on_www and path == "/buy_online/diana.jsp":
            return self.shop(q)
        if on_tool:
            m = re.fullmatch(r"/packagelst/([^/]+)\.pkg", path)
            if m and m.group(1) in self.server.cat.models:
                return self.send(200, self.server.cat.package_list(m.group(1)))
            m = re.fullmatch(r"/fixture/([^/]+)/(System|Config)\.ini", path)
            if m:
                if m.group(2) == "System":
                    return self.send(200, f"[INFO]\ntool_version={self.server.opts.tool_version}\n")
                with open(self.server.opts.config, "rb") as f:
                    return self.send(200, f.read())
            m = re.fullmatch(r"/maps/([^/]+)\.zip", path)
            if m and m.group(1) in self.server.cat.models:
                return self.map_zip(m.group(1))
        return self.not_found()

    def kap6(self, q):
        api, model = q.get("api", ""), q.get("model", "")
        entry = self.server.cat.models.get(model)
        if api == "hello":
            return self.send(200, "OK\n")
        if api == "model_rule":
            return self.send(200, entry["rule"] + "\n" if entry else "")
        if api == "downloadmap":
            return self.send(200, f"OK\nhttp://{MAPTOOL}/maps/{model}.zip\n" if entry else "")
        if api == "model_price":
            return self.send(200, entry["price"] + "\n" if entry and entry["price"] else "")
        if api == "save_map_update_log":
            self.record("save_map_update_log", q, ("model", "tool", "device_id", "map", "status"))
            return self.send(200, "1\n")
        return self.not_found()

    def mtx(self, q):
        api = q.get("api", "")
        if api == "ul_devinfo":
            s = q.get("uuid", "") + q.get("device_id", "")
            good = hashlib.md5((s + "1013" + s).encode("ascii", "replace")).hexdigest()[:16]
            if q.get("sum", "") != good:
                return self.send(200, "0\n")
            self.record("ul_devinfo", q, ("model", "uuid", "device_id", "fud", "sum"))
            return self.send(200, "1\n")
        if api == "get_keys":
            return self.send(200, REFUSED_KEY, "text/xml; charset=utf-8")
        if api == "get_warranty":
            return self.send(200, "")
        if api == "warranty_expired":
            return self.send(200, "1\n")
        return self.not_found()

    def shop(self, q):
        e = {k: html.escape(q.get(k, "")) for k in ("email", "device_id", "model")}
        page = ("<!DOCTYPE html>\n<html><head><title>Map purchase</title></head><body>\n"
                f"<h1>Map purchase</h1>\n<p>Model {e['model']}, device {e['device_id']}, "
                f"e-mail {e['email']}.</p>\n<p>The purchase is not paid.</p>\n</body></html>\n")
        return self.send(200, page, "text/html; charset=utf-8")

    def map_zip(self, model):
        data = self.server.cat.zip_bytes(model)
        size = len(data)
        ctype = "application/zip"
        rng = re.fullmatch(r"\s*bytes=(\d+)-(\d*)\s*", self.headers.get("Range") or "")
        if not rng:
            return self.send(200, data, ctype, [("Accept-Ranges", "bytes")])
        start = int(rng.group(1))
        end = min(int(rng.group(2)), size - 1) if rng.group(2) else size - 1
        if start >= size or end < start:
            return self.send(416, b"", ctype, [("Content-Range", f"bytes */{size}")])
        return self.send(206, data[start:end + 1], ctype,
                         [("Accept-Ranges", "bytes"), ("Content-Range", f"bytes {start}-{end}/{size}")])


class Server(ThreadingHTTPServer):
    daemon_threads = True

    def handle_error(self, request, client_address):
        if self.opts.verbose:
            super().handle_error(request, client_address)
        else:
            print(f"stand-in server: error serving {client_address}: {sys.exc_info()[1]!r}", file=sys.stderr)


def main():
    ap = argparse.ArgumentParser(description="Stand-in for the vendor's web service.")
    ap.add_argument("--port", type=int, default=int(os.environ.get("IXLADEX_PORT") or 8931))
    ap.add_argument("--tool-version", type=int, default=10)
    ap.add_argument("--config", default=os.path.join(HERE, "data", "Config.ini"))
    ap.add_argument("--log", default=os.path.join(HERE, "server.log"))
    ap.add_argument("--data", default=os.path.join(HERE, "data"), help="catalogue folder")
    ap.add_argument("--verbose", action="store_true")
    opts = ap.parse_args()
    opts.config = os.path.abspath(opts.config)
    opts.log = os.path.abspath(opts.log)
    try:
        with open(opts.config, "rb") as f:
            if not f.readline().strip().startswith(b"[SYSTEM]"):
                print(f"stand-in server: warning: {opts.config} does not start with [SYSTEM]", file=sys.stderr)
    except OSError as e:
        sys.exit(f"stand-in server: --config {opts.config}: {e.strerror}")

    try:
        server = Server(("127.0.0.1", opts.port), Handler)
    except OSError as e:
        sys.exit(f"stand-in server: cannot listen on 127.0.0.1:{opts.port}: {e.strerror}")
    server.opts, server.log_lock = opts, threading.Lock()
    server.cat = Catalogue(opts.data)

    def stop(_sig, _frame):
        threading.Thread(target=server.shutdown, daemon=True).start()
    signal.signal(signal.SIGTERM, stop)
    signal.signal(signal.SIGINT, stop)
    print(f"stand-in server on http://127.0.0.1:{server.server_address[1]}", file=sys.stderr, flush=True)
    try:
        server.serve_forever(poll_interval=0.1)
    finally:
        server.server_close()


if __name__ == "__main__":
    main()
