/*
 * Shows every rep on first load, sorted by full name, in a repeater whose rows each get a link to
 * that rep's edit page.
 */
using CustomerContactSystem.Core.Model;
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CustomerContactSystem.WebForms.Admin.Reps
{
    public class List : BasePage
    {
        protected HyperLink CreateNewLink;
        protected Repeater RepsList;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The list is only queried and bound on the first request, not on postbacks.
            if (this.Page.IsPostBack) return;

            GetReps();
        }

        private void GetReps()
        {
            // All reps are loaded, and the sorting by full name is then done in memory with LINQ.
            var reps = RepRepository.QueryOver().List();

            RepsList.DataSource = reps.OrderBy(r => r.FullName);
            RepsList.DataBind();
        }

        protected void RepsListItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator rows carry no rep, so only item and alternating rows
            // get a link.
            if (e.Item.ItemType != ListItemType.Item &&
                e.Item.ItemType != ListItemType.AlternatingItem)
                return;

            var rep = (Rep)e.Item.DataItem;

            HyperLink editLink = (HyperLink)e.Item.FindControl("EditLink");
            // For example, a rep with Id 7 links to "~/Admin/Reps/Edit.aspx?id=7".
            editLink.NavigateUrl = "~/Admin/Reps/Edit.aspx?id=" + rep.Id;
        }
    }
}
