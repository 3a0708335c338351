/*
 * Self-registration page. It validates the form, creates an active user in the chosen department
 * and the configured default group, and gives that user the configured default role. It then
 * emails the login details, stores the new user id in session and redirects to the enquiry search.
 * Validation checks run in a fixed order, stop at the first failure, and leave a single message in
 * ErrorMsg.
 */
using System;
using CustomerContactSystem.Core.AppServices.Email;
using CustomerContactSystem.Core.Model;

namespace CustomerContactSystem.WebForms
{
    public partial class Register : BasePage
    {
        #region Events Handling

        protected void Page_Load(object sender, EventArgs e)
        {
            // The department list is bound once, so the selection survives to RegisterUserClick.
            if (Page.IsPostBack == false) GetDepartments();
        }

        protected void RegisterUserClick(object sender, EventArgs e)
        {
            // Validate registration
            if (IsValidRegistration() == false) return;

            // Username, display name and email are stored trimmed, while the password is stored
            // exactly as typed.
            User user = new User
            {
                Department = DepartmentRepository.LoadReference(Int32.Parse(DeptList.SelectedItem.Value)),
                UserGroup = UserGroupRepository.LoadReference(ConfigSettings.DefaultGroupId),
                AreaCovered = "",
                Username = Username.Text.Trim(),
                DisplayName = DisplayName.Text.Trim(),
                Password = Password.Text,
                Email = Email.Text.Trim(),
                IsActive = true
            };

            // The user is added first, and the role attached afterwards is saved by the later
            // Update.
            UserRepository.Add(user);

            // Default role
            user.AddRole(UserRoleRepository.LoadReference(ConfigSettings.DefaultRoleId));

            UserRepository.Update(user);

            // Send at email with the new login
            LoginDetailsEmail email = new LoginDetailsEmail(ConfigSettings.AdminEmailAddress, user.Email, user.Username, user.Password);
            // The email goes to the trimmed address saved on the user.
            EmailService.SendEmail(email);

            // Log in to the eform as the new user
            AddUserToSession(user.Id);
            // The new user's id is put in session before the browser is sent to the search page.
            Response.Redirect("~/Enquiries/Search.aspx");
        }

        #endregion
        #region Private Methods

        private void GetDepartments()
        {
            var deptList = DepartmentRepository.QueryOver().OrderBy(d => d.DepartmentName).Asc;
            BindDropDownList(DeptList, deptList.List(), "DepartmentName", "Id", "--Select Department--", "0");
        }

        private bool IsValidRegistration()
        {
            // Index 0 is the "--Select Department--" placeholder.
            if (DeptList.SelectedIndex == 0) { ErrorMsg.Text = "Please select your department!"; return false; }
            if (Username.Text.Trim().Length == 0) { ErrorMsg.Text = "Please choose a username!"; return false; }
            var username = Username.Text.Trim();
            // Uniqueness is checked against the trimmed username, the same value that is saved.
            if (UserRepository.QueryOver().Where(u => u.Username == username).SingleOrDefault() != null) { ErrorMsg.Text = "This Username is already in use!"; return false; }
            if (DisplayName.Text.Length == 0) { ErrorMsg.Text = "Please select your display name for the system!"; return false; }
            if (Email.Text.Trim().Length == 0) { ErrorMsg.Text = "Please enter your email address!"; return false; }
            // Both email fields are compared after trimming, while the passwords below are
            // compared exactly.
            if (Email.Text.Trim() != EmailAgain.Text.Trim()) { ErrorMsg.Text = "Emails do not match!"; return false; }
            if (Password.Text.Length == 0) { ErrorMsg.Text = "Please enter your chosen password and then verify it by entering it again!"; return false; }
            if (Password.Text != Password2.Text) { ErrorMsg.Text = "Passwords do not match!"; return false; }
            // A valid submission clears any message left by an earlier failed attempt.
            ErrorMsg.Text = "";
            return true;
        }

        #endregion
    }
}
