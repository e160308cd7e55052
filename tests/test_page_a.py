# Page A, /ShowHotel.aspx, inside AdministratorHome.aspx's message window.
import pytest

from conftest import Browser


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
