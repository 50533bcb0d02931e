#!/usr/bin/env python3
"""Stand-in for the maker's update server: serves the tool's version page and the installer file,
on this machine only (127.0.0.1).

The page carries what the tool reads from its element with id "qbfdtversion": the latest version
(attribute version), the merge stage (stage) and the installer's address (href). The installer is
the file given with --file, served with its real length under its own name. GET and POST are both
answered (the tool posts an empty form). With --cert (a PEM file holding certificate and key) it
serves https, as the tool downloads only from an https address.

  python3 stubs/UpdateServer/update_server.py --version 99.0.0.0 --stage release --file PATH [--port 8113]
"""
import argparse
import html
import http.server
import os
import ssl


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        self.answer()

    def do_POST(self):
        self.rfile.read(int(self.headers.get("Content-Length") or 0))
        self.answer()

    def answer(self):
        name = os.path.basename(ARGS.file)
        path = self.path.split("?")[0]
        if path == "/QBFDT/QBFDTVersion.html":
            scheme = "https" if ARGS.cert else "http"
            url = "%s://%s/QBFDT/%s" % (scheme, self.headers.get("Host") or "127.0.0.1:%d" % ARGS.port, name)
            body = ('<html><body><a id="qbfdtversion" href="%s" version="%s" stage="%s">Download</a></body></html>'
                    % (html.escape(url), html.escape(ARGS.version), html.escape(ARGS.stage))).encode()
            kind = "text/html"
        elif path == "/QBFDT/" + name:
            with open(ARGS.file, "rb") as f:
                body = f.read()
            kind = "application/octet-stream"
        else:
            self.send_error(404)
            return
        self.send_response(200)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    parser = argparse.ArgumentParser(description=__doc__.split("\n")[0])
    parser.add_argument("--port", type=int, default=8113)
    parser.add_argument("--version", required=True)
    parser.add_argument("--stage", default="release")
    parser.add_argument("--file", required=True)
    parser.add_argument("--cert")
    ARGS = parser.parse_args()
    server = http.server.ThreadingHTTPServer(("127.0.0.1", ARGS.port), Handler)
    if ARGS.cert:
        context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
        context.load_cert_chain(ARGS.cert)
        server.socket = context.wrap_socket(server.socket, server_side=True)
    server.serve_forever()
