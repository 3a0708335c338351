<%@ Page Title="Edit Enquiry" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Edit.aspx.cs" Inherits="CustomerContactSystem.WebForms.Enquiries.Edit" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Edit Enquiry</h2>
    <p>Enquiry <asp:HyperLink ID="EnquiryIdCaption" runat="server" /></p>
    <p><asp:Label ID="UpdateEnquiryResultMessage" runat="server" CssClass="error" /></p>
    <p id="FixYourStreetWarning" runat="server">Give the Fix Your Street id only for a report that came from Fix Your Street.</p>
    <p><asp:Label ID="FixYourStreetIdCaption" runat="server" AssociatedControlID="FixYourStreetId" Text="Fix Your Street id" /><asp:TextBox ID="FixYourStreetId" runat="server" /></p>
    <p><asp:Label ID="ClassificationsCaption" runat="server" AssociatedControlID="Classifications" Text="Classification" /><asp:DropDownList ID="Classifications" runat="server" /></p>
    <p><asp:Label ID="DepartmentsCaption" runat="server" AssociatedControlID="Departments" Text="Department" /><asp:DropDownList ID="Departments" runat="server" /></p>
    <p><asp:Label ID="SourcesCaption" runat="server" AssociatedControlID="Sources" Text="Source" /><asp:DropDownList ID="Sources" runat="server" /></p>
    <p><asp:Label ID="IsMediaEnquiryCaption" runat="server" AssociatedControlID="IsMediaEnquiry" Text="Media enquiry" /><asp:CheckBox ID="IsMediaEnquiry" runat="server" /></p>
    <p><asp:Label ID="IsConfidentialCaption" runat="server" AssociatedControlID="IsConfidential" Text="Confidential" /><asp:CheckBox ID="IsConfidential" runat="server" /></p>
    <p><asp:Label ID="RepsCaption" runat="server" AssociatedControlID="Reps" Text="Rep" /><asp:DropDownList ID="Reps" runat="server" /></p>
    <p><asp:Label ID="EnquiryDetailCaption" runat="server" AssociatedControlID="EnquiryDetail" Text="Detail" /><asp:TextBox ID="EnquiryDetail" runat="server" TextMode="MultiLine" /></p>
    <p><asp:Label ID="DeadlineCaption" runat="server" AssociatedControlID="Deadline" Text="Deadline" /><asp:TextBox ID="Deadline" runat="server" /></p>
    <p><asp:Button ID="UpdateEnquiry" runat="server" Text="Save" OnClick="UpdateEnquiryClick" /></p>
</asp:Content>
