#!/usr/bin/env python3
"""Stand-in for the program's update server, which this source does not name.

Answers every GET on 127.0.0.1 with the newest version of the program as plain text, the way
UpdateHelper.CheckVersion reads it (Settings.UpdateUrl points there).
Usage: update_server.py VERSION [PORT]   (port 8642 by default)
"""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer


class VersionHandler(BaseHTTPRequestHandler):
    def do_GET(self):
        body = sys.argv[1].encode()
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


HTTPServer(("127.0.0.1", int(sys.argv[2]) if len(sys.argv) > 2 else 8642), VersionHandler).serve_forever()
