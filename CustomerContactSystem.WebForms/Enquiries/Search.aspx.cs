/*
 * Renders an enquiry search page whose filters live entirely in the query string. The search
 * button redirects to a URL built by GetQueryString, and each load reads those keys back into the
 * form controls and into an EnquirySearchQuery. When any parameter is present, matches are fetched
 * 20 at a time, and a row count drives the first, previous, next and last links. A 'view'
 * parameter switches to an export that writes the whole unpaged repeater as HTML. The item-bound
 * handler styles rows differently for screen and export, and rows use the header's client id,
 * which is recorded when the header binds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using CustomerContactSystem.Core.Model;
using CustomerContactSystem.Core.AppServices.Query;
using CustomerContactSystem.Core.Infrastructure.Utility;

namespace CustomerContactSystem.WebForms.Enquiries
{
    public partial class Search : BasePage
    {
        /// <summary>
        /// Rows per screen page, and also the total above which paging links appear.
        /// </summary>
        private const int PageSize = 20;
        /// <summary>
        /// Client id of the options header cell, recorded when the header item binds and copied
        /// into every row's options cell; it is empty until then.
        /// </summary>
        private string _optionsHeaderId = "";

        /// <summary>
        /// One-based page number taken from the 'page' key, or 1 when the key is absent; a value
        /// that is not an integer makes int.Parse throw.
        /// </summary>
        public int CurrentPage
        {
            get
            {
                if (Request.QueryString["page"] == null)
                    return 1;
                
                return int.Parse(Request.QueryString["page"]);
            }
        }

        protected void Page_Load (object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, true, string.Empty))
                return;

            // Any 'view' value, not only 'excel', selects the export branch.
            if (Request.QueryString["view"] != null)
            {
                // FindEnquiries also checks 'view', so here it binds every match without paging.
                FindEnquiries();
                // Clear drops whatever output is buffered so far, so the download holds only the
                // rendered table.
                Response.Clear();
		        Response.AddHeader("content-disposition", "attachment;filename=Enquiries.xls");
                Response.Charset = "";
                // HTML is sent with a spreadsheet content type and an attachment header, so the
                // browser saves it as Enquiries.xls.
                Response.ContentType = "application/vnd.ms-xls";
                System.IO.StringWriter stringWrite = new System.IO.StringWriter();
                HtmlTextWriter htmlWrite = new HtmlTextWriter(stringWrite);
                // Only the repeater is rendered; by this point its item handler has already hidden
                // the options column and added inline borders.
                EnquiriesList.RenderControl(htmlWrite);
                Response.Write(stringWrite.ToString());
                // End stops the page here, so the rest of the page is not appended to the file.
                Response.End();
            }
            else
            {
                // The lists are filled before SetValuesFromQueryString so saved selections can be
                // matched to their items; each 'any' entry is bound with the value '0', which
                // BuildCriteria later reads back as 0.
                GetClassifications();
                GetEnquirySources();
                GetDepartments();
                GetGroups();
                GetUsers();
                GetCategories();
                GetTags();
                
                SetValuesFromQueryString();

                // The export link repeats the current filters plus view=excel but omits 'page',
                // and the export branch ignores paging anyway, so it covers every match.
                ExcelLink.NavigateUrl = "~/Enquiries/Search.aspx?" + GetQueryString(true) + "&view=excel";
                CreateNewLink.NavigateUrl = "~/Enquiries/Create.aspx";

                // Any parameter, even 'page' alone, counts as a search; a first visit with no
                // parameters shows only the form.
                if (Request.QueryString.Count > 0)
                {
                    // Once results are shown, the search form gets the collapsed CSS class.
                    SearchForm.Attributes.Add("class", "search-form collapsed");
                    FindEnquiries();
                }
                else
                {
                    PagingList.Visible = false;
                    ExcelLink.Visible = false;
                }
            }
        }

        private void GetClassifications()
        {
            var classifications = EnquiryClassificationRepository.QueryOver().OrderBy(c => c.Classification).Asc.List();
            BindDropDownList(EnquiryClassification, classifications, "Classification", "Id", "--Any--", "0");
        }

        private void GetEnquirySources()
        {
            var sources = EnquirySourceRepository.QueryOver().OrderBy(s => s.SourceName).Asc.List();
            BindDropDownList(EnquirySource, sources, "SourceName", "Id", "--Any--", "0");
        }

        private void GetDepartments()
        {
            // One ordered query feeds both the logged-by and the referred-to department lists.
            var departments = DepartmentRepository.QueryOver().OrderBy(d => d.DepartmentName).Asc.List();

            BindDropDownList(LoggedByDepartments, departments, "DepartmentName", "Id", "--Any Department--", "0");
            BindDropDownList(ReferredToDepartments, departments, "DepartmentName", "Id", "--Any Department--", "0");
        }

        private void GetGroups()
        {
            var groups = UserGroupRepository.QueryOver().OrderBy(g => g.GroupName).Asc.List();

            BindDropDownList(LoggedByGroups, groups, "GroupName", "Id", "--Any Group--", "0");
            BindDropDownList(ReferredToGroups, groups, "GroupName", "Id", "--Any Group--", "0");
        }

        private void GetUsers()
        {
            // Users fill three lists: logged by, currently referred to and ever referred to.
            var users = UserRepository.QueryOver().OrderBy(u => u.DisplayName).Asc.List();

            BindDropDownList(LoggedByUsers, users, "DisplayName", "Id", "--Any User--", "0");
            BindDropDownList(ReferredToUsers, users, "DisplayName", "Id", "--Any User--", "0");
            BindDropDownList(EverReferredToUsers, users, "DisplayName", "Id", "--Any User--", "0");
        }

        private void GetCategories()
        {
            var categories = EnquiryCategoryRepository.QueryOver().OrderBy(c => c.CategoryName).Asc.List();
            BindDropDownList(Categories, categories, "CategoryName", "Id", "--Any--", "0");
        }

        private void GetTags()
        {
            var tags = TagRepository.QueryOver().OrderBy(t => t.TagName).Asc.List();
            BindDropDownList(Tags, tags, "TagName", "Id", "--Anything--", "0");
        }

        /// <summary>
        /// The postback only redirects, so every search becomes a GET URL that paging and export
        /// links can rebuild; 'page' is not included, so a new search starts on page 1.
        /// </summary>
        protected void SearchEnquiriesClick(object sender, EventArgs e)
        {
            Response.Redirect("~/Enquiries/Search.aspx?" + GetQueryString(true));
        }
        
        /// <summary>
        /// Returns the filter part of the URL without a leading '?'; with includeId false it begins
        /// with '&amp;ty=', which suits appending to the delete link. Slashes in dates become
        /// dashes, so dd/mm/yyyy is written as dd-mm-yyyy.
        /// </summary>
        private string GetQueryString (bool includeId)
        {
            var queryString = new System.Text.StringBuilder();

            if (includeId)
                queryString.Append("id=" + EnquiryId.Text);

            // SelectedItem is read on every list, so each list must hold at least one item.
            queryString.Append("&ty=" + EnquiryTypes.SelectedItem.Value);
            queryString.Append("&fysid=" + FixYourStreetId.Text);
            queryString.Append("&cl=" + EnquiryClassification.SelectedItem.Value);
            queryString.Append("&rf=" + ReceivedFromDate.Text.Replace("/", "-"));
            queryString.Append("&rt=" + ReceivedToDate.Text.Replace("/", "-"));
            queryString.Append("&df=" + DeadlineFrom.Text.Replace("/", "-"));
            queryString.Append("&dt=" + DeadlineTo.Text.Replace("/", "-"));
            queryString.Append("&st=" + EnquiryStatus.SelectedItem.Value);
            queryString.Append("&so=" + EnquirySource.SelectedItem.Value);
            queryString.Append("&ld=" + LoggedByDepartments.SelectedItem.Value);
            queryString.Append("&lg=" + LoggedByGroups.SelectedItem.Value);
            queryString.Append("&lu=" + LoggedByUsers.SelectedItem.Value);
            queryString.Append("&cwd=" + ReferredToDepartments.SelectedItem.Value);
            queryString.Append("&cwg=" + ReferredToGroups.SelectedItem.Value);
            queryString.Append("&cwu=" + ReferredToUsers.SelectedItem.Value);
            queryString.Append("&ert=" + EverReferredToUsers.SelectedItem.Value);
            queryString.Append("&ca=" + Categories.SelectedItem.Value);
            // The bool is written as the text True or False.
            queryString.Append("&mo=" + MediaOnly.Checked);
            queryString.Append("&tw=" + Tags.SelectedItem.Value);
            queryString.Append("&ob=" + OrderBy.SelectedItem.Value);
            queryString.Append("&obo=" + OrderByOrder.SelectedItem.Value);

            return queryString.ToString();
        }

        /// <summary>
        /// Counterpart of GetQueryString: each control is restored from the key it was written
        /// under, so the keys in the two methods must stay in step.
        /// </summary>
        private void SetValuesFromQueryString()
        {
            EnquiryId.Text = QueryStringOrEmpty("id");
            SetDropDownListIndexFromQueryStringValue(EnquiryTypes, "ty");
            FixYourStreetId.Text = QueryStringOrEmpty("fysid");
            SetDropDownListIndexFromQueryStringValue(EnquiryClassification, "cl");
            ReceivedFromDate.Text = QueryStringOrEmptyDate("rf");
            ReceivedToDate.Text = QueryStringOrEmptyDate("rt");
            DeadlineFrom.Text = QueryStringOrEmptyDate("df");
            DeadlineTo.Text = QueryStringOrEmptyDate("dt");
            SetDropDownListIndexFromQueryStringValue(EnquiryStatus, "st");
            SetDropDownListIndexFromQueryStringValue(EnquirySource, "so");
            SetDropDownListIndexFromQueryStringValue(LoggedByDepartments, "ld");
            SetDropDownListIndexFromQueryStringValue(LoggedByGroups, "lg");
            SetDropDownListIndexFromQueryStringValue(LoggedByUsers, "lu");
            SetDropDownListIndexFromQueryStringValue(ReferredToDepartments, "cwd");
            SetDropDownListIndexFromQueryStringValue(ReferredToGroups, "cwg");
            SetDropDownListIndexFromQueryStringValue(ReferredToUsers, "cwu");
            SetDropDownListIndexFromQueryStringValue(EverReferredToUsers, "ert");
            SetDropDownListIndexFromQueryStringValue(Categories, "ca");
            MediaOnly.Checked = QueryStringOrFalse("mo");
            SetDropDownListIndexFromQueryStringValue(Tags, "tw");
            SetDropDownListIndexFromQueryStringValue(OrderBy, "ob");
            SetDropDownListIndexFromQueryStringValue(OrderByOrder, "obo");
        }
        
        /// <summary>
        /// Turns the URL into an EnquirySearchQuery, gets an executable QueryOver on the current
        /// NHibernate session and binds the repeater, which triggers EnquiriesListItemDataBound for
        /// each row.
        /// </summary>
        private void FindEnquiries ()
        {
            var criteria = BuildCriteria();
            var query = criteria.Result().GetExecutableQueryOver(Global.SessionFactory.GetCurrentSession());

            if (Request.QueryString["view"] == null) // in other words not an excel file
            {
                // For example, page 3 skips (3 - 1) * 20 = 40 rows and takes the next 20.
                EnquiriesList.DataSource = query.Skip((CurrentPage - 1) * PageSize).Take(PageSize).List();
                // The total comes from the same criteria turned into a row-count query, so it
                // counts every match rather than only the 20 rows taken.
                var totalRecords = CriteriaTransformer.TransformToRowCount(query.UnderlyingCriteria).UniqueResult<int>();
                SetupPaging(totalRecords);
            }
            else
            {
                // The export takes every match without paging.
                EnquiriesList.DataSource = query.List();
            }

            EnquiriesList.DataBind();
        }

        private EnquirySearchQuery BuildCriteria ()
        {
            // Each key matches one that GetQueryString writes, for example 'cwu' fills
            // CurrentlyReferredToId. Ascending is true only when 'obo' reads as 0, so any other
            // value sorts descending.
            var criteria = new EnquirySearchQuery
            {
                EnquiryId = QueryStringOrZero("id"),
                EnquiryTypeId = QueryStringOrZero("ty"),
                FixYourStreetId = QueryStringOrZero("fysid"),
                ClassificationId = QueryStringOrZero("cl"),
                ReceivedFrom = QueryStringOrMinDate("rf"),
                ReceivedTo = QueryStringOrMinDate("rt"),
                DeadlineFrom = QueryStringOrMinDate("df"),
                DeadlineTo = QueryStringOrMinDate("dt"),
                EnquiryStatusId = QueryStringOrZero("st"),
                EnquirySourceId = QueryStringOrZero("so"),
                LoggedByUserId = QueryStringOrZero("lu"),
                LoggedByDepartmentId = QueryStringOrZero("ld"),
                LoggedByGroupId = QueryStringOrZero("lg"),
                CurrentlyReferredToId = QueryStringOrZero("cwu"),
                CurrentlyReferredToDepartmentId = QueryStringOrZero("cwd"),
                CurrentlyReferredToGroupId = QueryStringOrZero("cwg"),
                EverReferredToId = QueryStringOrZero("ert"),
                CategoryId = QueryStringOrZero("ca"),
                MediaOnly = QueryStringOrFalse("mo"),
                TagId = QueryStringOrZero("tw"),
                OrderBy = QueryStringOrZero("ob"),
                Ascending = (QueryStringOrZero("obo") == 0)
            };

            // The ever-referred-to filter becomes a list of enquiry ids, one per matching referral
            // row, so an enquiry referred to that user twice appears twice; if no referral
            // matches, the list is empty.
            if (criteria.EverReferredToId > 0)
            {
                criteria.EnquiryIds = EnquiryReferralRepository
                                .QueryOver()
                                .Where(r => r.ReferredTo.Id == criteria.EverReferredToId)
                                .Select(r => r.Enquiry.Id)
                                .List<int>()
                                .ToList();
            }

            return criteria;
        }

        /// <summary>
        /// There are three cases. With no matches, a message is shown and both paging and the
        /// export link are hidden. With up to 20 matches, only paging is hidden. With more than 20,
        /// the paging links are built.
        /// </summary>
        private void SetupPaging(int totalRecords)
        {
            if (totalRecords == 0)
            {
                SearchResultMessage.Text = "No Enquiries Found!";
                PagingList.Visible = false;
                ExcelLink.Visible = false;
            }
            else if (totalRecords <= PageSize)
            {
                PagingList.Visible = false;
            }
            else
            {
                // For example, 45 records give Ceiling(2.25) = 3 pages.
                var numberPages = (int)Math.Ceiling(totalRecords / (double)PageSize);
                // Previous and next are kept within 1 to numberPages, so on page 1 Previous points
                // to 1, and on the last page Next points to the last page.
                var previousPage = this.CurrentPage - 1;

                if (previousPage < 1)
                {
                    previousPage = 1;
                }
                var nextPage = this.CurrentPage + 1;
                
                if (nextPage > numberPages)
                {
                    nextPage = numberPages;
                }

                // The first-page link leaves out 'page', which CurrentPage reads as 1.
                this.FirstLink.NavigateUrl = "~/Enquiries/Search.aspx?" + GetQueryString(true);
                this.PreviousLink.NavigateUrl = "~/Enquiries/Search.aspx?" + GetQueryString(true) + "&page=" + previousPage;
                this.NextLink.NavigateUrl = "~/Enquiries/Search.aspx?" + GetQueryString(true) + "&page=" + nextPage;
                this.LastLink.NavigateUrl = "~/Enquiries/Search.aspx?" + GetQueryString(true) + "&page=" + numberPages;
                
                // For example: Page 2 of 3 (45 enquiries).
                this.PagingInfo.Text = "Page " + this.CurrentPage + " of " + numberPages + " (" + totalRecords + " enquiries)";
            }
        }

        /// <summary>
        /// Runs once for each repeater item. The header binds before the items, so _optionsHeaderId
        /// is set before any row reads it.
        /// </summary>
        protected void EnquiriesListItemDataBound (object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Header)
            {
                var optionsHeader = (HtmlTableCell)e.Item.FindControl("OptionsHeader");
                _optionsHeaderId = optionsHeader.ClientID;
                
                // The export hides the options header, matching the options cells it hides in each
                // row.
                if (Request.QueryString["view"] != null)
                    optionsHeader.Visible = false;
            }
            
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // DataItem is one Enquiry from the list that FindEnquiries bound.
                var enquiry = (CustomerContactSystem.Core.Model.Enquiry)e.Item.DataItem;
                var enquiryRow = (HtmlTableRow)e.Item.FindControl("EnquiryRow");
                var idCell = (HtmlTableCell)e.Item.FindControl("CcIdCell");
                var enquiryCell = (HtmlTableCell)e.Item.FindControl("EnquiryCell");
                var sourceCell = (HtmlTableCell)e.Item.FindControl("SourceCell");
                var receivedCell = (HtmlTableCell)e.Item.FindControl("ReceivedCell");
                var deadlineCell = (HtmlTableCell)e.Item.FindControl("DeadlineCell");
                var departmentCell = (HtmlTableCell)e.Item.FindControl("DepartmentCell");
                var categoryCell = (HtmlTableCell)e.Item.FindControl("CategoryCell");
                var statusCell = (HtmlTableCell)e.Item.FindControl("StatusCell");
                var withCell = (HtmlTableCell)e.Item.FindControl("WithCell");
                var enquiryLink = (HyperLink)e.Item.FindControl("EnquiryLink");
                var enquiryDetail = (Literal)e.Item.FindControl("EnquiryDetail");
                var optionsCell = (HtmlTableCell)e.Item.FindControl("OptionsCell");
                var deleteLink = (HyperLink)e.Item.FindControl("DeleteLink");

                // The detail is prefixed with the customer's name and address, or with 'Anon:'
                // when there is no customer, and HtmlStripped is then applied to the combined
                // text.
                var detail = "Anon:";

                if (enquiry.Customer != null)
                    detail = enquiry.Customer.FullName + ", " + enquiry.Customer.AddressLine + ":";

                detail += enquiry.EnquiryDetail;
                detail = detail.HtmlStripped();

                // In the export, the full detail is shown as plain text instead of a link, and
                // each cell gets an inline border, since the file carries no site stylesheet.
                if (Request.QueryString["view"] != null)
                {
                    optionsCell.Visible = false;
                    // add styles;
                    idCell.Attributes.Add("style", "vertical-align:top;border: 1px solid #000;");
                    enquiryCell.Attributes.Add("style", "vertical-align:top;border: 1px solid #000;");
                    enquiryDetail.Text = detail;
                    enquiryLink.Visible = false;

                    sourceCell.Attributes.Add("style", "vertical-align:top;border: 1px solid #000;");
                    receivedCell.Attributes.Add("style", "vertical-align:top;border: 1px solid #000;");
                    deadlineCell.Attributes.Add("style", "vertical-align:top;border: 1px solid #000;");
                    departmentCell.Attributes.Add("style", "vertical-align:top;border: 1px solid #000;");
                    categoryCell.Attributes.Add("style", "vertical-align:top;border: 1px solid #000;");
                    statusCell.Attributes.Add("style", "vertical-align:top;border: 1px solid #000;");
                    withCell.Attributes.Add("style", "vertical-align:top;border: 1px solid #000;");

                    // single out confidential enquiries
                    if (enquiry.IsConfidential)
                    {
                        // Confidential enquiries replace the detail set above with a notice.
                        enquiryDetail.Text = "Confidential enquiry. Access only to those involved or admin users!";
                    }
                    
                }
                else
                {
                    // An enquiry is overdue when its deadline has passed and it has no closure; a
                    // rep-made overdue row gets a combined tooltip instead of the plain rep one.
                    if (enquiry.Deadline < DateTime.Now && enquiry.Closure == null)
                    {
                        enquiryRow.Attributes.Add("class", "overdue");
                        enquiryRow.Attributes.Add("title", (enquiry.Rep != null) ? "Made by respresentative - Overdue!" : "Overdue!");
                    }
                    else if (enquiry.Rep != null)
                    {
                        enquiryRow.Attributes.Add("title", "Made by respresentative");
                    }

                    // Trim it to feet on the screen!
                    if (detail.Length > 30) { detail = detail.Substring(0,29) + "..."; }

                    // Detail longer than 30 characters is cut to its first 29 plus '...', so 40
                    // characters become 32.
                    enquiryLink.Text = detail;
                    enquiryLink.NavigateUrl = "~/Enquiries/View.aspx?id=" + enquiry.Id;

                    // This runs after the overdue attributes and sets the same keys, so a
                    // confidential overdue row ends with the class 'confidential' and the
                    // confidential tooltip.
                    if (enquiry.IsConfidential)
                    {
                        enquiryRow.Attributes.Add("class", "confidential");
                        enquiryRow.Attributes.Add("title", "Confidential enquiry. Access only to those involved or admin users!");
                        enquiryLink.Text = "Confidential";
                    }

                    // The 'header' attribute links each options cell to the header cell id
                    // recorded when the header bound.
                    optionsCell.Attributes.Add("header", this._optionsHeaderId);

                    // Only enquiries whose FixYourStreetId is 0 get a delete link; it carries
                    // from=search and the current filters without the id, and
                    // GetQueryString(false) supplies the leading '&'.
                    if (enquiry.FixYourStreetId == 0)
                        deleteLink.NavigateUrl = "~/Enquiries/Delete.aspx?id=" + enquiry.Id + "&from=search" + GetQueryString(false);
                    else
                        deleteLink.Visible = false;
                }
                
            }
        }
    }
}
