# Page B, /2/ShowHotel.aspx, reached from AdminFrm.aspx's search.
import uuid

import pytest

from conftest import Browser, db

TABLES = ('Hotel_Master', 'Star', 'SecurityDeposite', 'checklist', 'ContractStartDate', 'ContractEndDate',
          'Hotel_Address', 'Country', 'District', 'Email', 'Mname', 'State', 'Owner_Master')
OWNER = ('Meena', 'R', 'Iyer', '5 Lake Rd', 'India', 'Tamil Nadu', 'meena@example.com', 'Chennai', '044 1234')


def rows_of(hotel_id):
    return [db('SELECT COUNT(*) FROM %s WHERE Hotel_ID = ?' % table, hotel_id)[0][0] for table in TABLES]


@pytest.fixture
def found():
    """Signed in through Login.aspx, a hotel searched on AdminFrm.aspx: ShowHotel.aspx is open."""
    hotel_id = uuid.uuid4().hex
    for table in TABLES[:-1]:
        db('INSERT INTO %s VALUES (?)' % table, hotel_id)
    db('INSERT INTO Owner_Master VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?)', hotel_id, *OWNER)
    browser = Browser()
    browser.sign_in('/2/Login.aspx')
    assert browser.url.endswith('/2/AdminFrm.aspx')
    browser.press('btnSearch', txtHotelSrch=hotel_id)
    assert browser.url.endswith('/2/ShowHotel.aspx')
    return browser, hotel_id


def test_signed_out_redirects_to_login():
    browser = Browser()
    browser.open('/2/ShowHotel.aspx')
    assert browser.url.endswith('/2/Login.aspx')


def test_search_unknown_id_says_so_and_stays():
    browser = Browser()
    browser.sign_in('/2/Login.aspx')
    browser.press('btnSearch', txtHotelSrch='no-such-hotel')
    assert browser.url.endswith('/2/AdminFrm.aspx')
    assert 'No hotel with the ID no-such-hotel was found.' in browser.html


def test_shows_owner_of_searched_hotel(found):
    browser, hotel_id = found
    fields = browser.fields()
    names = ('txtFName', 'txtMName', 'txtLName', 'txtcountry', 'txtstate', 'txtEmail', 'txtdistrict', 'txtContactNo')
    assert [fields[name] for name in names] == list(OWNER[:3] + OWNER[4:])
    assert OWNER[3] in browser.html and 'value="DELETE"' in browser.html


def test_delete_asks_yes_or_no(found):
    browser, hotel_id = found
    browser.press('Button1')
    assert 'value="Yes"' in browser.html and 'value="No"' in browser.html
    assert 'value="DELETE"' not in browser.html


def test_yes_deletes_every_row_and_clears_search(found):
    browser, hotel_id = found
    browser.press('Button1')
    html = browser.press('Button2')
    assert html.startswith("<script language='javascript'> { javascript: alert('Selected Hotel and Respective Owner")
    assert html.endswith("location.href='AdminFrm.aspx'; }</script>")
    browser.open('AdminFrm.aspx')
    assert browser.fields()['txtHotelSrch'] == ''
    assert rows_of(hotel_id) == [0] * 13


def test_yes_with_a_table_gone_deletes_master_row_again_and_stays(found):
    browser, hotel_id = found
    db('ALTER TABLE Mname RENAME TO Mname_gone')
    try:
        browser.press('Button1')
        browser.press('Button2')
    finally:
        db('ALTER TABLE Mname_gone RENAME TO Mname')
    assert browser.url.endswith('/2/ShowHotel.aspx')
    assert rows_of(hotel_id) == [0] * 10 + [1, 0, 0]


def test_no_goes_back_to_search_and_keeps_rows(found):
    browser, hotel_id = found
    browser.press('Button1')
    browser.press('Button3')
    assert browser.url.endswith('/2/AdminFrm.aspx') and browser.fields()['txtHotelSrch'] == hotel_id
    assert rows_of(hotel_id) == [1] * 13
