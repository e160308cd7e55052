# Starts the site with the README's command and drives it over HTTP as a browser would.
import html
import http.cookiejar
import os
import re
import sqlite3
import subprocess
import urllib.parse
import urllib.request

import pytest

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
SITE = 'http://127.0.0.1:8080'


@pytest.fixture(scope='session', autouse=True)
def site():
    subprocess.run(['make', 'start'], cwd=ROOT, check=True)
    yield
    subprocess.run(['make', 'stop'], cwd=ROOT)


class Browser:
    """Keeps the session cookie; press() posts the form back with its fields and one button."""

    def __init__(self):
        cookies = urllib.request.HTTPCookieProcessor(http.cookiejar.CookieJar())
        self.opener = urllib.request.build_opener(cookies)
        self.url = SITE + '/'
        self.html = ''

    def open(self, path, data=None):
        with self.opener.open(urllib.parse.urljoin(self.url, path), data) as answer:
            self.url = answer.geturl()
            self.html = answer.read().decode()
        return self.html

    def fields(self):
        form = {}
        for tag in re.findall(r'<input [^>]*>', self.html):
            attributes = dict(re.findall(r'(\w+)="([^"]*)"', tag))
            if attributes.get('type') in ('hidden', 'text') and 'name' in attributes:
                form[attributes['name']] = html.unescape(attributes.get('value', ''))
        return form

    def press(self, button, **typed):
        form = self.fields()
        form.update(typed)
        form[button] = button
        action = html.unescape(re.search(r'<form [^>]*action="([^"]*)"', self.html).group(1))
        return self.open(action, urllib.parse.urlencode(form).encode())

    def sign_in(self, login_page):
        self.open(login_page)
        return self.press('btnLogin', txtUserName='admin')


def db(sql, *parameters):
    """Reads or writes the SQL Server stand-in's SQLite file straight."""
    connection = sqlite3.connect(os.path.join(ROOT, 'db', 'hotel.sqlite'), isolation_level=None)
    try:
        return connection.execute(sql, parameters).fetchall()
    finally:
        connection.close()
