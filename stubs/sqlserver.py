#!/usr/bin/env python3
# Stand-in for SQL Server, not SQL Server: listens on 127.0.0.1:1433, speaks as much TDS 7.4 as
# Mono's System.Data.SqlClient uses for this site (prelogin, login, SQL batches, RPC calls of
# sp_executesql and of procedures by name) and hands each statement to SQLite in db/hotel.sqlite,
# which it creates from db/schema.sql at its first start. A CREATE PROCEDURE batch is kept in the
# table StubProcedure and its statements run with the call's parameters. Standard library only.
import os
import re
import socketserver
import sqlite3
import struct

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
DATABASE = os.path.join(ROOT, 'db', 'hotel.sqlite')
SCHEMA = os.path.join(ROOT, 'db', 'schema.sql')
PACKET_SIZE = 4096
COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # SQL_Latin1_General_CP1_CI_AS: code page 1252
PROCEDURE = re.compile(r'\s*CREATE\s+PROCEDURE\s+(\w+)\s.*?\bAS\b(.*)', re.I | re.S)

DONE, DONEPROC, DONEINPROC = 0xFD, 0xFE, 0xFF
DONE_MORE, DONE_ERROR, DONE_COUNT = 0x01, 0x02, 0x10


def b_varchar(text):
    return bytes([len(text)]) + text.encode('utf-16-le')


def us_varchar(text):
    return struct.pack('<H', len(text)) + text.encode('utf-16-le')


def token(kind, body):
    return bytes([kind]) + struct.pack('<H', len(body)) + body


def env_change(kind, new, old):
    return token(0xE3, bytes([kind]) + new + old)


def done(kind, status, count=0, command=0):
    return struct.pack('<BHHQ', kind, status, command, count)


def error(message):
    body = struct.pack('<iBB', 50000, 1, 16) + us_varchar(message) + b_varchar('stub') + b_varchar('')
    return token(0xAA, body + struct.pack('<i', 1))


def statements(sql):
    """Splits SQL text into SQLite statements at the semicolons that end one."""
    part = ''
    for piece in sql.split(';'):
        part += piece + ';'
        if sqlite3.complete_statement(part):
            if part.strip(' \t\r\n;'):
                yield part
            part = ''


def result(cursor):
    """The COLMETADATA and ROWs of a statement's result, and its DONE's status, count and command."""
    if cursor.description is None:
        return b'', DONE_COUNT, max(cursor.rowcount, 0), 0
    columns = [column[0] for column in cursor.description]
    out = bytearray(b'\x81' + struct.pack('<H', len(columns)))
    for name in columns:
        out += struct.pack('<IHBH', 0, 0x0001, 0xE7, 8000) + COLLATION + b_varchar(name)
    rows = cursor.fetchall()
    for row in rows:
        out.append(0xD1)
        for value in row:
            if value is None:
                out += b'\xff\xff'
            else:
                data = str(value).encode('utf-16-le')
                out += struct.pack('<H', len(data)) + data
    return bytes(out), DONE_COUNT, len(rows), 0xC1


def run(db, sql, parameters):
    """Runs each statement of sql and gives result() of each; SQLite's error ends the list."""
    parts = []
    try:
        match = PROCEDURE.match(sql)
        if match:
            db.execute('INSERT OR REPLACE INTO StubProcedure (Name, Body) VALUES (?, ?)', match.groups())
        else:
            for statement in statements(sql):
                parts.append(result(db.execute(statement, parameters)))
    except sqlite3.Error as failure:
        parts.append((error(str(failure)), DONE_ERROR, 0, 0))
    return parts


def batch(db, payload):
    headers = struct.unpack_from('<I', payload)[0]
    parts = run(db, payload[headers:].decode('utf-16-le'), {}) or [(b'', 0, 0, 0)]
    return b''.join(tokens + done(DONE, status | (DONE_MORE if number < len(parts) - 1 else 0), count, command)
                    for number, (tokens, status, count, command) in enumerate(parts))


