#!/usr/bin/env python3
"""Stand-in for the vendors' download servers.

Serves the files of one folder over http, or over https with a given certificate and key. Each
answer carries Content-Type (application/zip for .zip), Content-Length and
Content-Disposition: attachment; filename=<name>. A link with an embedded URL is served too:
the file is looked up by the last path segment.

    python3 stubs/download_server.py FOLDER PORT [CERT KEY]
"""
import http.server
import mimetypes
import os
import ssl
import sys
import urllib.parse


class Handler(http.server.BaseHTTPRequestHandler):
    folder = "."

    def do_GET(self):
        name = urllib.parse.unquote(urllib.parse.urlsplit(self.path).path.rsplit("/", 1)[-1])
        path = os.path.join(self.folder, name)
        if not name or not os.path.isfile(path):
            self.send_error(404)
            return
        with open(path, "rb") as f:
            data = f.read()
        self.send_response(200)
        self.send_header("Content-Type", mimetypes.guess_type(name)[0] or "application/octet-stream")
        self.send_header("Content-Length", str(len(data)))
        self.send_header("Content-Disposition", "attachment; filename=" + name)
        self.end_headers()
        self.wfile.write(data)


def main():
    if len(sys.argv) not in (3, 5):
        sys.exit(__doc__)
    Handler.folder = sys.argv[1]
    server = http.server.ThreadingHTTPServer(("localhost", int(sys.argv[2])), Handler)
    if len(sys.argv) == 5:
        context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
        context.load_cert_chain(sys.argv[3], sys.argv[4])
        server.socket = context.wrap_socket(server.socket, server_side=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
