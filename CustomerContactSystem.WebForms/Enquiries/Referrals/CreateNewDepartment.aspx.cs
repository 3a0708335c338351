/*
 * Changes an enquiry's category to one picked from the department given in the query string.
 * Page_Load needs both an enquiry id and a department id, and it lists that department's
 * categories by name. UpdateEnquiryClick needs only the enquiry id. It loads the chosen category
 * and the enquiry, applies ChangeCategory, saves the enquiry and redirects to its view.
 */
using System;
using System.Web.UI.WebControls;
using CustomerContactSystem.Core.Model;

namespace CustomerContactSystem.WebForms.Enquiries.Referrals
{
    public class CreateNewDepartment : BasePage
    {
        protected HyperLink EnquiryIdCaption;
        protected Label CategoriesCaption;
        protected DropDownList Categories;
        protected Button UpdateEnquiry;
        protected Label UpdateEnquiryResultMessage;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, true, "id,dept")) return;

            EnquiryIdCaption.Text = Server.HtmlEncode(Request.QueryString["id"]);
            EnquiryIdCaption.NavigateUrl = "~/Enquiries/View.aspx?id=" + Request.QueryString["id"];
            GetCategories();
        }

        private void GetCategories()
        {
            var departmentId = int.Parse(Request.QueryString["dept"]);
            // Only categories marked AvailableForSelection and belonging to that department
            // appear, sorted by CategoryName ascending.
            var departmentCategories = EnquiryCategoryRepository.QueryOver().Where(c => c.AvailableForSelection && c.Department.Id == departmentId)
                .OrderBy(c => c.CategoryName).Asc.List();

            // The placeholder item carries the value 0, which int.Parse in the click handler
            // accepts; the null check after the lookup produces the select message when nothing is
            // found.
            BindDropDownList(Categories, departmentCategories, "CategoryName", "Id", "--Select--", "0");
        }

        protected void UpdateEnquiryClick(object sender, EventArgs e)
        {
            // Only id is required here, because the department id served just to fill the list.
            if (!IsValidPageRequest(true, false, "id")) return;

            var categoryId = int.Parse(Categories.SelectedItem.Value);
            var enquiryCategory = EnquiryCategoryRepository.GetById(categoryId);
            if (enquiryCategory == null)
            {
                UpdateEnquiryResultMessage.Text = "Please select a category!";
                return;
            }

            // the enquiry gets loaded from the repository once,
            //  then all updates apply to it..
            var enquiryId = int.Parse(Request.QueryString["id"]);
            var enquiry = EnquiryRepository.GetById(enquiryId);
            if (enquiry == null)
            {
                UpdateEnquiryResultMessage.Text = "Error Enquiry not found!";
                return;
            }

            // make the changes:
            enquiry.ChangeCategory(enquiryCategory);

            // commit changes to DB:
            EnquiryRepository.Update(enquiry);

            Response.Redirect("~/Enquiries/View.aspx?id=" + enquiry.Id);
        }
    }
}
