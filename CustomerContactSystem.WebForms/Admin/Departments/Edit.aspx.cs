/*
 * Loads one department, chosen by the integer id in the query string, into a text box and saves an
 * edited name back through the department repository. Page_Load fills the box when the page is
 * shown. SaveDepartmentClick reloads the same record by id, copies the box text onto it, updates
 * it and redirects to the department list.
 */
using System;
using System.Web.UI.WebControls;
using CustomerContactSystem.Core.Model;

namespace CustomerContactSystem.WebForms.Admin.Departments
{
    public class Edit : BasePage
    {
        protected Label DepartmentNameCaption;
        protected TextBox DepartmentName;
        protected Button SaveDepartment;
        protected Label SaveDepartmentResultMessage;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, true, "id")) return;

            GetDepartment();
        }

        private void GetDepartment()
        {
            var id = int.Parse(Request.QueryString["id"]);

            var department = DepartmentRepository.GetById(id);
            // An unknown id leaves the box empty and shows no message here; only the save handler
            // reports a missing record.
            if (department == null) return;

            DepartmentName.Text = department.DepartmentName;
        }

        protected void SaveDepartmentClick(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, false, "id")) return;

            var id = int.Parse(Request.QueryString["id"]);

            var department = DepartmentRepository.GetById(id);
            if (department == null)
            {
                SaveDepartmentResultMessage.Text = "Department not found!";
                return;
            }

            department.DepartmentName = DepartmentName.Text;

            DepartmentRepository.Update(department);

            Response.Redirect("~/Admin/Departments/List.aspx");
        }
    }
}
