<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="LoginMenu.ascx.cs" Inherits="CustomerContactSystem.WebForms.SubMenus.LoginMenu" %>
<ul class="SubMenu">
    <li><asp:HyperLink ID="LoginLink" runat="server" NavigateUrl="~/Login.aspx">Login</asp:HyperLink></li>
    <li><asp:HyperLink ID="RegisterLink" runat="server" NavigateUrl="~/Register.aspx">Register</asp:HyperLink></li>
    <li><asp:HyperLink ID="ForgotLink" runat="server" NavigateUrl="~/GetLogin.aspx">Forgotten your login?</asp:HyperLink></li>
</ul>
