/*
 * Runs a customer search whose filters live entirely in the query string. The search button only
 * redirects to a URL built from the form, and Page_Load then refills the form and runs the search
 * from that URL. FindCustomers builds one NHibernate query and binds it to the CustomerList
 * repeater. Without a "view" parameter the results are paged with a row count. With one, all rows
 * are rendered as table markup and sent as a spreadsheet download. CustomerListItemDataBound
 * styles each row for whichever of those two outputs is being produced.
 */
using System;
using System.IO;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CustomerContactSystem.Core.Model;
using NHibernate;
using NHibernate.Criterion;

namespace CustomerContactSystem.WebForms.Customers
{
    public partial class Search : BasePage
    {
        /// <summary>
        /// Rows per page, used both for the Skip/Take window and for the page count in SetupPaging.
        /// </summary>
        private const int PageSize = 20;

        /// <summary>
        /// One-based page number taken from "page", or 1 when the parameter is absent; int.Parse
        /// throws on a non-numeric value and the result is not range-checked here.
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

        protected void Page_Load(object sender, EventArgs e)
        {
            // When the BasePage check fails, the method stops before any searching or rendering.
            if (!IsValidPageRequest(true, true, "")) return;

            // Any value of "view" selects the export path; the link built below uses view=excel.
            if (Request.QueryString["view"] != null)
            {
                // Because "view" is set, FindCustomers binds every matching row rather than one
                // page.
                FindCustomers();

                // Clearing the buffered output means the download contains only the repeater
                // markup written below, served under a spreadsheet content type as Customers.xls.
                Response.Clear();
                Response.AddHeader("content-disposition", "attachment;filename=Customers.xls");
                Response.Charset = "";
                Response.ContentType = "application/vnd.ms-xls";

                var stringWrite = new StringWriter();
                var htmlWrite = new HtmlTextWriter(stringWrite);
                // Only the repeater is rendered, into a string, and Response.End stops the request
                // so no normal page markup follows it.
                CustomerList.RenderControl(htmlWrite);
                Response.Write(stringWrite.ToString());
                Response.End();
                return;
            }

            // The text boxes must be filled before GetQueryString reads them, or the Excel and
            // create links would lose the current filters.
            SetValuesFromQueryString();

            ExcelLink.NavigateUrl = "~/Customers/Search.aspx?" + GetQueryString() + "&view=excel";
            CreateNewLink.NavigateUrl = "~/Customers/Create.aspx?" + GetQueryString();

            FindCustomers();

            // Any parameter at all, such as one arriving from a search redirect, shows the search
            // form collapsed.
            if (Request.QueryString.Count > 0)
                SearchForm.Attributes.Add("class", "search-form collapsed");
        }

        private void SetValuesFromQueryString()
        {
            FirstName.Text = QueryStringOrEmpty("firstname");
            SecondName.Text = QueryStringOrEmpty("secondname");
            Address.Text = QueryStringOrEmpty("address");
            ContactableOnly.Checked = QueryStringOrFalse("contactable");
        }

        /// <summary>
        /// Only non-empty filters are added, and they are combined with AND, each as a contains
        /// match on the lowercased term; for example, firstname=Jo and address=Hill give FirstName
        /// like '%jo%' and Address1 like '%hill%'.
        /// </summary>
        private void FindCustomers()
        {
            var query = CustomerRepository.QueryOver();

            if (QueryStringOrEmpty("firstname").Length > 0)
                query = query.WhereRestrictionOn(c => c.FirstName).IsLike(QueryStringOrEmpty("firstname").ToLower(), MatchMode.Anywhere);
            if (QueryStringOrEmpty("secondname").Length > 0)
                query = query.WhereRestrictionOn(c => c.SecondName).IsLike(QueryStringOrEmpty("secondname").ToLower(), MatchMode.Anywhere);
            if (QueryStringOrEmpty("address").Length > 0)
                query = query.WhereRestrictionOn(c => c.Address1).IsLike(QueryStringOrEmpty("address").ToLower(), MatchMode.Anywhere);
            if (QueryStringOrFalse("contactable"))
                query = query.Where(c => c.CanBeContactedForFeedback);

            // Sorting by second name then first name gives each page a fixed place in the order.
            query = query.OrderBy(c => c.SecondName).Asc.ThenBy(c => c.FirstName).Asc;

            if (Request.QueryString["view"] == null)
            {
                // On page 3, for example, 40 rows are skipped and the next 20 are taken.
                CustomerList.DataSource = query.Skip((CurrentPage - 1) * PageSize).Take(PageSize).List();

                // The total passed to SetupPaging comes from a row-count query derived from the
                // same criteria.
                var totalRows = CriteriaTransformer.TransformToRowCount(query.UnderlyingCriteria).UniqueResult<int>();
                SetupPaging(totalRows);
            }
            else
            {
                CustomerList.DataSource = query.List();
            }

            // Binding raises CustomerListItemDataBound for the header and for each row.
            CustomerList.DataBind();
        }

