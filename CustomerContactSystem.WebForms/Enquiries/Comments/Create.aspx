<%@ Page Title="Add Comment" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Create.aspx.cs" Inherits="CustomerContactSystem.WebForms.Enquiries.Comments.Create" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Add Comment</h2>
    <p>Enquiry <asp:HyperLink ID="EnquiryIdCaption" runat="server" /></p>
    <p><asp:Label ID="SubmitCommentResultMessage" runat="server" CssClass="error" /></p>
    <p><asp:Label ID="CommentDetailCaption" runat="server" AssociatedControlID="CommentDetail" Text="Comment" /><asp:TextBox ID="CommentDetail" runat="server" TextMode="MultiLine" /></p>
    <p><asp:Label ID="SendToFixYourStreetCaption" runat="server" AssociatedControlID="SendToFixYourStreet" Text="Send to Fix Your Street" /><asp:CheckBox ID="SendToFixYourStreet" runat="server" /></p>
    <p><asp:Label ID="CompletesCommitmentCaption" runat="server" AssociatedControlID="CompletesCommitment" Text="Completes the commitment" /><asp:CheckBox ID="CompletesCommitment" runat="server" /></p>
    <p><asp:Label ID="NotifySubmitterCaption" runat="server" AssociatedControlID="NotifySubmitter" Text="Notify the submitter" /><asp:CheckBox ID="NotifySubmitter" runat="server" /></p>
    <p><asp:Label ID="OtherUsersCaption" runat="server" AssociatedControlID="OtherUsers" Text="Also notify" /><asp:DropDownList ID="OtherUsers" runat="server" /></p>
    <p><asp:Button ID="SubmitComment" runat="server" Text="Save" OnClick="SubmitCommentClick" /></p>
</asp:Content>
