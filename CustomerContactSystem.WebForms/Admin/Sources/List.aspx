<%@ Page Title="Sources" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="List.aspx.cs" Inherits="CustomerContactSystem.WebForms.Admin.Sources.List" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Sources</h2>
    <p><asp:HyperLink ID="CreateNewLink" runat="server" NavigateUrl="~/Admin/Sources/Create.aspx">Create new</asp:HyperLink></p>
    <asp:Repeater ID="SourcesList" runat="server" OnItemDataBound="SourcesListItemDataBound">
        <HeaderTemplate><table><tr><th>Source</th><th></th></tr></HeaderTemplate>
        <ItemTemplate><tr><td><%# HttpUtility.HtmlEncode(Eval("SourceName")) %></td><td><asp:HyperLink ID="EditLink" runat="server">Edit</asp:HyperLink></td></tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
