using System;
using System.Globalization;
using System.Web.UI.WebControls;

namespace CustomerContactSystem.WebForms.Admin.Categories
{
    public partial class Edit : BasePage
    {
        /// <summary>
        ///   Called when the page loads
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Page_Load runs on postbacks too; ensureNotPostBack stops the load there, so that
            // typed values are not overwritten before SaveCategoryClick reads them.
            if(!IsValidPageRequest(true, true, "id"))
                return;

            GetDepartments();
            // Has to be after GetDepartments()
            GetCategory();
        }

        /// <summary>
        /// The list starts with a "--Select--" placeholder whose value is "0", so a save with no
        /// department chosen passes 0 to LoadReference.
        /// </summary>
        private void GetDepartments()
        {
            var departments = DepartmentRepository.QueryOver().OrderBy(d => d.DepartmentName).Asc.List();
            BindDropDownList(DepartmentList, departments, "DepartmentName", "Id", "--Select--", "0");
        }

        private void GetCategory()
        {
            var categoryId = int.Parse(Request.QueryString["id"]);
            var category = EnquiryCategoryRepository.GetById(categoryId);

            if (null == category)
                return;

            // The selection is matched by the department id as an invariant-culture string, which
            // is how the list values were bound. If no item matches, IndexOf returns -1 and
            // nothing is selected.
            DepartmentList.SelectedIndex = DepartmentList.Items.IndexOf(
                DepartmentList.Items.FindByValue(category.Department.Id.ToString(CultureInfo.InvariantCulture)));
            CategoryName.Text = category.CategoryName;
            AvailableForSelection.Checked = category.AvailableForSelection;
        }

        /// <summary>
        ///   Called when the save button has been clicked
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void SaveCategoryClick(object sender, EventArgs e)
        {
            if(!IsValidPageRequest(true, false, "id"))
                return;

            var categoryId = int.Parse(Request.QueryString["id"]);
            var category = EnquiryCategoryRepository.GetById(categoryId);
            if(category == null)
            {
                ErrorMsg.Text = "Category not found!";
                return;
            }

            // LoadReference is used so that only the id is needed here; no department row is
            // fetched just to set the association.
            category.Department = DepartmentRepository.LoadReference(
                int.Parse(DepartmentList.SelectedItem.Value));
            category.CategoryName = CategoryName.Text;
            category.AvailableForSelection = AvailableForSelection.Checked;

            // Validation to ensure All required fields filled and not exceeded length
            if(!IsValidObject(category, ErrorMsg))
                return;

            EnquiryCategoryRepository.Update(category);

            // The fragment after # is the category id, so the list page opens scrolled to the row
            // that was edited.
            Response.Redirect("~/Admin/Categories/List.aspx#" + category.Id);
        }
    }
}
