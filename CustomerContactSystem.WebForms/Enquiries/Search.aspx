<%@ Page Title="Enquiries" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Search.aspx.cs" Inherits="CustomerContactSystem.WebForms.Enquiries.Search" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Enquiries</h2>
    <p><asp:HyperLink ID="CreateNewLink" runat="server">New enquiry</asp:HyperLink></p>
    <div id="SearchForm" runat="server" class="search-form">
    <p><asp:Label ID="EnquiryTypesCaption" runat="server" AssociatedControlID="EnquiryTypes" Text="Type" /><asp:DropDownList ID="EnquiryTypes" runat="server">
        <asp:ListItem Value="0">Any</asp:ListItem>
        <asp:ListItem Value="1">Referrals</asp:ListItem>
        <asp:ListItem Value="2">Enquiries</asp:ListItem>
    </asp:DropDownList></p>
    <p><asp:Label ID="EnquiryIdCaption" runat="server" AssociatedControlID="EnquiryId" Text="Enquiry id" /><asp:TextBox ID="EnquiryId" runat="server" /></p>
    <p><asp:Label ID="FixYourStreetIdCaption" runat="server" AssociatedControlID="FixYourStreetId" Text="Fix Your Street id" /><asp:TextBox ID="FixYourStreetId" runat="server" /></p>
    <p><asp:Label ID="EnquiryClassificationCaption" runat="server" AssociatedControlID="EnquiryClassification" Text="Classification" /><asp:DropDownList ID="EnquiryClassification" runat="server" /></p>
    <p><asp:Label ID="ReceivedFromDateCaption" runat="server" AssociatedControlID="ReceivedFromDate" Text="Received from" /><asp:TextBox ID="ReceivedFromDate" runat="server" /></p>
    <p><asp:Label ID="ReceivedToDateCaption" runat="server" AssociatedControlID="ReceivedToDate" Text="Received to" /><asp:TextBox ID="ReceivedToDate" runat="server" /></p>
    <p><asp:Label ID="DeadlineFromCaption" runat="server" AssociatedControlID="DeadlineFrom" Text="Deadline from" /><asp:TextBox ID="DeadlineFrom" runat="server" /></p>
    <p><asp:Label ID="DeadlineToCaption" runat="server" AssociatedControlID="DeadlineTo" Text="Deadline to" /><asp:TextBox ID="DeadlineTo" runat="server" /></p>
    <p><asp:Label ID="EnquiryStatusCaption" runat="server" AssociatedControlID="EnquiryStatus" Text="Status" /><asp:DropDownList ID="EnquiryStatus" runat="server">
        <asp:ListItem Value="0">Any</asp:ListItem>
        <asp:ListItem Value="1">Open</asp:ListItem>
        <asp:ListItem Value="2">Open and overdue</asp:ListItem>
        <asp:ListItem Value="3">Open and not overdue</asp:ListItem>
        <asp:ListItem Value="4">Closed</asp:ListItem>
        <asp:ListItem Value="5">Closed within deadline</asp:ListItem>
        <asp:ListItem Value="6">Closed outside deadline</asp:ListItem>
    </asp:DropDownList></p>
    <p><asp:Label ID="EnquirySourceCaption" runat="server" AssociatedControlID="EnquirySource" Text="Source" /><asp:DropDownList ID="EnquirySource" runat="server" /></p>
    <p><asp:Label ID="LoggedByDepartmentsCaption" runat="server" AssociatedControlID="LoggedByDepartments" Text="Logged by department" /><asp:DropDownList ID="LoggedByDepartments" runat="server" /></p>
    <p><asp:Label ID="LoggedByGroupsCaption" runat="server" AssociatedControlID="LoggedByGroups" Text="Logged by group" /><asp:DropDownList ID="LoggedByGroups" runat="server" /></p>
    <p><asp:Label ID="LoggedByUsersCaption" runat="server" AssociatedControlID="LoggedByUsers" Text="Logged by user" /><asp:DropDownList ID="LoggedByUsers" runat="server" /></p>
    <p><asp:Label ID="ReferredToDepartmentsCaption" runat="server" AssociatedControlID="ReferredToDepartments" Text="With department" /><asp:DropDownList ID="ReferredToDepartments" runat="server" /></p>
    <p><asp:Label ID="ReferredToGroupsCaption" runat="server" AssociatedControlID="ReferredToGroups" Text="With group" /><asp:DropDownList ID="ReferredToGroups" runat="server" /></p>
    <p><asp:Label ID="ReferredToUsersCaption" runat="server" AssociatedControlID="ReferredToUsers" Text="With user" /><asp:DropDownList ID="ReferredToUsers" runat="server" /></p>
    <p><asp:Label ID="EverReferredToUsersCaption" runat="server" AssociatedControlID="EverReferredToUsers" Text="Ever referred to" /><asp:DropDownList ID="EverReferredToUsers" runat="server" /></p>
    <p><asp:Label ID="CategoriesCaption" runat="server" AssociatedControlID="Categories" Text="Category" /><asp:DropDownList ID="Categories" runat="server" /></p>
    <p><asp:Label ID="MediaOnlyCaption" runat="server" AssociatedControlID="MediaOnly" Text="Media only" /><asp:CheckBox ID="MediaOnly" runat="server" /></p>
    <p><asp:Label ID="TagsCaption" runat="server" AssociatedControlID="Tags" Text="Tag" /><asp:DropDownList ID="Tags" runat="server" /></p>
    <p><asp:Label ID="OrderByCaption" runat="server" AssociatedControlID="OrderBy" Text="Order by" /><asp:DropDownList ID="OrderBy" runat="server">
        <asp:ListItem Value="0">Received</asp:ListItem>
        <asp:ListItem Value="1">Deadline</asp:ListItem>
        <asp:ListItem Value="2">Id</asp:ListItem>
    </asp:DropDownList></p>
    <p><asp:Label ID="OrderByOrderCaption" runat="server" AssociatedControlID="OrderByOrder" Text="Order" /><asp:DropDownList ID="OrderByOrder" runat="server">
        <asp:ListItem Value="0">Ascending</asp:ListItem>
        <asp:ListItem Value="1">Descending</asp:ListItem>
    </asp:DropDownList></p>
    <p><asp:Button ID="SearchEnquiries" runat="server" Text="Search" OnClick="SearchEnquiriesClick" /></p>
    </div>
    <p><asp:Label ID="SearchResultMessage" runat="server" /></p>
    <ul id="PagingList" runat="server" class="paging">
        <li><asp:HyperLink ID="FirstLink" runat="server">First</asp:HyperLink></li>
        <li><asp:HyperLink ID="PreviousLink" runat="server">Previous</asp:HyperLink></li>
        <li><asp:Literal ID="PagingInfo" runat="server" /></li>
        <li><asp:HyperLink ID="NextLink" runat="server">Next</asp:HyperLink></li>
        <li><asp:HyperLink ID="LastLink" runat="server">Last</asp:HyperLink></li>
    </ul>
    <p><asp:HyperLink ID="ExcelLink" runat="server"><asp:Image ID="ExcelImage" runat="server" AlternateText="Export to Excel" /></asp:HyperLink></p>
    <asp:Repeater ID="EnquiriesList" runat="server" OnItemDataBound="EnquiriesListItemDataBound">
        <HeaderTemplate><table><tr><th>Id</th><th>Enquiry</th><th>Source</th><th>Received</th><th>Deadline</th><th>Department</th><th>Category</th><th>Status</th><th>With</th><th id="OptionsHeader" runat="server">Options</th></tr></HeaderTemplate>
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
            <td id="OptionsCell" runat="server"><asp:HyperLink ID="DeleteLink" runat="server">Delete</asp:HyperLink></td>
        </tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
