<%@ Page Title="Departments" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="List.aspx.cs" Inherits="CustomerContactSystem.WebForms.Admin.Departments.List" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Departments</h2>
    <p><asp:HyperLink ID="CreateNewLink" runat="server" NavigateUrl="~/Admin/Departments/Create.aspx">Create new</asp:HyperLink></p>
    <asp:Repeater ID="DepartmentList" runat="server" OnItemDataBound="DepartmentListItemDataBound">
        <HeaderTemplate><table><tr><th>Department</th><th></th></tr></HeaderTemplate>
        <ItemTemplate><tr><td><%# HttpUtility.HtmlEncode(Eval("DepartmentName")) %></td><td><asp:HyperLink ID="EditLink" runat="server">Edit</asp:HyperLink></td></tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
