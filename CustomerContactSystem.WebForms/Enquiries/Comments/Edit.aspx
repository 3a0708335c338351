<%@ Page Title="Edit Comment" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Edit.aspx.cs" Inherits="CustomerContactSystem.WebForms.Enquiries.Comments.Edit" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Edit Comment</h2>
    <p>Enquiry <asp:HyperLink ID="EnquiryIdCaption" runat="server" /></p>
    <p><asp:Label ID="SubmitCommentResultMessage" runat="server" CssClass="error" /></p>
    <p><asp:Label ID="CommentDetailCaption" runat="server" AssociatedControlID="CommentDetail" Text="Comment" /><asp:TextBox ID="CommentDetail" runat="server" TextMode="MultiLine" /></p>
    <p><asp:Label ID="SendToFixYourStreetCaption" runat="server" AssociatedControlID="SendToFixYourStreet" Text="Send to Fix Your Street" /><asp:CheckBox ID="SendToFixYourStreet" runat="server" /></p>
    <p><asp:Label ID="CompletesCommitmentCaption" runat="server" AssociatedControlID="CompletesCommitment" Text="Completes the commitment" /><asp:CheckBox ID="CompletesCommitment" runat="server" /></p>
    <p><asp:Button ID="SubmitComment" runat="server" Text="Save" OnClick="SubmitCommentClick" /></p>
</asp:Content>
