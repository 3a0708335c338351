<%@ Page Title="Change Password" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="ChangePassword.aspx.cs" Inherits="CustomerContactSystem.WebForms.ChangePassword" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Change Password</h2>
    <asp:PlaceHolder ID="ChangePasswordContent" runat="server">
        <p><asp:Label ID="ErrorMsg" runat="server" CssClass="error" /></p>
        <p><asp:Label ID="OldPasswordCaption" runat="server" AssociatedControlID="OldPassword" Text="Current password" /><asp:TextBox ID="OldPassword" runat="server" TextMode="Password" /></p>
        <p><asp:Label ID="PasswordCaption" runat="server" AssociatedControlID="Password" Text="New password" /><asp:TextBox ID="Password" runat="server" TextMode="Password" /></p>
        <p><asp:Label ID="Password2Caption" runat="server" AssociatedControlID="Password2" Text="New password again" /><asp:TextBox ID="Password2" runat="server" TextMode="Password" /></p>
        <p><asp:Button ID="SaveNewPassword" runat="server" Text="Save" OnClick="SaveNewPasswordClick" /></p>
    </asp:PlaceHolder>
    <asp:PlaceHolder ID="PasswordChangedContent" runat="server" Visible="false">
        <p>Your password has been changed and your login details emailed to you.</p>
    </asp:PlaceHolder>
</asp:Content>
