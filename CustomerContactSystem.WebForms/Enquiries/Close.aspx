<%@ Page Title="Close Enquiry" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Close.aspx.cs" Inherits="CustomerContactSystem.WebForms.Enquiries.Close" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Close Enquiry</h2>
    <p>Enquiry <asp:HyperLink ID="EnquiryIdCaption" runat="server" /></p>
    <p><asp:Label ID="CloseEnquiryResultMessage" runat="server" CssClass="error" /></p>
    <p><asp:Label ID="CustomerWasAnsweredCaption" runat="server" AssociatedControlID="CustomerWasAnswered" Text="Customer contacted" /><asp:DropDownList ID="CustomerWasAnswered" runat="server">
        <asp:ListItem Value="0">Not contacted</asp:ListItem>
        <asp:ListItem Value="1">By telephone</asp:ListItem>
        <asp:ListItem Value="2">By email</asp:ListItem>
        <asp:ListItem Value="3">By letter</asp:ListItem>
        <asp:ListItem Value="4">In person</asp:ListItem>
    </asp:DropDownList></p>
    <p><asp:Label ID="EnquiryResponseCaption" runat="server" AssociatedControlID="EnquiryResponse" Text="Response" /><asp:TextBox ID="EnquiryResponse" runat="server" TextMode="MultiLine" /></p>
    <p><asp:Label ID="CloseWithCommitmentCaption" runat="server" AssociatedControlID="CloseWithCommitment" Text="Close with a commitment" /><asp:CheckBox ID="CloseWithCommitment" runat="server" /></p>
    <p><asp:Label ID="MonitoredByCaption" runat="server" AssociatedControlID="MonitoredBy" Text="Monitored by" /><asp:DropDownList ID="MonitoredBy" runat="server" /></p>
    <p><asp:Label ID="AssignedToCaption" runat="server" AssociatedControlID="AssignedTo" Text="Assigned to" /><asp:DropDownList ID="AssignedTo" runat="server" /></p>
    <p><asp:Label ID="DeadlineCaption" runat="server" AssociatedControlID="Deadline" Text="Commitment deadline" /><asp:TextBox ID="Deadline" runat="server" /></p>
    <p><asp:Button ID="CloseEnquiry" runat="server" Text="Close" OnClick="CloseEnquiryClick" /></p>
</asp:Content>
