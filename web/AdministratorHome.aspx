<%@ Page Language="C#" %>
<html>
<head>
<title>Administrator Home</title>
<link href="style/newstyle.css" rel="stylesheet" type="text/css" />
<script type="text/javascript">
    // The message window in which ShowHotel.aspx runs; ShowHotel's "No" calls parent.NewMessageWindow.hide().
    var NewMessageWindow = {
        show: function (url) {
            var frame = document.getElementById('MessageFrame');
            frame.src = url;
            frame.style.display = 'block';
        },
        hide: function () {
            document.getElementById('MessageFrame').style.display = 'none';
        }
    };
    function showHotel() {
        NewMessageWindow.show('ShowHotel.aspx?value=1&HotelID=' + encodeURIComponent(document.getElementById('HotelID').value));
    }
    function showOwner() {
        NewMessageWindow.show('ShowHotel.aspx?value=2&UserName=' + encodeURIComponent(document.getElementById('UserName').value));
    }
</script>
</head>
<body>
Hotel ID: <input id="HotelID" type="text" /> <input id="ShowHotelButton" type="button" value="Show hotel" onclick="showHotel()" /><br />
Owner's user name: <input id="UserName" type="text" /> <input id="ShowOwnerButton" type="button" value="Show owner" onclick="showOwner()" /><br />
<iframe id="MessageFrame" style="display: none; width: 600px; height: 400px"></iframe>
</body>
</html>
