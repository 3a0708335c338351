<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="AdminMenu.ascx.cs" Inherits="CustomerContactSystem.WebForms.SubMenus.AdminMenu" %>
<ul class="SubMenu">
    <li><asp:HyperLink ID="UsersLink" runat="server" NavigateUrl="~/Admin/Users/List.aspx">Users</asp:HyperLink></li>
    <li><asp:HyperLink ID="RepsLink" runat="server" NavigateUrl="~/Admin/Reps/List.aspx">Reps</asp:HyperLink></li>
    <li><asp:HyperLink ID="DepartmentsLink" runat="server" NavigateUrl="~/Admin/Departments/List.aspx">Departments</asp:HyperLink></li>
    <li><asp:HyperLink ID="CategoriesLink" runat="server" NavigateUrl="~/Admin/Categories/List.aspx">Categories</asp:HyperLink></li>
    <li><a href="<%= ResolveUrl("~/Admin/Classifications/List.aspx") %>">Classifications</a></li>
    <li><a href="<%= ResolveUrl("~/Admin/Sources/List.aspx") %>">Sources</a></li>
</ul>
