<%@ Page Language="C#" Inherits="ShowHotel" %>