        /// <summary>
        /// Builds the parameters from the controls rather than from Request, URL-encoding the text;
        /// for example, "Ann Marie" becomes firstname=Ann+Marie, and the checkbox is written as
        /// True or False.
        /// </summary>
        private string GetQueryString()
        {
            var returnString = new StringBuilder();

            returnString.Append("firstname=" + Server.UrlEncode(FirstName.Text));
            returnString.Append("&secondname=" + Server.UrlEncode(SecondName.Text));
            returnString.Append("&address=" + Server.UrlEncode(Address.Text));
            returnString.Append("&contactable=" + ContactableOnly.Checked);

            return returnString.ToString();
        }

        /// <summary>
        /// With zero records only the message is set, and with 20 or fewer the pager is hidden;
        /// otherwise, 45 records give ceil(2.25) = 3 pages, and previous/next are clamped into
        /// 1..3, so page 1 links to 1 and 2.
        /// </summary>
        private void SetupPaging(int totalRecords)
        {
            if (totalRecords == 0)
            {
                SearchResultMessage.Text = "No Customers Found!";
                return;
            }

            if (totalRecords <= PageSize)
            {
                PagingList.Visible = false;
                return;
            }

            var totalPages = (int)Math.Ceiling((totalRecords / (double)PageSize));

            int previousPage = CurrentPage - 1;
            int nextPage = CurrentPage + 1;

            if (previousPage < 1) previousPage = 1;
            if (nextPage > totalPages) nextPage = totalPages;

            // The first-page link has no page parameter, which CurrentPage reads as 1.
            FirstLink.NavigateUrl = "~/Customers/Search.aspx?" + GetQueryString();
            PreviousLink.NavigateUrl = "~/Customers/Search.aspx?" + GetQueryString() + "&page=" + previousPage;
            NextLink.NavigateUrl = "~/Customers/Search.aspx?" + GetQueryString() + "&page=" + nextPage;
            LastLink.NavigateUrl = "~/Customers/Search.aspx?" + GetQueryString() + "&page=" + totalPages;

            PagingInfo.Text = "Page " + CurrentPage + " of " + totalPages + " (" + totalRecords + " customers)";
        }

        /// <summary>
        /// Redirecting makes the search a GET, so the results, paging and export all come from the
        /// URL.
        /// </summary>
        protected void SearchCustomersClick(object sender, EventArgs e)
        {
            Response.Redirect("~/Customers/Search.aspx?" + GetQueryString());
        }

        /// <summary>
        /// Holds the header cell's client id from the header's binding so that the later item rows
        /// in the same request can reference it.
        /// </summary>
        private string _optionsHeaderId = "";
        protected void CustomerListItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if(e.Item.ItemType == ListItemType.Header)
            {
                var header = (HtmlTableCell)e.Item.FindControl("OptionsHeader");
                _optionsHeaderId = header.ClientID;

                if(Request.QueryString["view"] != null)
                    header.Visible = false;
            }

            // Footers, separators and any other item types get no per-customer setup.
            if (e.Item.ItemType != ListItemType.Item && e.Item.ItemType != ListItemType.AlternatingItem)
                return;

            var customer = (Customer)e.Item.DataItem;

            var nameCell = (HtmlTableCell)e.Item.FindControl("NameCell");
            var addressCell = (HtmlTableCell)e.Item.FindControl("AddressCell");
            var contactableCell = (HtmlTableCell)e.Item.FindControl("ContactableCell");
            var optionsCell = (HtmlTableCell)e.Item.FindControl("OptionsCell");
            var createNewEnquiry = (HyperLink)e.Item.FindControl("UseInNewEnquiryLink");
            var viewEnquiries = (HyperLink)e.Item.FindControl("ViewEnquiriesLink");
            var editCustomer = (HyperLink)e.Item.FindControl("EditCustomerLink");

            // In the export the borders go inline on each cell, because only the repeater's own
            // markup is written out.
            if (Request.QueryString["view"] != null)
            {
                optionsCell.Visible = false;

                nameCell.Attributes.Add("style", "vertical-align:top;border: 1px solid #000;");
                addressCell.Attributes.Add("style", "vertical-align:top;border: 1px solid #000;");
                contactableCell.Attributes.Add("style", "vertical-align:top;border: 1px solid #000;");
            }
            else
            {
                optionsCell.Attributes.Add("header", _optionsHeaderId);

                createNewEnquiry.NavigateUrl = "~/Enquiries/Create2.aspx?customer=" + customer.Id;
                viewEnquiries.NavigateUrl = "~/Enquiries/Customers/Enquiries.aspx?customerid=" + customer.Id;
                // The edit link carries the current search parameters along with the customer id.
                editCustomer.NavigateUrl = "~/Customers/Edit.aspx?id=" + customer.Id + "&" + GetQueryString();
            }
        }
    }
}
