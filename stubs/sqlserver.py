#!/usr/bin/env python3
"""Stand-in for SQL Server: enough TDS 7.4 for Mono's SqlClient; runs the SQL on SQLite.
Usage: sqlserver.py PORT DATA.sql"""
import socketserver, sqlite3, struct, sys

database = sqlite3.connect(':memory:', check_same_thread=False)
database.executescript(open(sys.argv[2]).read())


def text(value):  # B_VARCHAR
    return bytes([len(value)]) + value.encode('utf-16-le')


def token(kind, body):
    return bytes([kind]) + struct.pack('<H', len(body)) + body


def done(count):
    return struct.pack('<BHHQ', 0xFD, 0x10, 0, count)


def answer(kind, data):
    if kind == 0x12:  # PRELOGIN: VERSION, ENCRYPTION not supported
        return struct.pack('>BHHBHHB', 0, 11, 6, 1, 17, 1, 0xFF) + bytes([16, 0, 0, 0, 0, 0, 2])
    if kind == 0x10:  # LOGIN7, any: ENVCHANGE collation, LOGINACK
        return token(0xE3, bytes([7, 5, 9, 4, 0xD0, 0, 0x34, 0])) + token(
            0xAD, bytes([1, 0x74, 0, 0, 4]) + text('stand-in') + bytes(4)) + done(0)
    # RPC sp_executesql: skip ALL_HEADERS, procedure id and flags; the nvarchar parameters follow
    at, parameters = struct.unpack_from('<I', data)[0] + 6, []
    while at < len(data):
        name = data[at + 1:at + 1 + 2 * data[at]].decode('utf-16-le')
        at += 2 * data[at] + 12  # name, status, type, max length, collation, size
        size = struct.unpack_from('<H', data, at - 2)[0]
        parameters.append((name, data[at:at + size].decode('utf-16-le')))
        at += size
    cursor = database.execute(parameters[0][1], {name[1:]: value for name, value in parameters if name})
    rows = cursor.fetchall()
    reply = struct.pack('<BH', 0x81, len(cursor.description)) + b''.join(
        struct.pack('<IHBB', 0, 1, 0x6D, 8) + text(column[0]) for column in cursor.description)
    for row in rows:
        reply += b'\xD1' + b''.join(b'\0' if value is None else struct.pack('<Bd', 8, value) for value in row)
    return reply + done(len(rows))


class Connection(socketserver.StreamRequestHandler):
    def handle(self):
        while True:
            data, status = b'', 0
            while not status & 1:  # to the last packet of the message
                header = self.rfile.read(8)
                if len(header) < 8:
                    return
                kind, status, length = struct.unpack_from('>BBH', header)
                data += self.rfile.read(length - 8)
            reply = answer(kind, data)
            self.wfile.write(struct.pack('>BBHI', 4, 1, len(reply) + 8, 1) + reply)


socketserver.ThreadingTCPServer.allow_reuse_address = True
socketserver.ThreadingTCPServer(('127.0.0.1', int(sys.argv[1])), Connection).serve_forever()
