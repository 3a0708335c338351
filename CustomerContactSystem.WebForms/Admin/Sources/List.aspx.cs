/*
 * Shows enquiry sources in a repeater, ordered by name in the query, and gives each row a link to
 * edit that source by its id.
 */
using System;
using CustomerContactSystem.Core.Model;
using System.Web.UI;
using System.Web.UI.WebControls;
using NHibernate.Criterion;

namespace CustomerContactSystem.WebForms.Admin.Sources
{
    public class List : BasePage
    {
        protected HyperLink CreateNewLink;
        protected Repeater SourcesList;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding happens only on the first request, so a postback does not query the sources
            // again.
            if (this.Page.IsPostBack) return;

            GetSources();
        }

        private void GetSources()
        {
            // The ordering is part of the query, so sources come back already sorted by SourceName
            // in ascending order.
            var sources = EnquirySourceRepository.QueryOver().OrderBy(s => s.SourceName).Asc.List();

            SourcesList.DataSource = sources;
            SourcesList.DataBind();
        }

        protected void SourcesListItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Only item and alternating rows hold a source, so header, footer and separator rows
            // are skipped.
            if (e.Item.ItemType != ListItemType.Item &&
                e.Item.ItemType != ListItemType.AlternatingItem)
                return;

            var source = (EnquirySource)e.Item.DataItem;

            HyperLink editLink = (HyperLink)e.Item.FindControl("EditLink");
            // For example, a source with Id 3 links to "~/Admin/Sources/Edit.aspx?id=3".
            editLink.NavigateUrl = "~/Admin/Sources/Edit.aspx?id=" + source.Id;
        }
    }
}
