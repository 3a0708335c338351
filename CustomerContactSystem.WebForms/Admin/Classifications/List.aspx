<%@ Page Title="Classifications" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="List.aspx.cs" Inherits="CustomerContactSystem.WebForms.Admin.Classifications.List" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Classifications</h2>
    <p><asp:HyperLink ID="CreateNewLink" runat="server" NavigateUrl="~/Admin/Classifications/Create.aspx">Create new</asp:HyperLink></p>
    <asp:Repeater ID="ClassificationsList" runat="server" OnItemDataBound="ClassificationsListItemDataBound">
        <HeaderTemplate><table><tr><th>Classification</th><th></th></tr></HeaderTemplate>
        <ItemTemplate><tr><td><%# HttpUtility.HtmlEncode(Eval("Classification")) %></td><td><asp:HyperLink ID="EditLink" runat="server">Edit</asp:HyperLink></td></tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
