/*
 * Edits one customer, chosen by the "id" query value. On load the text boxes and check boxes are
 * filled from the stored customer. On save the same customer is loaded again, given the form
 * values, checked with IsValidObject and updated. The firstname, secondname, address and
 * contactable query values hold the search the user came from, and they are rebuilt into the link
 * or redirect back to the customer search page. That link ends with a fragment holding the
 * customer id.
 */
using CustomerContactSystem.Core.Model;
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CustomerContactSystem.WebForms.Customers
{
    public class Edit : BasePage
    {
        protected HyperLink ReturnToSearchLink;
        protected Label FirstNameCaption;
        protected TextBox FirstName;
        protected Label SecondNameCaption;
        protected TextBox SecondName;
        protected Label Address1Caption;
        protected TextBox Address1;
        protected Label Address2Caption;
        protected TextBox Address2;
        protected Label Address3Caption;
        protected TextBox Address3;
        protected Label Address4Caption;
        protected TextBox Address4;
        protected Label Address5Caption;
        protected TextBox Address5;
        protected Label EmailCaption;
        protected TextBox Email;
        protected Label PhoneCaption;
        protected TextBox Phone;
        protected Label FaxCaption;
        protected TextBox Fax;
        protected Label ContactableCaption;
        protected CheckBox Contactable;
        protected Label FlaggedCaption;
        protected CheckBox Flagged;
        protected Button SaveCustomer;
        protected Label SaveCustomerResultMessage;

        // query string passed to return to search
        public string FirstNameQry { get { return Request.QueryString["firstname"] ?? ""; } }
        /// <summary>
        /// As with FirstNameQry, a missing value becomes an empty string, so UrlEncode never gets
        /// null.
        /// </summary>
        public string SecondNameQry { get { return Request.QueryString["secondname"] ?? ""; } }
        public string AddressQry { get { return Request.QueryString["address"] ?? ""; } }
        /// <summary>
        /// A missing "contactable" value gives false. Any present value other than "true" or
        /// "false" (any case) makes Boolean.Parse throw.
        /// </summary>
        public bool ContactableOnlyQry { get { return Request.QueryString["contactable"] != null && Boolean.Parse(Request.QueryString["contactable"]); } }

        protected void Page_Load(object sender, EventArgs e)
        {
            // If IsValidPageRequest returns false, the customer is not loaded and the return link
            // is not set.
            if (!IsValidPageRequest(true, true, "id"))
                return;

            GetCustomer();
            // The return link gets the raw "id" text, so the search page opens at the fragment for
            // this customer.
            ReturnToSearchLink.NavigateUrl = RedirectToSearchPath(QueryStringOrEmpty("id"));
        }

        private void GetCustomer()
        {
            // An id of zero means there is no usable customer, so the fields are left as they are.
            int customerId = QueryStringOrZero("id");

            if (customerId == 0)
                return;

            var customer = CustomerRepository.GetById(customerId);

            // If no customer has this id, the form is left empty and no error is shown.
            if (customer == null)
                return;

            // fill in all textboxes
            FirstName.Text = customer.FirstName;
            SecondName.Text = customer.SecondName;
            Address1.Text = customer.Address1;
            Address2.Text = customer.Address2;
            Address3.Text = customer.Address3;
            Address4.Text = customer.Address4;
            Address5.Text = customer.Address5;
            Email.Text = customer.Email;
            Phone.Text = customer.Phone;
            Fax.Text = customer.Fax;

            // checkboxes
            Contactable.Checked = customer.CanBeContactedForFeedback;
            Flagged.Checked = customer.Flagged;
        }

        private string RedirectToSearchPath(string customerId)
        {
            // For example, firstname "Ann" with no other values gives
            // "~/Customers/Search.aspx?firstname=Ann&secondname=&address=&contactable=False".
            // Joining the bool to the string writes it as "True" or "False".
            string redirect = "~/Customers/Search.aspx?firstname=" + Server.UrlEncode(FirstNameQry) + "&secondname=" + Server.UrlEncode(SecondNameQry) + "&address=" + Server.UrlEncode(AddressQry) + "&contactable=" + ContactableOnlyQry;

            // The fragment is only added when an id is given, so "42" adds "#42" to the end of the
            // path.
            if (customerId.Length > 0)
                redirect += "#" + customerId;

            return redirect;
        }

        protected void SaveCustomerClick(object sender, EventArgs e)
        {
            // The customer is loaded again from the id on postback rather than kept from the first
            // load.
            int customerId = QueryStringOrZero("id");

            if (customerId == 0)
                return;

            var customer = CustomerRepository.GetById(customerId);

            // Nothing is saved if the customer is missing, and no message is shown.
            if (customer == null)
                return;

            // update customer
            customer.FirstName = FirstName.Text;
            customer.SecondName = SecondName.Text;
            customer.Address1 = Address1.Text;
            customer.Address2 = Address2.Text;
            customer.Address3 = Address3.Text;
            customer.Address4 = Address4.Text;
            customer.Address5 = Address5.Text;
            customer.Email = Email.Text;
            customer.Phone = Phone.Text;
            customer.Fax = Fax.Text;
            customer.CanBeContactedForFeedback = Contactable.Checked;
            customer.Flagged = Flagged.Checked;

            // invalid state
            if (!IsValidObject(customer, SaveCustomerResultMessage))
                return;

            // Update is only reached when IsValidObject accepts the customer with its changed
            // values.
            CustomerRepository.Update(customer);

            // The invariant culture makes sure the id is written as plain digits in the fragment.
            Response.Redirect(RedirectToSearchPath(customer.Id.ToString(CultureInfo.InvariantCulture)));
        }
    }
}
