/*
 * Lets the user pick a new category for an enquiry from the selectable categories of the
 * department named by "dept". The chosen category is applied with enquiry.ChangeCategory, the
 * enquiry is saved, and the user is sent to the enquiry's view page.
 */
using System;
using CustomerContactSystem.Core.Model;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CustomerContactSystem.WebForms.Enquiries
{
    public class EditNewDepartment : BasePage
    {
        protected HyperLink EnquiryIdCaption;
        protected Label CategoriesCaption;
        protected DropDownList Categories;
        protected Button UpdateEnquiry;
        protected Label UpdateEnquiryResultMessage;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, true, "id,dept"))
                return;

            // The id is shown HTML-encoded and also used to link back to the enquiry.
            EnquiryIdCaption.Text = Server.HtmlEncode(Request.QueryString["id"]);
            EnquiryIdCaption.NavigateUrl = "~/Enquiries/View.aspx?id=" + Request.QueryString["id"];
            GetCategories();
        }

        private void GetCategories()
        {
            // categories combo
            int departmentId = int.Parse(Request.QueryString["dept"]);

            // Only categories that can be selected and belong to the given department are offered,
            // sorted by name.
            var categories = EnquiryCategoryRepository.QueryOver()
                .Where(c => c.AvailableForSelection && c.Department.Id == departmentId)
                .OrderBy(c => c.CategoryName).Asc.List();

            // The first entry is a "--Select--" placeholder with the value "0".
            BindDropDownList(Categories, categories, "CategoryName", "Id", "--Select--", "0");
        }

        protected void UpdateEnquiryClick(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, false, "id"))
                return;

            // If the placeholder is left selected, 0 is looked up. When no category comes back,
            // the user is asked to pick one.
            int categoryId = int.Parse(Categories.SelectedItem.Value);
            var category = EnquiryCategoryRepository.GetById(categoryId);

            if (category == null)
            {
                UpdateEnquiryResultMessage.Text = "Please select a category!";
                return;
            }

            // Only "id" is checked on postback, since "dept" is needed only to fill the list.
            int enquiryId = int.Parse(Request.QueryString["id"]);
            var enquiry = EnquiryRepository.GetById(enquiryId);
            if (enquiry == null)
            {
                UpdateEnquiryResultMessage.Text = "Error Enquiry not found!";
                return;
            }

            // The category change is made on the loaded enquiry, and Update then saves it.
            enquiry.ChangeCategory(category);

            EnquiryRepository.Update(enquiry);

            Response.Redirect("~/Enquiries/View.aspx?id=" + enquiry.Id);
        }
    }
}
