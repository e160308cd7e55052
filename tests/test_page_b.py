# Page B, /2/ShowHotel.aspx, reached from AdminFrm.aspx's search.
from conftest import Browser


def test_signed_out_redirects_to_login():
    browser = Browser()
    browser.open('/2/ShowHotel.aspx')
    assert browser.url.endswith('/2/Login.aspx')
