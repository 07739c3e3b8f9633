<%@ Page Language="C#" Inherits="IPOSSOLink" %>
