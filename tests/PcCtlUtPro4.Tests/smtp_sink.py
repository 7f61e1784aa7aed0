"""SMTP server for the mail tests: Debian's python3-aiosmtpd on 127.0.0.1 at a free port.

    /usr/bin/python3 smtp_sink.py USER PASSWORD

Prints "port N", then a line per mail received: the user that logged in with AUTH ("" when
none), the recipients joined by ",", the subject and the body (newlines as "\\n"), tab-separated.
AUTH PLAIN and LOGIN are offered without TLS and take only USER and PASSWORD. Runs until its
standard input closes.
"""
import asyncio
import email
import email.policy
import logging
import sys

from aiosmtpd.smtp import SMTP, AuthResult, LoginPassword

user, password = sys.argv[1].encode(), sys.argv[2].encode()
# aiosmtpd itself still sets the deprecated Session.login_data, and logs that it does.
logging.getLogger("mail.log").setLevel(logging.ERROR)


def authenticate(server, session, envelope, mechanism, data):
    ok = isinstance(data, LoginPassword) and data.login == user and data.password == password
    return AuthResult(success=ok, handled=False, auth_data=data.login if ok else None)


class Handler:
    async def handle_DATA(self, server, session, envelope):
        msg = email.message_from_bytes(envelope.original_content, policy=email.policy.default)
        body = msg.get_body().get_content().replace("\r\n", "\n").replace("\n", "\\n")
        login = session.auth_data.decode() if session.auth_data else ""
        print(login, ",".join(envelope.rcpt_tos), msg["subject"], body, sep="\t", flush=True)
        return "250 OK"


async def main():
    loop = asyncio.get_running_loop()
    server = await loop.create_server(
        lambda: SMTP(Handler(), authenticator=authenticate, auth_require_tls=False), "127.0.0.1", 0)
    print("port", server.sockets[0].getsockname()[1], flush=True)
    await loop.run_in_executor(None, sys.stdin.read)


asyncio.run(main())
