<%@ Page Title="Create Source" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Create.aspx.cs" Inherits="CustomerContactSystem.WebForms.Admin.Sources.Create" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Create Source</h2>
    <p><asp:Label ID="CreateNewSourceResultMessage" runat="server" CssClass="error" /></p>
    <p><asp:Label ID="SourceNameCaption" runat="server" AssociatedControlID="SourceName" Text="Source name" /><asp:TextBox ID="SourceName" runat="server" /></p>
    <p><asp:Button ID="CreateNewSource" runat="server" Text="Create" OnClick="CreateNewSourceClick" /></p>
</asp:Content>
