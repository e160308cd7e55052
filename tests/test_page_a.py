# Page A, /ShowHotel.aspx, inside AdministratorHome.aspx's message window.
import os
import shutil
import uuid

import pytest

from conftest import ROOT, Browser, db

OWNER = ('Ravi', 'K', 'Sharma', 'India', 'Kerala', 'Kochi', '12 Beach Rd', '9876543210', 'ravi@example.com')
HOTEL_TABLES = ('Hot_HotelAlbum', 'Hot_HotelRoomAlbum', 'Hot_HotelDetails', 'Hot_HotelRegulation')


@pytest.fixture
def admin():
    browser = Browser()
    browser.sign_in('/AdminLogin.aspx')
    assert browser.url.endswith('/AdministratorHome.aspx')
    assert 'NewMessageWindow' in browser.html
    return browser


@pytest.fixture
def hotel_view(admin):
    admin.open('/ShowHotel.aspx?value=1&HotelID=H1')
    return admin


def test_signed_out_sends_parent_to_login():
    html = Browser().open('/ShowHotel.aspx?value=1&HotelID=H1')
    assert "window.parent.location.href='AdminLogin.aspx'" in html
    assert 'Button1' not in html


def test_hotel_view_shows_id_and_delete(hotel_view):
    assert hotel_view.fields()['txt_hid'] == 'H1'
    assert 'value="DELETE"' in hotel_view.html and 'value="Yes"' not in hotel_view.html


def test_delete_asks_yes_or_no(hotel_view):
    hotel_view.press('Button1')
    assert 'value="Yes"' in hotel_view.html and 'value="No"' in hotel_view.html


def test_no_hides_message_window(hotel_view):
    hotel_view.press('Button1')
    hotel_view.press('Button3')
    assert '<script>parent.NewMessageWindow.hide();</script>' in hotel_view.html


def test_owner_view_shows_owner_row(admin):
    user = uuid.uuid4().hex
    db('INSERT INTO Hot_OwnerRegnDetails VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?)', user, *OWNER)
    admin.open('/ShowHotel.aspx?value=2&UserName=' + user)
    fields = admin.fields()
    shown = [fields[name] for name in ('txtFName', 'txtMName', 'txtLName', 'txtcountry', 'txtstate', 'txtdistrict')]
    assert shown == list(OWNER[:6])
    assert OWNER[6] in admin.html and fields['txtContactNo'] == OWNER[7] and fields['txtEmail'] == OWNER[8]


def test_owner_view_of_unknown_user_stays_hidden(admin):
    admin.open('/ShowHotel.aspx?value=2&UserName=' + uuid.uuid4().hex)
    assert 'txtFName' not in admin.html


@pytest.fixture
def hotel():
    """A hotel whose album, room album, picture and rules files lie in web/<hotel id>/."""
    hotel_id = uuid.uuid4().hex
    folder = os.path.join(ROOT, 'web', hotel_id)
    os.mkdir(folder)
    names = ['album', 'album2', 'room', 'room2', 'picture', 'picture2', 'rules']
    for name in names:
        open(os.path.join(folder, name), 'w').close()
    files = [hotel_id + '/' + name for name in names]
    db('INSERT INTO Hot_HotelAlbum VALUES (?, ?, ?)', hotel_id, files[0], files[1])
    db('INSERT INTO Hot_HotelRoomAlbum VALUES (?, ?, ?)', hotel_id, files[2], files[3])
    db('INSERT INTO Hot_HotelDetails VALUES (?, ?, ?)', hotel_id, files[4], files[5])
    db('INSERT INTO Hot_HotelRegulation VALUES (?, ?)', hotel_id, files[6])
    yield hotel_id, folder
    shutil.rmtree(folder)


def rows_of(hotel_id):
    return [db('SELECT COUNT(*) FROM %s WHERE HotelID = ?' % table, hotel_id)[0][0] for table in HOTEL_TABLES]


def delete(browser, hotel_id):
    browser.open('/ShowHotel.aspx?value=1&HotelID=' + hotel_id)
    browser.press('Button1')
    return browser.press('Button2')


def test_yes_deletes_files_and_rows(admin, hotel):
    hotel_id, folder = hotel
    html = delete(admin, hotel_id)
    assert "window.parent.location.href='AdministratorHome.aspx'" in html
    assert os.listdir(folder) == []
    assert rows_of(hotel_id) == [0, 0, 0, 0]


def test_yes_failing_writes_message_and_keeps_rows(admin, hotel):
    hotel_id, folder = hotel
    db('UPDATE Hot_HotelRegulation SET Rules = ? WHERE HotelID = ?', hotel_id, hotel_id)
    html = delete(admin, hotel_id)
    assert html.startswith("Access to the path '%s' is denied." % folder)
    assert 'AdministratorHome.aspx' not in html
    assert rows_of(hotel_id) == [1, 1, 1, 1]


def test_yes_signed_out_deletes_nothing(admin, hotel):
    hotel_id, folder = hotel
    admin.open('/ShowHotel.aspx?value=1&HotelID=' + hotel_id)
    admin.press('Button1')
    signed_out = Browser()
    signed_out.html, signed_out.url = admin.html, admin.url
    html = signed_out.press('Button2')
    assert "window.parent.location.href='AdminLogin.aspx'" in html
    assert len(os.listdir(folder)) == 7 and rows_of(hotel_id) == [1, 1, 1, 1]


def test_yes_skips_empty_second_image(admin, hotel):
    hotel_id, folder = hotel
    db("UPDATE Hot_HotelAlbum SET ImageUrl2 = '' WHERE HotelID = ?", hotel_id)
    html = delete(admin, hotel_id)
    assert "window.parent.location.href='AdministratorHome.aspx'" in html
    assert os.listdir(folder) == ['album2'] and rows_of(hotel_id) == [0, 0, 0, 0]
