<%@ Page Title="Create User" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Create.aspx.cs" Inherits="CustomerContactSystem.WebForms.Admin.Users.Create" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Create User</h2>
    <p><asp:Label ID="ErrorMsg" runat="server" CssClass="error" /></p>
    <p><asp:Label ID="DepartmentListCaption" runat="server" AssociatedControlID="DepartmentList" Text="Department" /><asp:DropDownList ID="DepartmentList" runat="server" /></p>
    <p><asp:Label ID="GroupListCaption" runat="server" AssociatedControlID="GroupList" Text="Group" /><asp:DropDownList ID="GroupList" runat="server" /></p>
    <p><asp:Label ID="DisplayNameCaption" runat="server" AssociatedControlID="DisplayName" Text="Display name" /><asp:TextBox ID="DisplayName" runat="server" /></p>
    <p><asp:Label ID="EmailCaption" runat="server" AssociatedControlID="Email" Text="Email" /><asp:TextBox ID="Email" runat="server" /></p>
    <p><asp:Label ID="UsernameCaption" runat="server" AssociatedControlID="Username" Text="Username" /><asp:TextBox ID="Username" runat="server" /></p>
    <p><asp:Label ID="PasswordCaption" runat="server" AssociatedControlID="Password" Text="Password" /><asp:TextBox ID="Password" runat="server" TextMode="Password" /></p>
    <p><asp:Label ID="Password2Caption" runat="server" AssociatedControlID="Password2" Text="Password again" /><asp:TextBox ID="Password2" runat="server" TextMode="Password" /></p>
    <p><asp:Label ID="FrontLineCaption" runat="server" AssociatedControlID="FrontLine" Text="First point of contact" /><asp:CheckBox ID="FrontLine" runat="server" /></p>
    <p><asp:Label ID="AreaCoveredCaption" runat="server" AssociatedControlID="AreaCovered" Text="Area covered" /><asp:TextBox ID="AreaCovered" runat="server" /></p>
    <asp:Repeater ID="RoleList" runat="server">
        <HeaderTemplate><p>Roles</p><ul></HeaderTemplate>
        <ItemTemplate><li><asp:CheckBox ID="RoleChk" runat="server" Text='<%# Eval("RoleName") %>' /></li></ItemTemplate>
        <FooterTemplate></ul></FooterTemplate>
    </asp:Repeater>
    <p><asp:Button ID="CreateNewUser" runat="server" Text="Create" OnClick="CreateNewUserClick" /></p>
</asp:Content>
