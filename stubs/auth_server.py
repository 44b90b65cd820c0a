#!/usr/bin/env python3
"""Stand-in for the authentication web server that Auth.exe talks to; not the real server.

HTTPS on 127.0.0.1:443 as auth.ixmark.example (stubs/server.crt), requiring a client
certificate issued by stubs/ca.crt. Users and their passwords are in stubs/users.json;
a user's "fault" ("md5" or "path") spoils the last file of its download list.
Answers /auth/getLocation, /auth/login, /download/list, the file downloads and
/log/output, whose lines go to stubs/run/log_output.txt.
"""
import hashlib
import http.server
import json
import os
import secrets
import ssl
import urllib.parse

HERE = os.path.dirname(os.path.abspath(__file__))
DOMAIN = "https://auth.ixmark.example"
SETUP_EXE = os.path.join(HERE, "ixMark", "bin", "Debug", "net48", "ixMark.exe")
LOG_FILE = os.path.join(HERE, "run", "log_output.txt")
with open(os.path.join(HERE, "users.json"), encoding="utf-8") as f:
    USERS = json.load(f)
tokens = {}  # token -> user id
served = {}  # URL path -> bytes


def read_form(body):
    """The client sends URL-encoded name=value& pairs."""
    return dict(urllib.parse.parse_qsl(body, keep_blank_values=True))


def download_list(user):
    name = user["user_name"]
    files = [(n, ("%s of %s\n" % (n, name)).encode(), "0")
             for n in ("extorage-ca.crt", name + ".crt", name + ".key", name + ".conf")]
    if user["is_download"] == "1":
        with open(SETUP_EXE, "rb") as f:
            files.append(("ixMark_setup.exe", f.read(), "1"))
    items = []
    for file_name, data, is_exec in files:
        path = "/files/%s/%s" % (name, file_name)
        served[path] = data
        md5 = hashlib.md5(data).hexdigest()
        if file_name == files[-1][0] and user.get("fault") == "md5":
            md5 = hashlib.md5(data + b"!").hexdigest()
        if file_name == files[-1][0] and user.get("fault") == "path":
            file_name = "..\\" + file_name
        items.append(json.dumps({"download_url": DOMAIN + path, "is_exec": is_exec,
                                 "file_name": file_name, "MD5hash": md5}))
    return {"code": "200", "message": "", "is_restart": "0", "list": items}


class Handler(http.server.BaseHTTPRequestHandler):
    def send(self, data, content_type="application/json"):
        self.send_response(200)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):
        if self.path in served:
            self.send(served[self.path], "application/octet-stream")
        else:
            self.send_error(404)

    def do_POST(self):
        form = read_form(self.rfile.read(int(self.headers["Content-Length"])).decode("ascii"))
        if self.path == "/auth/getLocation":
            answer = {"URL": DOMAIN, "code": "200", "message": ""}
        elif self.path == "/auth/login":
            user = USERS.get(form.get("user_id"))
            if user is None or user["password"] != form.get("password"):
                answer = {"code": "401", "message": "login failed"}
            else:
                token = secrets.token_hex(16)
                tokens[token] = form["user_id"]
                answer = {k: v for k, v in user.items() if k != "password"}
                answer.update(token=token, code="200", message="")
        elif self.path == "/download/list":
            user_id = tokens.get(form.get("token"))
            if user_id is None:
                answer = {"code": "403", "message": "unknown token"}
            else:
                answer = download_list(USERS[user_id])
        elif self.path == "/log/output":
            with open(LOG_FILE, "a", encoding="utf-8") as f:
                f.write("%s\t%s\t%s\n" % (form.get("token"), form.get("action"), form.get("log_message", "")))
            answer = {"code": "200", "message": ""}
        else:
            self.send_error(404)
            return
        self.send(json.dumps(answer).encode())


if __name__ == "__main__":
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(os.path.join(HERE, "server.crt"), os.path.join(HERE, "server.key"))
    context.load_verify_locations(os.path.join(HERE, "ca.crt"))
    context.verify_mode = ssl.CERT_REQUIRED
    server = http.server.ThreadingHTTPServer(("127.0.0.1", 443), Handler)
    server.socket = context.wrap_socket(server.socket, server_side=True)
    server.serve_forever()
