namespace CustomerContactSystem.WebForms.Enquiries
{
    public partial class Search
    {
        protected global::System.Web.UI.WebControls.HyperLink CreateNewLink;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl SearchForm;
        protected global::System.Web.UI.WebControls.Label EnquiryTypesCaption;
        protected global::System.Web.UI.WebControls.DropDownList EnquiryTypes;
        protected global::System.Web.UI.WebControls.Label EnquiryIdCaption;
        protected global::System.Web.UI.WebControls.TextBox EnquiryId;
        protected global::System.Web.UI.WebControls.Label FixYourStreetIdCaption;
        protected global::System.Web.UI.WebControls.TextBox FixYourStreetId;
        protected global::System.Web.UI.WebControls.Label EnquiryClassificationCaption;
        protected global::System.Web.UI.WebControls.DropDownList EnquiryClassification;
        protected global::System.Web.UI.WebControls.Label ReceivedFromDateCaption;
        protected global::System.Web.UI.WebControls.TextBox ReceivedFromDate;
        protected global::System.Web.UI.WebControls.Label ReceivedToDateCaption;
        protected global::System.Web.UI.WebControls.TextBox ReceivedToDate;
        protected global::System.Web.UI.WebControls.Label DeadlineFromCaption;
        protected global::System.Web.UI.WebControls.TextBox DeadlineFrom;
        protected global::System.Web.UI.WebControls.Label DeadlineToCaption;
        protected global::System.Web.UI.WebControls.TextBox DeadlineTo;
        protected global::System.Web.UI.WebControls.Label EnquiryStatusCaption;
        protected global::System.Web.UI.WebControls.DropDownList EnquiryStatus;
        protected global::System.Web.UI.WebControls.Label EnquirySourceCaption;
        protected global::System.Web.UI.WebControls.DropDownList EnquirySource;
        protected global::System.Web.UI.WebControls.Label LoggedByDepartmentsCaption;
        protected global::System.Web.UI.WebControls.DropDownList LoggedByDepartments;
        protected global::System.Web.UI.WebControls.Label LoggedByGroupsCaption;
        protected global::System.Web.UI.WebControls.DropDownList LoggedByGroups;
        protected global::System.Web.UI.WebControls.Label LoggedByUsersCaption;
        protected global::System.Web.UI.WebControls.DropDownList LoggedByUsers;
        protected global::System.Web.UI.WebControls.Label ReferredToDepartmentsCaption;
        protected global::System.Web.UI.WebControls.DropDownList ReferredToDepartments;
        protected global::System.Web.UI.WebControls.Label ReferredToGroupsCaption;
        protected global::System.Web.UI.WebControls.DropDownList ReferredToGroups;
        protected global::System.Web.UI.WebControls.Label ReferredToUsersCaption;
        protected global::System.Web.UI.WebControls.DropDownList ReferredToUsers;
        protected global::System.Web.UI.WebControls.Label EverReferredToUsersCaption;
        protected global::System.Web.UI.WebControls.DropDownList EverReferredToUsers;
        protected global::System.Web.UI.WebControls.Label CategoriesCaption;
        protected global::System.Web.UI.WebControls.DropDownList Categories;
        protected global::System.Web.UI.WebControls.Label MediaOnlyCaption;
        protected global::System.Web.UI.WebControls.CheckBox MediaOnly;
        protected global::System.Web.UI.WebControls.Label TagsCaption;
        protected global::System.Web.UI.WebControls.DropDownList Tags;
        protected global::System.Web.UI.WebControls.Label OrderByCaption;
        protected global::System.Web.UI.WebControls.DropDownList OrderBy;
        protected global::System.Web.UI.WebControls.Label OrderByOrderCaption;
        protected global::System.Web.UI.WebControls.DropDownList OrderByOrder;
        protected global::System.Web.UI.WebControls.Button SearchEnquiries;
        protected global::System.Web.UI.WebControls.Label SearchResultMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PagingList;
        protected global::System.Web.UI.WebControls.HyperLink FirstLink;
        protected global::System.Web.UI.WebControls.HyperLink PreviousLink;
        protected global::System.Web.UI.WebControls.Literal PagingInfo;
        protected global::System.Web.UI.WebControls.HyperLink NextLink;
        protected global::System.Web.UI.WebControls.HyperLink LastLink;
        protected global::System.Web.UI.WebControls.HyperLink ExcelLink;
        protected global::System.Web.UI.WebControls.Image ExcelImage;
        protected global::System.Web.UI.WebControls.Repeater EnquiriesList;
    }
}
