<%@ Page Title="Add Document" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Create.aspx.cs" Inherits="CustomerContactSystem.WebForms.Enquiries.Documents.Create" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Add Document</h2>
    <p>Enquiry <asp:HyperLink ID="EnquiryIdCaption" runat="server" /></p>
    <p><asp:Label ID="SubmitDocumentResultMessage" runat="server" CssClass="error" /></p>
    <p><asp:Label ID="DocumentFileCaption" runat="server" AssociatedControlID="DocumentFile" Text="File" /><asp:FileUpload ID="DocumentFile" runat="server" /></p>
    <p><asp:Label ID="DocumentNameCaption" runat="server" AssociatedControlID="DocumentName" Text="Name" /><asp:TextBox ID="DocumentName" runat="server" /></p>
    <p><asp:Label ID="DocumentDescriptionCaption" runat="server" AssociatedControlID="DocumentDescription" Text="Description" /><asp:TextBox ID="DocumentDescription" runat="server" TextMode="MultiLine" /></p>
    <p><asp:Label ID="NotifySubmitterCaption" runat="server" AssociatedControlID="NotifySubmitter" Text="Notify the submitter" /><asp:CheckBox ID="NotifySubmitter" runat="server" /></p>
    <p><asp:Label ID="OtherUsersCaption" runat="server" AssociatedControlID="OtherUsers" Text="Also notify" /><asp:DropDownList ID="OtherUsers" runat="server" /></p>
    <p><asp:Button ID="SubmitDocument" runat="server" Text="Save" OnClick="SubmitDocumentClick" /></p>
</asp:Content>
