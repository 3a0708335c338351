<%@ Page Title="Delete Document" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Delete.aspx.cs" Inherits="CustomerContactSystem.WebForms.Enquiries.Documents.Delete" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Delete Document</h2>
    <p>Enquiry <asp:HyperLink ID="EnquiryIdCaption" runat="server" /></p>
    <p><asp:Label ID="SubmitDeletionResultMessage" runat="server" CssClass="error" /></p>
    <p>Delete this document and its file?</p>
    <p><asp:Button ID="SubmitDeletion" runat="server" Text="Delete" OnClick="SubmitDeletionClick" /></p>
    <p><asp:HyperLink ID="CancelDeleteLink" runat="server">Cancel</asp:HyperLink></p>
</asp:Content>
