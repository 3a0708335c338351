<%@ Page Title="Edit Source" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Edit.aspx.cs" Inherits="CustomerContactSystem.WebForms.Admin.Sources.Edit" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Edit Source</h2>
    <p><asp:Label ID="UpdateSourceResultMessage" runat="server" CssClass="error" /></p>
    <p><asp:Label ID="SourceNameCaption" runat="server" AssociatedControlID="SourceName" Text="Source name" /><asp:TextBox ID="SourceName" runat="server" /></p>
    <p><asp:Button ID="UpdateSource" runat="server" Text="Save" OnClick="UpdateSourceClick" /></p>
</asp:Content>
