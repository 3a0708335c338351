/*
 * Shows all enquiry classifications in a repeater ordered by name. During data binding, each row
 * gets an edit link built from its Id.
 */
using System;
using System.Linq;
using System.Web.UI.WebControls;

namespace CustomerContactSystem.WebForms.Admin.Classifications
{
    public partial class List : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Rows are bound only on the first load; on postback the repeater rebuilds its rows
            // from view state.
            if (this.Page.IsPostBack)
            {
                return;
            }

            GetClassifications();
        }

        private void GetClassifications()
        {
            var classifications =
                EnquiryClassificationRepository.QueryOver().OrderBy(c => c.Classification).Asc.List();

            ClassificationsList.DataSource = classifications;
            ClassificationsList.DataBind();
        }

        protected void ClassificationsListItemDataBound(Object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator templates have no data item, so only item rows get a
            // link.
            if (e.Item.ItemType != ListItemType.Item && e.Item.ItemType != ListItemType.AlternatingItem)
            {
                return;
            }

            Core.Model.EnquiryClassification classification = (Core.Model.EnquiryClassification)e.Item.DataItem;
            HyperLink EditLink = (HyperLink)e.Item.FindControl("EditLink");
            EditLink.NavigateUrl = "~/Admin/Classifications/Edit.aspx?id=" + classification.Id;
        }
    }
}
