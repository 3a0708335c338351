<%@ Page Title="Categories" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="List.aspx.cs" Inherits="CustomerContactSystem.WebForms.Admin.Categories.List" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Categories</h2>
    <p><asp:HyperLink ID="CreateNewLink" runat="server" NavigateUrl="~/Admin/Categories/Create.aspx">Create new</asp:HyperLink></p>
    <asp:Repeater ID="CategoryList" runat="server" OnItemDataBound="CategoryListItemDataBound">
        <HeaderTemplate><table><tr><th>Department</th><th>Category</th><th>Available</th><th></th></tr></HeaderTemplate>
        <ItemTemplate><tr id="CategoryRow" runat="server"><td><%# HttpUtility.HtmlEncode(Eval("Department.DepartmentName")) %></td><td><%# HttpUtility.HtmlEncode(Eval("CategoryName")) %></td><td><%# HttpUtility.HtmlEncode(Eval("AvailableForSelection")) %></td><td><asp:HyperLink ID="EditLink" runat="server">Edit</asp:HyperLink></td></tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
