<%@ Page Title="Delete Comment" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Delete.aspx.cs" Inherits="CustomerContactSystem.WebForms.Enquiries.Comments.Delete" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Delete Comment</h2>
    <p>Enquiry <asp:HyperLink ID="EnquiryIdCaption" runat="server" /></p>
    <p><asp:Label ID="SubmitDeletionResultMessage" runat="server" CssClass="error" /></p>
    <p>Delete this comment?</p>
    <p><asp:Button ID="SubmitDeletion" runat="server" Text="Delete" OnClick="SubmitDeletionClick" /></p>
    <p><asp:HyperLink ID="CancelDeleteLink" runat="server">Cancel</asp:HyperLink></p>
</asp:Content>
