<%@ Page Title="Customer's Enquiries" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Enquiries.aspx.cs" Inherits="CustomerContactSystem.WebForms.Enquiries.Customers.Enquiries" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Customer's Enquiries</h2>
    <p id="EnquiryHeader" runat="server">Back to enquiry <asp:HyperLink ID="EnquiryIdCaption" runat="server" /></p>
    <p><asp:HyperLink ID="ExcelLink" runat="server"><asp:Image ID="ExcelImage" runat="server" AlternateText="Export to Excel" /></asp:HyperLink></p>
    <asp:Repeater ID="EnquiriesList" runat="server" OnItemDataBound="EnquiriesListItemDataBound">
        <HeaderTemplate><table><tr><th>Id</th><th>Enquiry</th><th>Source</th><th>Received</th><th>Deadline</th><th>Department</th><th>Category</th><th>Status</th><th>With</th></tr></HeaderTemplate>
        <ItemTemplate><tr id="EnquiryRow" runat="server">
            <td id="CcIdCell" runat="server"><%# Eval("Id") %></td>
            <td id="EnquiryCell" runat="server"><asp:HyperLink ID="EnquiryLink" runat="server" /><asp:Literal ID="EnquiryDetail" runat="server" /></td>
            <td id="SourceCell" runat="server"><%# HttpUtility.HtmlEncode(Eval("Source.SourceName")) %></td>
            <td id="ReceivedCell" runat="server"><%# Eval("DateOfEnquiry") %></td>
            <td id="DeadlineCell" runat="server"><%# Eval("Deadline") %></td>
            <td id="DepartmentCell" runat="server"><%# HttpUtility.HtmlEncode(Eval("Category.Department.DepartmentName")) %></td>
            <td id="CategoryCell" runat="server"><%# HttpUtility.HtmlEncode(Eval("Category.CategoryName")) %></td>
            <td id="StatusCell" runat="server"><%# HttpUtility.HtmlEncode(Eval("CurrentStatus")) %></td>
            <td id="WithCell" runat="server"><%# HttpUtility.HtmlEncode(Eval("CurrentReferral.CurrentlyReferredTo.DisplayName")) %></td>
        </tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
