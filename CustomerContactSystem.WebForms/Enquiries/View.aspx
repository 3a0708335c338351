<%@ Page Title="Enquiry" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="View.aspx.cs" Inherits="CustomerContactSystem.WebForms.Enquiries.View" %>
<%@ Import Namespace="CustomerContactSystem.Core.Infrastructure.Utility" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<% if (Enquiry == null) { %>
    <p>Enquiry not found!</p>
<% } else if (!CanSeeDetails) { %>
    <h2>Enquiry <%= Enquiry.Id %></h2>
    <p>Confidential enquiry. Access only to those involved or admin users!</p>
<% } else { var id = Enquiry.Id; %>
    <h2>Enquiry <%= id %></h2>
    <ul class="actions">
        <li><a href="<%= ResolveUrl("~/Enquiries/Edit.aspx?id=" + id) %>">Edit</a></li>
        <li><a href="<%= ResolveUrl("~/Enquiries/Close.aspx?id=" + id) %>">Close</a></li>
        <li><a href="<%= ResolveUrl("~/Enquiries/Referrals/Create.aspx?id=" + id) %>">Refer</a></li>
        <li><a href="<%= ResolveUrl("~/Enquiries/Comments/Create.aspx?id=" + id) %>">Add comment</a></li>
        <li><a href="<%= ResolveUrl("~/Enquiries/Documents/Create.aspx?id=" + id) %>">Add document</a></li>
        <li><a href="<%= ResolveUrl("~/Enquiries/Avoidables/Create.aspx?id=" + id) %>">Mark avoidable</a></li>
        <li><a href="<%= ResolveUrl("~/Enquiries/Customers/Email.aspx?id=" + id) %>">Email customer</a></li>
        <li><a href="<%= ResolveUrl("~/Enquiries/Customers/Change.aspx?id=" + id) %>">Change customer</a></li>
        <li><a href="<%= ResolveUrl("~/Enquiries/SetAsAnon.aspx?id=" + id) %>">Set as anonymous</a></li>
        <% if (Enquiry.Customer != null) { %><li><a href="<%= ResolveUrl("~/Enquiries/Customers/Enquiries.aspx?customerid=" + Enquiry.Customer.Id + "&id=" + id) %>">Customer's enquiries</a></li><% } %>
        <li><a href="<%= ResolveUrl("~/Enquiries/Delete.aspx?id=" + id + "&from=view") %>">Delete</a></li>
    </ul>
    <table class="details">
        <tr><th>Received</th><td><%= Enquiry.DateOfEnquiry %></td></tr>
        <tr><th>Deadline</th><td><%= Enquiry.Deadline %></td></tr>
        <tr><th>Classification</th><td><%: Enquiry.Classification.Classification %></td></tr>
        <tr><th>Department</th><td><%: Enquiry.Category.Department.DepartmentName %></td></tr>
        <tr><th>Category</th><td><%: Enquiry.Category.CategoryName %></td></tr>
        <tr><th>Source</th><td><%: Enquiry.Source.SourceName %></td></tr>
        <tr><th>Customer</th><td><%: Enquiry.Customer == null ? "Anonymous" : Enquiry.Customer.FullName + ", " + Enquiry.Customer.AddressLine %></td></tr>
        <tr><th>Rep</th><td><%: Enquiry.Rep == null ? "" : Enquiry.Rep.FullName %></td></tr>
        <tr><th>Submitted by</th><td><%: Enquiry.SubmittedBy.DisplayName %></td></tr>
        <tr><th>Detail</th><td><%= Enquiry.EnquiryDetail %></td></tr>
        <tr><th>Status</th><td><%: Enquiry.CurrentStatus %></td></tr>
        <tr><th>Fix Your Street id</th><td><%= Enquiry.FixYourStreetId %></td></tr>
        <tr><th>Media enquiry</th><td><%= Enquiry.IsMediaEnquiry.ToYesNo() %></td></tr>
        <tr><th>Confidential</th><td><%= Enquiry.IsConfidential.ToYesNo() %></td></tr>
        <% if (Enquiry.Closure != null) { %><tr><th>Response</th><td><%= Enquiry.Closure.EnquiryResponse %> (customer contacted: <%: Enquiry.Closure.CustomerWasContactedBy %>)</td></tr><% } %>
        <% if (Enquiry.CommitmentClosure != null) { %><tr><th>Commitment</th><td>Assigned to <%: Enquiry.CommitmentClosure.AssignedTo.DisplayName %>, monitored by <%: Enquiry.CommitmentClosure.MonitoredBy.DisplayName %>, deadline <%= Enquiry.CommitmentClosure.Deadline %>, completed <%= Enquiry.CommitmentClosure.Completed.ToYesNo() %></td></tr><% } %>
    </table>
    <h3>Comments</h3>
    <ul class="comments">
    <% foreach (var c in Enquiry.Comments) { %>
        <li><%= c.CommentDate %> <%: c.AddedBy.DisplayName %>: <%= c.Comment %>
            <a href="<%= ResolveUrl("~/Enquiries/Comments/Edit.aspx?id=" + id + "&commentid=" + c.Id) %>">Edit</a>
            <a href="<%= ResolveUrl("~/Enquiries/Comments/Delete.aspx?id=" + id + "&commentid=" + c.Id) %>">Delete</a></li>
    <% } %>
    </ul>
    <h3>Documents</h3>
    <ul class="documents">
    <% foreach (var d in Enquiry.Documents) { %>
        <li><a href="<%= ResolveUrl("~/Docs" + d.SavePath() + d.FileName) %>"><%: d.DocumentName %></a> <%: d.DocumentDescription %>
            <a href="<%= ResolveUrl("~/Enquiries/Documents/Edit.aspx?id=" + id + "&documentid=" + d.Id) %>">Edit</a>
            <a href="<%= ResolveUrl("~/Enquiries/Documents/Delete.aspx?id=" + id + "&documentid=" + d.Id) %>">Delete</a></li>
    <% } %>
    </ul>
    <h3>Referrals</h3>
    <ul class="referrals">
    <% foreach (var r in Enquiry.Referrals) { %><li><%= r.DateReferred %> <%: r.ReferredTo.DisplayName %> (<%: r.ReferredToDepartment.DepartmentName %>)</li><% } %>
    </ul>
    <h3>Avoidable</h3>
    <ul class="avoidables">
    <% foreach (var a in Enquiry.Avoidables) { %><li><%: a.ReasonAvoidable %></li><% } %>
    </ul>
    <h3>History</h3>
    <ul class="history">
    <% foreach (var h in System.Linq.Enumerable.OrderBy(Enquiry.History, x => x.EventDate)) { %><li><%= h.EventDate %> <%: h.EventDetail %></li><% } %>
    </ul>
<% } %>
</asp:Content>
