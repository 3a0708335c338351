using System;
using System.Web.UI.WebControls;
using CustomerContactSystem.Core.Model;

namespace CustomerContactSystem.WebForms.Admin.Departments
{
    public partial class List : BasePage
    {
        /// <summary>
        ///   Called when the page loads
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The list is bound only on the first load. On a postback, the repeater rebuilds its
            // items from view state.
            if(Page.IsPostBack)
                return;

            GetDepartments();
        }

        private void GetDepartments()
        {
            var departments = DepartmentRepository.QueryOver().OrderBy(d => d.DepartmentName).Asc.List();
            DepartmentList.DataSource = departments;
            DepartmentList.DataBind();
        }

        /// <summary>
        ///   Called when the department list item is data bound
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Web.UI.WebControls.RepeaterItemEventArgs"/> instance containing the event data.</param>
        protected void DepartmentListItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items have no DataItem, so only data rows get an edit
            // link.
            if(e.Item.ItemType != ListItemType.Item && e.Item.ItemType != ListItemType.AlternatingItem)
                return;

            var department = (Department)e.Item.DataItem;
            
            var editLink = (HyperLink)e.Item.FindControl("EditLink");
            editLink.NavigateUrl = "~/Admin/Departments/Edit.aspx?id=" + department.Id;
        }
    }
}
