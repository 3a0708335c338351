/*
 * Moves an enquiry to a different customer over several requests. A plain request shows the
 * enquiry's current customer and a search form. Pressing search redirects back here with the terms
 * in the query string, and any query string with more keys than the id runs the search and lists
 * matching customers. Each result links back here with a changeto parameter, which makes Page_Load
 * apply the change, save the enquiry and redirect to its view page instead of rendering.
 */
using System;
using System.Linq;
using System.Web.UI.WebControls;
using NHibernate.Criterion;
using System.Text;

namespace CustomerContactSystem.WebForms.Enquiries.Customers
{
    public partial class Change : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, true, "id"))
            {
                return;
            }

            // The changeto branch runs before any display work, so a successful pick from the
            // result list never renders this page.
            if (Request.QueryString["changeto"] != null)
            {
                ChangeCustomer();
                return;
            }

            EnquiryIdCaption.Text = Request.QueryString["id"];
            EnquiryIdCaption.NavigateUrl = "~/Enquiries/View.aspx?id=" + Request.QueryString["id"];

            GetCustomer();
            SetValuesFromQueryString();
            // The create link carries the same id and search terms to the new-customer page.
            CreateNewLink.NavigateUrl = "~/Customers/Create.aspx?" + GetQueryString();

            // The id alone gives a count of 1. A search always sends id plus three terms, even
            // blank ones, so ?id=5&firstname=&secondname=smith&address= counts 4 and searches for
            // SecondName containing smith.
            if (Request.QueryString.Count > 1)
            {
                SearchForm.Attributes.Add("class", "search-form collapsed");
                FindCustomers();
            }
        }

        private void ChangeCustomer()
        {
            int newCustomerId = int.Parse(Request.QueryString["changeto"]);
            var newCustomer = CustomerRepository.GetById(newCustomerId);

            int enquiryId = int.Parse(Request.QueryString["id"]);
            var enquiry = EnquiryRepository.GetById(enquiryId);
            if (enquiry == null)
            {
                // For an unknown enquiry nothing changes, and because Page_Load then returns, the
                // page renders with its captions unfilled.
                return;
            }

            enquiry.ChangeCustomer(LoggedUser.DisplayName, newCustomer);

            EnquiryRepository.Update(enquiry);

            Response.Redirect("~/Enquiries/View.aspx?id=" + enquiry.Id);
        }

        private void GetCustomer()
        {
            int enquiryId = int.Parse(Request.QueryString["id"]);
            var enquiry = EnquiryRepository.GetById(enquiryId);
            if (enquiry == null || enquiry.Customer == null)
            {
                return;
            }

            var customer = enquiry.Customer;

            // The text is HTML-encoded because a Literal writes it into the page unescaped.
            CurrentCustomer.Text = Server.HtmlEncode(customer.FullName + ", " + customer.AddressLine);
        }

        private void SetValuesFromQueryString()
        {
            FirstName.Text = QueryStringOrEmpty("firstname");
            SecondName.Text = QueryStringOrEmpty("secondname");
            Address.Text = QueryStringOrEmpty("address");
        }

        private void FindCustomers()
        {
            var query = CustomerRepository.QueryOver();

            // Each non-empty term adds one substring filter, and the filters are combined with
            // AND. If all three terms are empty, every customer is listed.
            if (QueryStringOrEmpty("firstname").Length > 0)
            {
                query = query.WhereRestrictionOn(c => c.FirstName).IsLike(QueryStringOrEmpty("firstname").ToLower(), MatchMode.Anywhere);
            }

            if (QueryStringOrEmpty("secondname").Length > 0)
            {
                query = query.WhereRestrictionOn(c => c.SecondName).IsLike(QueryStringOrEmpty("secondname").ToLower(), MatchMode.Anywhere);
            }

            if (QueryStringOrEmpty("address").Length > 0)
            {
                query = query.WhereRestrictionOn(c => c.Address1).IsLike(QueryStringOrEmpty("address").ToLower(), MatchMode.Anywhere);                
            }

            query = query.OrderBy(c => c.SecondName).Asc.ThenBy(c => c.FirstName).Asc;

            CustomerList.DataSource = query.List();
            CustomerList.DataBind();
        }

        protected void SearchCustomersClick(object sender, EventArgs e)
        {
            IsValidPageRequest(true, false, "id");

            // The redirect turns the postback into a GET whose query string drives the search in
            // Page_Load.
            Response.Redirect("~/Enquiries/Customers/Change.aspx?" + GetQueryString());
        }

        private string GetQueryString()
        {
            var querystring = new StringBuilder();
            querystring.Append("id=" + Request.QueryString["id"]);
            // The search text is URL-encoded so characters such as & or spaces cannot split the
            // query string; the id is copied as received.
            querystring.Append("&firstname=" + Server.UrlEncode(FirstName.Text));
            querystring.Append("&secondname=" + Server.UrlEncode(SecondName.Text));
            querystring.Append("&address=" + Server.UrlEncode(Address.Text));

            return querystring.ToString();
        }

        protected void CustomerListItemDataBound(Object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType != ListItemType.Item && e.Item.ItemType != ListItemType.AlternatingItem)
            {
                return;
            }

            Core.Model.Customer customer = (Core.Model.Customer)e.Item.DataItem;
            HyperLink UseInCurrentEnquiryLink = (HyperLink)e.Item.FindControl("UseInCurrentEnquiryLink");
            UseInCurrentEnquiryLink.NavigateUrl = "~/Enquiries/Customers/Change.aspx?id=" + Request.QueryString["id"] + "&changeto=" + customer.Id;
        }
    }
}
