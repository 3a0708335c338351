<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="EnquiriesMenu.ascx.cs" Inherits="CustomerContactSystem.WebForms.SubMenus.EnquiriesMenu" %>
<ul class="SubMenu">
    <li><asp:HyperLink runat="server" NavigateUrl="~/Enquiries/Create.aspx">New Enquiry</asp:HyperLink></li>
    <li><asp:HyperLink ID="SearchEnquiriesLink" runat="server" NavigateUrl="~/Enquiries/Search.aspx">Search Enquiries</asp:HyperLink></li>
    <li><asp:HyperLink ID="MyEnquiriesLink" runat="server">My Enquiries</asp:HyperLink></li>
</ul>
