#!/usr/bin/env python3
# Stand-in for the studio's leaderboard server (leaderboard.php), reached as an HTTP proxy on 127.0.0.1:
#   python3 stubs/leaderboard.py PORT     then start the game with http_proxy=http://127.0.0.1:PORT
# ?action=submit&name=&email=&industry=&score= keeps the player's best score and answers "OK";
# any other request answers the best ten, best first, as name|score joined by commas. Kept in memory.
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlsplit

best = {}  # email -> (name, score)


class Leaderboard(BaseHTTPRequestHandler):
    def do_GET(self):
        query = parse_qs(urlsplit(self.path).query)
        field = lambda key: query.get(key, [""])[0]
        if field("action") == "submit":
            name, email, score = field("name"), field("email"), int(field("score") or 0)
            if email not in best or best[email][1] < score:
                best[email] = (name, score)
            answer = "OK"
        else:
            top = sorted(best.values(), key=lambda entry: -entry[1])[:10]
            answer = ",".join(f"{name}|{score}" for name, score in top)
        body = answer.encode()
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


server = HTTPServer(("127.0.0.1", int(sys.argv[1])), Leaderboard)
print(f"leaderboard on 127.0.0.1:{server.server_port}", flush=True)
server.serve_forever()
