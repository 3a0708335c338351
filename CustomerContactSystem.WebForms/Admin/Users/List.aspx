<%@ Page Title="Users" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="List.aspx.cs" Inherits="CustomerContactSystem.WebForms.Admin.Users.List" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Users</h2>
    <p><asp:HyperLink ID="CreateNewLink" runat="server" NavigateUrl="~/Admin/Users/Create.aspx">Create new</asp:HyperLink></p>
    <asp:Repeater ID="UserList" runat="server" OnItemDataBound="UserListItemDataBound">
        <HeaderTemplate><table><tr><th>Name</th><th>Username</th><th>Email</th><th>Department</th><th>Active</th><th></th></tr></HeaderTemplate>
        <ItemTemplate><tr><td><%# HttpUtility.HtmlEncode(Eval("DisplayName")) %></td><td><%# HttpUtility.HtmlEncode(Eval("Username")) %></td><td><%# HttpUtility.HtmlEncode(Eval("Email")) %></td><td><%# HttpUtility.HtmlEncode(Eval("Department.DepartmentName")) %></td><td><%# HttpUtility.HtmlEncode(Eval("IsActive")) %></td><td><asp:HyperLink ID="EditLink" runat="server">Edit</asp:HyperLink></td></tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
