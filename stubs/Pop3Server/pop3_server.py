#!/usr/bin/env python3
"""POP3 stand-in for POP-before-SMTP (CPop3Client in the projector control utility).

A POP3 server (RFC 1939) that does only what CPop3Client asks: the greeting, USER, PASS and
QUIT. It accepts one user and password, given on the command line; USER with another name gets
-ERR, PASS with another password gets -ERR. Any other command gets -ERR.

    python3 pop3_server.py PORT USER PASSWORD

CPop3Client always connects to port 110. The server listens on 127.0.0.1, prints
"listening PORT" once bound and runs until its standard input closes.
"""
import socketserver
import sys
import threading

port, user, password = int(sys.argv[1]), sys.argv[2], sys.argv[3]


class Session(socketserver.StreamRequestHandler):
    def handle(self):
        self.reply("+OK POP3 server ready")
        named = False
        for raw in self.rfile:
            cmd, _, arg = raw.decode("ascii", "replace").rstrip("\r\n").partition(" ")
            cmd = cmd.upper()
            if cmd == "USER":
                named = arg == user
                self.reply("+OK" if named else "-ERR no such mailbox")
            elif cmd == "PASS" and named:
                named = False
                self.reply("+OK logged in" if arg == password else "-ERR invalid password")
            elif cmd == "QUIT":
                self.reply("+OK bye")
                return
            else:
                self.reply("-ERR")

    def reply(self, text):
        self.wfile.write((text + "\r\n").encode("ascii"))


socketserver.ThreadingTCPServer.allow_reuse_address = True
server = socketserver.ThreadingTCPServer(("127.0.0.1", port), Session)
print("listening", server.server_address[1], flush=True)
threading.Thread(target=server.serve_forever, daemon=True).start()
sys.stdin.read()
