/*
 * Creates a customer record, prefilled from the search criteria passed in the query string. The
 * first load copies the criteria into the form. On submit, a Customer is built from the form,
 * checked against its business rules, saved, and the user is redirected. With an "id" in the query
 * string, the redirect goes to the enquiry's change page to assign the new customer; otherwise it
 * returns to the search, anchored at the new customer.
 */
using System;
using System.Globalization;
using CustomerContactSystem.Core.Model;

namespace CustomerContactSystem.WebForms.Customers
{
    public partial class Create : BasePage
    {
        public string FirstNameQry
        {
            get { return Request.QueryString["firstname"] ?? ""; }
        }

        public string SecondNameQry
        {
            get { return Request.QueryString["secondname"] ?? ""; }
        }

        public string AddressQry
        {
            get { return Request.QueryString["address"] ?? ""; }
        }

        public bool ContactableOnlyQry
        {
            // Throws if the key is present but not "true" or "false", including when it is empty.
            get { return Request.QueryString["contactable"] != null && bool.Parse(Request.QueryString["contactable"]); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // On a postback this returns early, so the user's typed values are not overwritten by
            // the query-string values.
            if(!IsValidPageRequest(true, true, ""))
            {
                return;
            }

            FirstName.Text = FirstNameQry;
            SecondName.Text = SecondNameQry;
            Address1.Text = AddressQry;
            Contactable.Checked = ContactableOnlyQry;
            ReturnToSearchLink.NavigateUrl = RedirectToSearchPath("");

            if(Request.QueryString["id"] != null)
            {
                CreateNewCustomer.Text = "Create Customer and Update Enquiry";
            }
        }

        /// <summary>
        /// For new customer 42, it returns the search URL ending "&amp;contactable=False#42". With
        /// id=7 in the query string, it returns
        /// "~/Enquiries/Customers/Change.aspx?id=7&amp;changeto=42" instead. The boolean
        /// concatenates as "True" or "False", which bool.Parse reads back on the next page.
        /// </summary>
        private string RedirectToSearchPath(string customerId)
        {
            string result = "~/Customers/Search.aspx?firstname=" + Server.UrlEncode(FirstNameQry) + "&secondname=" + Server.UrlEncode(SecondNameQry) +
                "&address=" + Server.UrlEncode(AddressQry) + "&contactable=" + ContactableOnlyQry;

            if(customerId.Length > 0)
            {
                result = result + "#" + customerId;
            }
            
            if(Request.QueryString["id"] != null && customerId.Length > 0)
            {
                result = "~/Enquiries/Customers/Change.aspx?id=" + Request.QueryString["id"] + "&changeto=" + customerId;
            }

            return result;
        }

        protected void CreateNewCustomerClick(object sender, EventArgs e)
        {
            Customer customer = new Customer
            {
                Address1 = Address1.Text,
                Address2 = Address2.Text,
                Address3 = Address3.Text,
                Address4 = Address4.Text,
                Address5 = Address5.Text,
                CanBeContactedForFeedback = Contactable.Checked,
                Email = Email.Text,
                Fax = Fax.Text,
                FirstName = FirstName.Text,
                Flagged = Flagged.Checked,
                Phone = Phone.Text,
                SecondName = SecondName.Text
            };

            if(!IsValidObject(customer, CreateNewCustomerResultMessage))
            {
                return;
            }

            CustomerRepository.Add(customer);
                
            // Id is read after Add, so the redirect carries whatever identifier the save left on
            // the entity.
            Response.Redirect(RedirectToSearchPath(customer.Id.ToString(CultureInfo.InvariantCulture)));   
        }
    }
}
