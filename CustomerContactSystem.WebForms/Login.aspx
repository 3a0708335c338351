<%@ Page Title="Login" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="CustomerContactSystem.WebForms.Login" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Login</h2>
    <p><asp:Label ID="ErrorMsg" runat="server" CssClass="error" /></p>
    <p><asp:Label ID="UsernameCaption" runat="server" AssociatedControlID="Username" Text="Username" /><asp:TextBox ID="Username" runat="server" /></p>
    <p><asp:Label ID="PasswordCaption" runat="server" AssociatedControlID="Password" Text="Password" /><asp:TextBox ID="Password" runat="server" TextMode="Password" /></p>
    <p><asp:Button ID="LoginUser" runat="server" Text="Login" OnClick="LoginUserClick" /></p>
</asp:Content>
