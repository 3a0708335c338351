using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using CustomerContactSystem.Core.Model;
using NHibernate.Criterion;

namespace CustomerContactSystem.WebForms.Admin.Users
{
    /// <summary>
    ///   Page used by the user admin, to edit a user's details
    /// </summary>
    public partial class Edit : BasePage
    {
        /// <summary>
        ///   Page init
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // check request
            if (!IsValidPageRequest(true, true, "id")) return;

            GetDepartments();
            GetGroups();
            GetRoles();
            GetUser();
        }


        /// <summary>
        ///   Gets the departments.
        /// </summary>
        private void GetDepartments()
        {
            var deps = DepartmentRepository.QueryOver()
                .OrderBy(d => d.DepartmentName).Asc.List();
            BindDropDownList(DepartmentList, deps, "DepartmentName", "Id", "--Select--", "0");
        }


        /// <summary>
        ///   Gets the groups.
        /// </summary>
        private void GetGroups()
        {
            var groups = UserGroupRepository.QueryOver()
                                            .OrderBy(u => u.GroupName).Asc.List();
            BindDropDownList(GroupList, groups, "GroupName", "Id", "--Select--", "0");
        }


        /// <summary>
        ///   Gets the roles.
        /// </summary>
        private void GetRoles()
        {
            var roles = UserRoleRepository.QueryOver().OrderBy(r => r.RoleName).Asc.List();
            RoleList.DataSource = roles;
            RoleList.DataBind();
        }


        /// <summary>
        ///   Gets the user.
        /// </summary>
        private void GetUser()
        {
            // get user
            int userId = int.Parse(Request.QueryString["id"]);
            User user = UserRepository.GetById(userId);
            //handle the scenario where the user doesn't exist
            if (user == null)
            {
                return;
            }


            // populate form fields
            DepartmentList.SelectedIndex =
                DepartmentList.Items.IndexOf(DepartmentList.Items.FindByValue(user.Department.Id.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            GroupList.SelectedIndex =
                GroupList.Items.IndexOf(GroupList.Items.FindByValue(user.UserGroup.Id.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            DisplayName.Text = user.DisplayName;
            Email.Text = user.Email;
            Username.Text = user.Username;
            Password.Text = user.Password;
            FrontLine.Checked = user.FirstPointOfContact;
            AreaCovered.Text = user.AreaCovered;
            IsActive.Checked = user.IsActive;


            // populate role checkbox
            List<string> rolesList = user.Roles.Select(role => role.RoleName).ToList();
            foreach (RepeaterItem item in RoleList.Items)
            {
                // iterate through repeater items
                if (item.ItemType != ListItemType.Item && item.ItemType != ListItemType.AlternatingItem)
                {
                    continue;
                }
                // get role from item
                CheckBox chk = (CheckBox) item.FindControl("RoleChk");
                if (chk == null) continue;
                // check role exists
                if (!rolesList.Contains(chk.Text)) continue;
                // select user role
                chk.Checked = true;
            }
        }

        /// <summary>
        ///   Saves the user click.
        /// </summary>
        protected void SaveUserClick(object sender, EventArgs e)
        {
            // check request
            if (!IsValidPageRequest(true, false, "id")) return;

            // get user from context
            int userId = Convert.ToInt32(Request.QueryString["id"]);
            User user = UserRepository.GetById(userId);
            //handle the scenario where the user doesn't exist
            if (user == null)
            {
                return;
            }


            // get dropdowns fields from service
            Department department = DepartmentRepository.LoadReference(int.Parse(DepartmentList.SelectedItem.Value));
            UserGroup group = UserGroupRepository.LoadReference(int.Parse(GroupList.SelectedItem.Value));

            // update user
            user.Department = department;
            user.UserGroup = group;
            user.DisplayName = DisplayName.Text;
            user.Email = Email.Text;
            user.Username = Username.Text;
            user.Password = Password.Text;
            user.PasswordMatch = Password.Text;
            user.FirstPointOfContact = FrontLine.Checked;
            user.AreaCovered = AreaCovered.Text;
            user.IsActive = IsActive.Checked;

            // validate user
            if (!IsValidObject(user, ErrorMsg))
            {
                return;
            }

            // update roles
            foreach (RepeaterItem item in RoleList.Items)
            {
                // iterate through repeater items
                if (item.ItemType != ListItemType.Item && item.ItemType != ListItemType.AlternatingItem)
                    continue;

                // get role from item
                var chk = (CheckBox) item.FindControl("RoleChk");
                
                // get role from service
                UserRole userRole = UserRoleRepository.QueryOver().Where(r => r.RoleName == chk.Text).SingleOrDefault();

                // check success
                if (userRole == null) continue;

                // check / uncheck role
                if (chk.Checked)
                    user.AddRole(userRole);
                else
                    user.RemoveRole(userRole);
            }

            // save user
            UserRepository.Update(user);

            // redirect to user list
            Response.Redirect("~/Admin/Users/List.aspx#" + user.Id);
        }
    }
}
