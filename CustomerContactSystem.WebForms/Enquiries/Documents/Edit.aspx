<%@ Page Title="Edit Document" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Edit.aspx.cs" Inherits="CustomerContactSystem.WebForms.Enquiries.Documents.Edit" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Edit Document</h2>
    <p>Enquiry <asp:HyperLink ID="EnquiryIdCaption" runat="server" /></p>
    <p><asp:Label ID="SubmitDocumentResultMessage" runat="server" CssClass="error" /></p>
    <p><asp:Label ID="DocumentFileCaption" runat="server" AssociatedControlID="DocumentFile" Text="Replace the file" /><asp:FileUpload ID="DocumentFile" runat="server" /></p>
    <p><asp:Label ID="DocumentNameCaption" runat="server" AssociatedControlID="DocumentName" Text="Name" /><asp:TextBox ID="DocumentName" runat="server" /></p>
    <p><asp:Label ID="DocumentDescriptionCaption" runat="server" AssociatedControlID="DocumentDescription" Text="Description" /><asp:TextBox ID="DocumentDescription" runat="server" TextMode="MultiLine" /></p>
    <p><asp:Button ID="SubmitDocument" runat="server" Text="Save" OnClick="SubmitDocumentClick" /></p>
</asp:Content>
