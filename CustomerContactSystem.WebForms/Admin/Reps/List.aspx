<%@ Page Title="Reps" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="List.aspx.cs" Inherits="CustomerContactSystem.WebForms.Admin.Reps.List" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Reps</h2>
    <p><asp:HyperLink ID="CreateNewLink" runat="server" NavigateUrl="~/Admin/Reps/Create.aspx">Create new</asp:HyperLink></p>
    <asp:Repeater ID="RepsList" runat="server" OnItemDataBound="RepsListItemDataBound">
        <HeaderTemplate><table><tr><th>Name</th><th>Email</th><th>Active</th><th></th></tr></HeaderTemplate>
        <ItemTemplate><tr><td><%# HttpUtility.HtmlEncode(Eval("FullName")) %></td><td><%# HttpUtility.HtmlEncode(Eval("Email")) %></td><td><%# HttpUtility.HtmlEncode(Eval("IsActive")) %></td><td><asp:HyperLink ID="EditLink" runat="server">Edit</asp:HyperLink></td></tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
