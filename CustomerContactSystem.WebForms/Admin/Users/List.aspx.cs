/*
 * Lists every user in a repeater sorted by display name, and gives each row a link to that user's
 * edit page keyed by Id.
 */
using System;
using System.Linq;
using System.Web.UI.WebControls;

namespace CustomerContactSystem.WebForms.Admin.Users
{
    public partial class List : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (this.Page.IsPostBack)
            {
                return;
            }

            GetUsers();
        }

        private void GetUsers()
        {
            var users = UserRepository.QueryOver().List();

            // All users are fetched unsorted, then ordered by DisplayName in memory before
            // binding.
            UserList.DataSource = users.OrderBy(u => u.DisplayName);
            UserList.DataBind();
        }

        protected void UserListItemDataBound(Object sender, RepeaterItemEventArgs e)
        {
            // Only data rows hold a user and an EditLink control, so other item types are skipped.
            if (e.Item.ItemType != ListItemType.Item && e.Item.ItemType != ListItemType.AlternatingItem)
            {
                return;
            }

            Core.Model.User user = (Core.Model.User)e.Item.DataItem;
            HyperLink EditLink = (HyperLink)e.Item.FindControl("EditLink");
            EditLink.NavigateUrl = "~/Admin/Users/Edit.aspx?id=" + user.Id;
        }
    }
}
