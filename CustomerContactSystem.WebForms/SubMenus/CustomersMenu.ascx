<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CustomersMenu.ascx.cs" Inherits="CustomerContactSystem.WebForms.SubMenus.CustomersMenu" %>
<ul class="SubMenu">
    <li><asp:HyperLink runat="server" NavigateUrl="~/Customers/Search.aspx">Search Customers</asp:HyperLink></li>
    <li><asp:HyperLink runat="server" NavigateUrl="~/Customers/Create.aspx">New Customer</asp:HyperLink></li>
</ul>
