"""Stand-in for the HTTP APIs of the two WhatsApp providers that WhatsAppNotificationHandler sends
through, on 127.0.0.1. It sends nothing: it keeps each accepted message, and GET /messages lists them.

  Default: POST .../messages/chat with the form fields token, to and body
  Valreza: GET .../sms/api?action=send-sms&api_key=...&to=...&sms=...

Usage: python3 stubs/WhatsAppProviders/providers.py PORT TOKEN API_KEY
"""
import json
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

PORT, TOKEN, API_KEY = int(sys.argv[1]), sys.argv[2], sys.argv[3]
messages = []


class Providers(BaseHTTPRequestHandler):
    def answer(self, status, body):
        data = json.dumps(body).encode()
        self.send_response(status)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def keep(self, provider, fields, key_name, key, text_name):
        if fields.get(key_name) != [key]:
            return self.answer(401, {"error": "wrong " + key_name})
        messages.append({"provider": provider, "to": fields["to"][0], "text": fields[text_name][0]})
        self.answer(200, {"sent": "true", "id": len(messages)})

    def do_POST(self):
        if not urlsplit(self.path).path.endswith("/messages/chat"):
            return self.answer(404, {"error": "not found"})
        length = int(self.headers.get("Content-Length", 0))
        self.keep("Default", parse_qs(self.rfile.read(length).decode()), "token", TOKEN, "body")

    def do_GET(self):
        url = urlsplit(self.path)
        if url.path == "/messages":
            return self.answer(200, messages)
        fields = parse_qs(url.query)
        if not url.path.endswith("/sms/api") or fields.get("action") != ["send-sms"]:
            return self.answer(404, {"error": "not found"})
        self.keep("Valreza", fields, "api_key", API_KEY, "sms")


ThreadingHTTPServer(("127.0.0.1", PORT), Providers).serve_forever()
