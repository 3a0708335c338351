<%@ Page Title="Delete Enquiry" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Delete.aspx.cs" Inherits="CustomerContactSystem.WebForms.Enquiries.Delete" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Delete Enquiry</h2>
    <p>Enquiry <asp:Literal ID="EnquiryId" runat="server" /></p>
    <p><asp:Label ID="DeleteEnquiryResultMessage" runat="server" CssClass="error" /></p>
    <p><asp:Label ID="ReasonForDeletionCaption" runat="server" AssociatedControlID="ReasonForDeletion" Text="Reason" /><asp:TextBox ID="ReasonForDeletion" runat="server" TextMode="MultiLine" /></p>
    <p><asp:Label ID="DuplicateEnquiryIdCaption" runat="server" AssociatedControlID="DuplicateEnquiryId" Text="Duplicate of enquiry id" /><asp:TextBox ID="DuplicateEnquiryId" runat="server" /></p>
    <p><asp:Button ID="DeleteEnquiry" runat="server" Text="Delete" OnClick="DeleteEnquiryClick" /></p>
    <p><asp:HyperLink ID="CancelDeleteLink" runat="server">Cancel</asp:HyperLink></p>
</asp:Content>
