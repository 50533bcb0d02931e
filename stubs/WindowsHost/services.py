#!/usr/bin/env python3
"""Stand-ins for two Windows services of the accounting application, as the "sc" stand-in starts
them (sc start NAME): on 127.0.0.1, with their listening socket as standard input.

  services.py QBCFMonitorService   the port finder (TCP 8019)
  services.py NAME                 a database service: accepts connections and closes them; it is
                                   not a database, the code only checks that it listens

The port finder speaks a plain protocol of these stand-ins' own, shared with the GetServerPort
stand-in (NetworkRepairUtil.c): the request is a major version in decimal and a newline; the
answer is the database port of that version in decimal and a newline (0 when it knows none); then
the connection closes. It reads the port at each request from the registry: "-x tcpip(port=N)" in
the Parameters value of the service whose key name is letters then that version, under
SYSTEM\\CurrentControlSet\\Services (Mono keeps the key in MONO_REGISTRY_PATH as a folder with a
lower-cased name and the key's values in values.xml).
"""
import os
import re
import socket
import sys
import threading
import xml.etree.ElementTree as ET

PORT_FINDER = "QBCFMonitorService"
PORT_FINDER_PORT = 8019
SERVICES = os.path.join(os.environ.get("MONO_REGISTRY_PATH", "/etc/mono/registry"),
                        "LocalMachine", "system", "currentcontrolset", "services")


def registry_port(service):
    """N in the "-x tcpip(...port=N)" part of the service's Parameters value, or None."""
    try:
        values = ET.parse(os.path.join(SERVICES, service.lower(), "parameters", "values.xml")).getroot()
    except (OSError, ET.ParseError):
        return None
    for value in values.iter("value"):
        found = value.get("name") == "Parameters" and re.search(r".-x tcpip.*?port[^=]*=\s*(\d+)\s*\)", value.text or "")
        if found:
            return int(found.group(1))
    return None


def version_port(version):
    """The port of the database service of that major version, 0 when the registry has none."""
    names = os.listdir(SERVICES) if os.path.isdir(SERVICES) else []
    ports = [registry_port(n) for n in names if re.fullmatch(r"[a-z]+%d" % version, n)]
    return next((p for p in ports if p), 0)


def answer_port(conn):
    with conn:
        conn.settimeout(5)
        try:
            request = conn.makefile("rb").readline().strip()
            if request.isdigit():
                conn.sendall(b"%d\n" % version_port(int(request)))
        except OSError:
            pass


def serve(listener, handle):
    while True:
        conn, _ = listener.accept()
        threading.Thread(target=handle, args=(conn,), daemon=True).start()


if __name__ == "__main__":
    listener = socket.socket(fileno=0)
    serve(listener, answer_port if sys.argv[1].lower() == PORT_FINDER.lower() else socket.socket.close)
