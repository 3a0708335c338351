/*
 * Lets an administrator add an enquiry category. Each load fills the department drop-down sorted
 * by name. The create button builds a category from the chosen department and the typed name,
 * validates it, saves it and redirects to the category list.
 */
using System;
using System.Linq;
using CustomerContactSystem.Core.Model;

namespace CustomerContactSystem.WebForms.Admin.Categories
{
    public partial class Create : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, true, ""))
            {
                return;
            }

            GetDepartments();
        }

        private void GetDepartments()
        {
            var departments = DepartmentRepository.QueryOver().OrderBy(
                d => d.DepartmentName).Asc.List();

            // The placeholder item carries the value "0", which the click handler parses and
            // passes to LoadReference like any real department Id.
            BindDropDownList(DepartmentList, departments, "DepartmentName", "Id", "--Select--", "0");
        }
        
        protected void CreateNewCategoryClick(object sender, EventArgs e)
        {
            ErrorMsg.Text = "";

            var category = new EnquiryCategory
            {
                Department = DepartmentRepository.LoadReference(int.Parse(DepartmentList.SelectedItem.Value)),
                CategoryName = CategoryName.Text,
                AvailableForSelection = true
            };

            if (!IsValidObject(category, ErrorMsg))
            {
                return;
            }

            EnquiryCategoryRepository.Add(category);

            // The Id is read after Add and appended to the list URL as a fragment.
            Response.Redirect("~/Admin/Categories/List.aspx#" + category.Id);
        }
    }
}
