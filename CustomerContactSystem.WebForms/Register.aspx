<%@ Page Title="Register" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Register.aspx.cs" Inherits="CustomerContactSystem.WebForms.Register" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Register</h2>
    <p><asp:Label ID="ErrorMsg" runat="server" CssClass="error" /></p>
    <p><asp:Label runat="server" AssociatedControlID="DeptList" Text="Department" /><asp:DropDownList ID="DeptList" runat="server" /></p>
    <p><asp:Label runat="server" AssociatedControlID="Username" Text="Username" /><asp:TextBox ID="Username" runat="server" /></p>
    <p><asp:Label runat="server" AssociatedControlID="DisplayName" Text="Display name" /><asp:TextBox ID="DisplayName" runat="server" /></p>
    <p><asp:Label runat="server" AssociatedControlID="Email" Text="Email" /><asp:TextBox ID="Email" runat="server" /></p>
    <p><asp:Label runat="server" AssociatedControlID="EmailAgain" Text="Email again" /><asp:TextBox ID="EmailAgain" runat="server" /></p>
    <p><asp:Label runat="server" AssociatedControlID="Password" Text="Password" /><asp:TextBox ID="Password" runat="server" TextMode="Password" /></p>
    <p><asp:Label runat="server" AssociatedControlID="Password2" Text="Password again" /><asp:TextBox ID="Password2" runat="server" TextMode="Password" /></p>
    <p><asp:Button ID="RegisterUser" runat="server" Text="Register" OnClick="RegisterUserClick" /></p>
</asp:Content>
