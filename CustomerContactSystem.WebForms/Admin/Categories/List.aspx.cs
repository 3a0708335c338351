using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CustomerContactSystem.Core.Model;

namespace CustomerContactSystem.WebForms.Admin.Categories
{
    /// <summary>
    ///   Page used to list the enquiry categories, used by the admin
    /// </summary>
    public partial class List : BasePage
    {
        /// <summary>
        ///   Page init
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Bind only on the first request; postbacks leave the repeater to restore its rows
            // from view state.
            if (!Page.IsPostBack)
            {
                GetCategories();
            }
        }

        /// <summary>
        ///   Gets the categories.
        /// </summary>
        private void GetCategories()
        {
            // Every category is loaded and sorted in memory, and each must have a Department or
            // the ordering throws on the null reference.
            IList<EnquiryCategory> cats = EnquiryCategoryRepository.QueryOver().List();

            // set datasource
            CategoryList.DataSource = from c in cats
                                      orderby c.Department.DepartmentName, c.CategoryName
                                      select c;
            // bind
            CategoryList.DataBind();
        }


        /// <summary>
        ///   Categories the list item data bound.
        /// </summary>
        protected void CategoryListItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // check is correct type of repeater
            if (e.Item.ItemType != ListItemType.Item && e.Item.ItemType != ListItemType.AlternatingItem)
            {
                // Header, footer and separator items carry no category, so only data rows are
                // handled.
                return;
            }
            // get list item
            var cat = (EnquiryCategory) e.Item.DataItem;

            // get item controls
            var row = (HtmlTableRow) e.Item.FindControl("CategoryRow");
            var editLink = (HyperLink) e.Item.FindControl("EditLink");

            // hide categories that aren't available
            if (!cat.AvailableForSelection)
            {
                // Unavailable categories stay in the list; the class only changes how the row is
                // styled.
                row.Attributes.Add("class", "disabled");
            }

            // set link
            editLink.NavigateUrl = "~/Admin/Categories/Edit.aspx?id=" + cat.Id;
        }
    }
}
