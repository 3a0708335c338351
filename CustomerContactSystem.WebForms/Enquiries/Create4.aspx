<%@ Page Title="New Enquiry: Finish" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Create4.aspx.cs" Inherits="CustomerContactSystem.WebForms.Enquiries.Create4" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>New Enquiry: Finish</h2>
    <p><asp:Label ID="FinishCreateResult" runat="server" CssClass="error" /></p>
    <p>Department: <asp:Literal ID="DepartmentName" runat="server" /></p>
    <p><asp:Label ID="CategoriesCaption" runat="server" AssociatedControlID="Categories" Text="Category" /><asp:DropDownList ID="Categories" runat="server" /></p>
    <div id="ReferralForm" runat="server">
    <p><asp:Label ID="RefereesCaption" runat="server" AssociatedControlID="Referees" Text="Refer to" /><asp:DropDownList ID="Referees" runat="server" /></p>
    </div>
    <div id="ResponseForm" runat="server">
    <p><asp:Label ID="CustomerWasAnsweredCaption" runat="server" AssociatedControlID="CustomerWasAnswered" Text="Customer contacted" /><asp:DropDownList ID="CustomerWasAnswered" runat="server">
        <asp:ListItem Value="0">Not contacted</asp:ListItem><asp:ListItem Value="1">By telephone</asp:ListItem><asp:ListItem Value="2">By email</asp:ListItem><asp:ListItem Value="3">By letter</asp:ListItem><asp:ListItem Value="4">In person</asp:ListItem>
    </asp:DropDownList></p>
    <p><asp:Label ID="EnquiryResponseCaption" runat="server" AssociatedControlID="EnquiryResponse" Text="Response" /><asp:TextBox ID="EnquiryResponse" runat="server" TextMode="MultiLine" /></p>
    </div>
    <p><asp:Button ID="FinishCreateEnquiry" runat="server" Text="Finish" OnClick="FinishCreateEnquiryClick" /></p>
</asp:Content>