def rpc(db, payload):
    position = struct.unpack_from('<I', payload)[0]
    length = struct.unpack_from('<H', payload, position)[0]
    if length == 0xFFFF:
        name = {10: 'sp_executesql'}.get(struct.unpack_from('<H', payload, position + 2)[0])
        position += 4
    else:
        name = payload[position + 2:position + 2 + 2 * length].decode('utf-16-le')
        position += 2 + 2 * length
    position += 2
    values = []
    while position < len(payload):
        length = payload[position]
        parameter = payload[position + 1:position + 1 + 2 * length].decode('utf-16-le')
        position += 1 + 2 * length + 1
        kind, size = struct.unpack_from('<BH', payload, position)
        if kind not in (0xE7, 0xA7):
            return error('stand-in: parameter type 0x%02X is not served' % kind) + done(DONEPROC, DONE_ERROR)
        position += 3 + 5
        if size == 0xFFFF:
            data = None if payload[position:position + 8] == b'\xff' * 8 else b''
            position += 8
            while data is not None:
                chunk = struct.unpack_from('<I', payload, position)[0]
                data += payload[position + 4:position + 4 + chunk]
                position += 4 + chunk
                if chunk == 0:
                    break
        else:
            length = struct.unpack_from('<H', payload, position)[0]
            data = None if length == 0xFFFF else payload[position + 2:position + 2 + length]
            position += 2 + (0 if data is None else length)
        if data is not None:
            data = data.decode('utf-16-le' if kind == 0xE7 else 'cp1252')
        values.append((parameter.lstrip('@'), data))
    if name == 'sp_executesql':
        sql, parameters = values[0][1], dict(values[2:])
    else:
        found = db.execute('SELECT Body FROM StubProcedure WHERE Name = ?', (name,)).fetchone()
        if found is None:
            return error("Could not find stored procedure '%s'." % name) + done(DONEPROC, DONE_ERROR)
        sql, parameters = found[0], dict(values)
    parts = run(db, sql, parameters)
    failed = any(status & DONE_ERROR for tokens, status, count, command in parts)
    return (b''.join(tokens + done(DONEINPROC, status | DONE_MORE, count, command)
                     for tokens, status, count, command in parts)
            + b'\x79' + struct.pack('<i', 0) + done(DONEPROC, DONE_ERROR if failed else 0))


def prelogin():
    options = [(0, bytes([14, 0, 0, 0, 0, 0])), (1, b'\x02'), (2, b'\x00'), (3, b''), (4, b'\x00')]
    offset = 5 * len(options) + 1
    table, data = b'', b''
    for kind, value in options:
        table += struct.pack('>BHH', kind, offset + len(data), len(value))
        data += value
    return table + b'\xff' + data


def login():
    size = str(PACKET_SIZE)
    acknowledgement = b'\x01' + bytes([0x74, 0, 0, 4]) + b_varchar('SQL Server stand-in') + bytes([14, 0, 0, 0])
    return (env_change(1, b_varchar('Hotel'), b_varchar('master'))
            + env_change(7, bytes([5]) + COLLATION, b'\x00')
            + token(0xAD, acknowledgement)
            + env_change(4, b_varchar(size), b_varchar(size))
            + done(DONE, 0))


class Session(socketserver.BaseRequestHandler):
    def receive(self, count):
        data = b''
        while len(data) < count:
            chunk = self.request.recv(count - len(data))
            if not chunk:
                raise EOFError
            data += chunk
        return data

    def message(self):
        payload = b''
        while True:
            kind, status, length = struct.unpack('>BBH', self.receive(8)[:4])
            payload += self.receive(length - 8)
            if status & 0x01:
                return kind, payload

    def send(self, payload):
        step = PACKET_SIZE - 8
        for start in range(0, max(len(payload), 1), step):
            chunk = payload[start:start + step]
            last = 1 if start + step >= len(payload) else 0
            self.request.sendall(struct.pack('>BBHHBB', 0x04, last, len(chunk) + 8, 0, 1, 0) + chunk)

    def handle(self):
        db = sqlite3.connect(DATABASE, isolation_level=None)
        handlers = {0x12: lambda payload: prelogin(), 0x10: lambda payload: login(),
                    0x01: lambda payload: batch(db, payload), 0x03: lambda payload: rpc(db, payload)}
        try:
            while True:
                kind, payload = self.message()
                self.send(handlers[kind](payload))
        except (EOFError, ConnectionError):
            pass
        finally:
            db.close()


def create():
    open(DATABASE + '.new', 'w').close()
    db = sqlite3.connect(DATABASE + '.new', isolation_level=None)
    db.execute('CREATE TABLE StubProcedure (Name varchar(128) PRIMARY KEY, Body text)')
    with open(SCHEMA) as schema:
        for sql in re.split(r'^\s*GO\s*$', schema.read(), flags=re.M | re.I):
            for tokens, status, count, command in run(db, sql, {}):
                if status & DONE_ERROR:
                    raise SystemExit('db/schema.sql: this batch fails in SQLite:' + sql)
    db.close()
    os.replace(DATABASE + '.new', DATABASE)


if __name__ == '__main__':
    if not os.path.exists(DATABASE):
        create()
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    socketserver.ThreadingTCPServer.daemon_threads = True
    socketserver.ThreadingTCPServer(('127.0.0.1', 1433), Session).serve_forever()
