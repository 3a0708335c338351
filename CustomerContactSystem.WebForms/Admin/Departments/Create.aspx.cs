using System;
using CustomerContactSystem.Core.Model;

namespace CustomerContactSystem.WebForms.Admin.Departments
{
    public partial class Create : BasePage
    {
        /// <summary>
        ///   Called when the page loads
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Do nothing here, we don't need to load anything for thie page
        }

        /// <summary>
        ///   Called when the Create button has been clicked
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void CreateNewDepartmentClick(object sender, EventArgs e)
        {
            // Create a new department
            var department = new Department
            {
                DepartmentName = DepartmentName.Text
            };

            // Validation to ensure All required fields filled and not exceeded length
            if(!IsValidObject(department, CreateNewDepartmentResultMessage))
                return;

            // The department is added before the category so that the category's Department refers
            // to a saved entity.
            DepartmentRepository.Add(department);

            // Create a default enquiry category
            var category = new EnquiryCategory
            {
                AvailableForSelection = true,
                CategoryName = "General",
                Department = department
            };

            // Every new department gets a selectable "General" category, so it has at least one
            // category to choose from straight away.
            EnquiryCategoryRepository.Add(category);

            Response.Redirect("~/Admin/Departments/List.aspx");
        }
    }
}
