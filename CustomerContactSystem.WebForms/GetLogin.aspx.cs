/*
 * Lets a user recover their login. Choosing a department fills a list of that department's active
 * users. Picking a name and submitting emails that user's stored username and password from the
 * configured admin address. The department list is bound on first load only, while the user list
 * is rebuilt on every department change.
 */
using System;
using CustomerContactSystem.Core.AppServices.Email;

namespace CustomerContactSystem.WebForms
{
    public partial class GetLogin : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
                GetDepartments();
        }

        private void GetDepartments()
        {
            var deptList = DepartmentRepository.QueryOver().OrderBy(d => d.DepartmentName).Asc;
            BindDropDownList(DepartmentList, deptList.List(), "DepartmentName", "Id", "--Select Department--", "0");
        }

        protected void DepartmentListSelectedIndexChanged(object sender, EventArgs e)
        {
            GetUsers();
        }

        private void GetUsers()
        {
            int departmentId = Int32.Parse(DepartmentList.SelectedItem.Value);
            // Only active users of the selected department are offered.
            var userList  = UserRepository.QueryOver().Where(u => u.Department.Id == departmentId && u.IsActive);
            BindDropDownList(UserList, userList.List(), "DisplayName", "Id", "--Select Your Name--", "0");
        }

        protected void RetrieveLoginClick(object sender, EventArgs e)
        {
            // The value is the user id bound by GetUsers, or "0" when the placeholder is still
            // selected.
            int userId = Int32.Parse(UserList.SelectedItem.Value);
            var findUser = UserRepository.GetById(userId);
            // A null result leaves the form in place and shows the error text instead.
            if (findUser != null)
            {
                LoginDetailsEmail email = new LoginDetailsEmail(ConfigSettings.AdminEmailAddress, findUser.Email, findUser.Username, findUser.Password);
                EmailService.SendEmail(email);
                // The form is hidden and the thank-you panel shown once the email has been sent.
                RetrievalFormContent.Visible = false;
                ThankYouContent.Visible = true;
            } else
            {
                ErrorMsg.Text = "Your details could not be found. Please contact IT Support!";
            }
        }
    }
}
