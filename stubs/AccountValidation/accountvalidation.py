#!/usr/bin/env python3
"""Stand-in for the maker's account-validation (sign-in) service that checks the e-mail and
one-time code of the enterprise downgrade (ServiceProvider.IsEmailAndOTPValid). A plain local HTTP
endpoint on 127.0.0.1: it accepts the one code given when it starts and refuses any other with the
service's "invalid" code.

Usage: python3 accountvalidation.py PORT CODE
  POST /esdowngrade/verifyOTP with JSON {"emailId": ..., "otp": ...} and an Authorization header.
  The code    -> 200 {"status": "passed", "message": <hashed e-mail>, "errorCode": ""}
  Another one -> 400 {"status": "failed", "message": "Invalid", "errorCode": "20166"}
  Anything else is answered 400 (malformed), 401 (no Authorization) or 404 (other path).
"""
import base64
import hashlib
import json
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer

PATH = "/esdowngrade/verifyOTP"
OTP_INVALID = "20166"


def hashed(email):
    """SHA-256 of the UTF-8 text, Base64-encoded, 738 times: the hash the client compares."""
    for _ in range(738):
        email = base64.b64encode(hashlib.sha256(email.encode("utf-8")).digest()).decode("ascii")
    return email


class Handler(BaseHTTPRequestHandler):
    def reply(self, status, body):
        data = json.dumps(body).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_POST(self):
        length = int(self.headers.get("Content-Length") or 0)
        raw = self.rfile.read(length)
        if self.path != PATH:
            return self.reply(404, {"status": "failed", "message": "Not found", "errorCode": ""})
        if not self.headers.get("Authorization"):
            return self.reply(401, {"status": "failed", "message": "Unauthorized", "errorCode": ""})
        try:
            request = json.loads(raw.decode("utf-8"))
            email, otp = request["emailId"].strip(), request["otp"].strip()
        except (ValueError, KeyError, TypeError, AttributeError):
            return self.reply(400, {"status": "failed", "message": "Malformed request", "errorCode": ""})
        if otp != self.server.code:
            return self.reply(400, {"status": "failed", "message": "Invalid", "errorCode": OTP_INVALID})
        self.reply(200, {"status": "passed", "message": hashed(email), "errorCode": ""})


def main():
    if len(sys.argv) != 3:
        sys.exit(__doc__)
    server = HTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
    server.code = sys.argv[2].strip()
    print("account-validation stand-in on 127.0.0.1:%d%s" % (server.server_port, PATH), flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
