/*
 * Admin page that builds a new user from the form fields, validates it and saves it, then attaches
 * the roles whose checkboxes are ticked and saves again before redirecting to the user list. The
 * department and group drop-downs and the role repeater are filled only on first load. On postback
 * they keep their items, so the click handler can read the selections. The user is added before
 * any role is attached, and Update persists the roles. When no ticked box matches a role, the
 * configured default role is added instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using CustomerContactSystem.Core.Model;

namespace CustomerContactSystem.WebForms.Admin.Users
{
    public partial class Create : BasePage
    {
        #region Events Handling

        protected void Page_Load(object sender, EventArgs e)
        {
            // Restrict access if the user is not a website administrator
            if (IsValidPageRequest(true, true, "") == false) return;

            // Postbacks skip rebinding, so the selections made in the lists survive to the click
            // handler.
            if (Page.IsPostBack) return;

            GetDepartments();
            GetGroups();
            GetRoles();
        }

        #region Create New User

        protected void CreateNewUserClick(object sender, EventArgs e)
        {
            // Int32.Parse relies on every list value being a bound id or the "0" placeholder that
            // GetDepartments and GetGroups insert.
            Department department = DepartmentRepository.LoadReference(Int32.Parse(DepartmentList.SelectedItem.Value));
            UserGroup group = UserGroupRepository.LoadReference(Int32.Parse(GroupList.SelectedItem.Value));

            User user = new User
                          {
                              Department = department,
                              UserGroup = group,
                              DisplayName = DisplayName.Text,
                              Email = Email.Text,
                              Username = Username.Text,
                              Password = Password.Text,
                              PasswordMatch = Password2.Text,
                              FirstPointOfContact = FrontLine.Checked,
                              AreaCovered = AreaCovered.Text,
                              IsActive = true
                          };

            // IsValidObject is handed the error label, and a false result leaves the user unsaved.
            if (IsValidObject(user, ErrorMsg) == false) return;

            UserRepository.Add(user);

            // Assign Roles
            foreach (RepeaterItem item in RoleList.Items)
            {
                // Header, footer and separator rows carry no checkbox, so only data and
                // alternating rows are inspected.
                if (item.ItemType != ListItemType.Item && item.ItemType != ListItemType.AlternatingItem) continue;
                CheckBox chk = (CheckBox)item.FindControl("RoleChk");
                if (chk != null && chk.Checked)
                {
                    var roleCaption = chk.Text;
                    // Each ticked box is matched to a role by its caption against RoleName.
                    // SingleOrDefault yields null when no role has that name, and that row is then
                    // skipped.
                    var userRole = UserRoleRepository.QueryOver().Where(r => r.RoleName == roleCaption).SingleOrDefault();
                    if (userRole != null)
                        user.AddRole(userRole);
                }
            }

            // Default Role
            if (!user.Roles.Any())
            {
                // Reached only when no ticked box matched a role.
                var roleId = ConfigSettings.DefaultRoleId;
                var userRole = UserRoleRepository.LoadReference(roleId);
                user.AddRole(userRole);
            }

            UserRepository.Update(user);

            // The fragment is the new user's id, assigned by the earlier Add, so the list page can
            // jump to that entry.
            Response.Redirect("~/Admin/Users/List.aspx#" + user.Id);
        }

        #endregion
        #endregion
        #region Helper Methods

        private void GetDepartments()
        {
            IList<Department> deptList = DepartmentRepository.QueryOver().OrderBy(d => d.DepartmentName).Asc.List();
            // The "--Select--" placeholder with value "0" is placed in the list alongside the
            // departments ordered by name.
            BindDropDownList(DepartmentList, deptList, "DepartmentName", "Id", "--Select--", "0");
        }

        private void GetGroups()
        {
            IList<UserGroup> groupList = UserGroupRepository.QueryOver().OrderBy(u => u.GroupName).Asc.List();
            BindDropDownList(GroupList, groupList, "GroupName", "Id", "--Select--", "0");
        }

        private void GetRoles()
        {
            IList<UserRole> roleList = UserRoleRepository.QueryOver().OrderBy(r => r.RoleName).Asc.List();
            // CreateNewUserClick later reads each row's RoleChk caption and looks it up by
            // RoleName among these roles.
            RoleList.DataSource = roleList;
            RoleList.DataBind();
        }

        #endregion
    }
}
