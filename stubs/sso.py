# Stand-in for the IPO SSO sign-in service: known client codes are given on the command line.
import json, sys
from http.server import BaseHTTPRequestHandler, HTTPServer

class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        req = json.loads(self.rfile.read(int(self.headers["Content-Length"])))
        code = req.get("ClientCode")
        ok = code in sys.argv[1:] and req.get("Username") == code + "@sso-client.example" and req.get("Password") == code + "1234"
        body = {"status": "Success", "data": {"url": "http://127.0.0.1:8081/home?client=" + code}} if ok else {"status": "Failure"}
        self.send_response(200)
        self.end_headers()
        self.wfile.write(json.dumps(body).encode())

HTTPServer(("127.0.0.1", 8081), Handler).serve_forever()
