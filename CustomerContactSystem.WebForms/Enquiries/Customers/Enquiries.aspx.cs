/*
 * Lists every enquiry belonging to the customer given by "customerid", with an optional header
 * linking back to the enquiry given by "id". With any "view" value in the query string, the
 * repeater alone is rendered to a string and sent as a spreadsheet download in place of the page.
 * The row binder formats rows two ways. Export rows get inline borders and the full stripped text.
 * On-screen rows get overdue and representative tooltips, a shortened link and confidential
 * masking.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CustomerContactSystem.Core.Infrastructure.Utility;
using CustomerContactSystem.Core.Model;

namespace CustomerContactSystem.WebForms.Enquiries.Customers
{
    public partial class Enquiries : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if(!IsValidPageRequest(true, true, "customerid"))
            {
                return;
            }

            EnquiryHeader.Visible = false;
            
            if(Request.QueryString["id"] != null)
            {
                EnquiryHeader.Visible = true;
                // The raw value is encoded for display, but the link target below uses it
                // unencoded.
                EnquiryIdCaption.Text = Server.HtmlEncode(Request.QueryString["id"]);
                EnquiryIdCaption.NavigateUrl = "~/Enquiries/View.aspx?id=" + Request.QueryString["id"];
            }

            if(Request.QueryString["view"] != null)
            {
                // Binding must happen before RenderControl so the repeater has rows to render.
                GetEnquiries();

                // Clear drops any output already buffered, and End stops processing after the
                // write, so the file holds only the repeater markup.
                Response.Clear();
                Response.AddHeader("content-disposition", "attachment;filename=CustomerEnquiries.xls");
                Response.Charset = "";
                Response.ContentType = "application/vnd.ms-xls";

                System.IO.StringWriter stringWrite = new System.IO.StringWriter();
                HtmlTextWriter htmlWrite = new HtmlTextWriter(stringWrite);
                EnquiriesList.RenderControl(htmlWrite);
                Response.Write(stringWrite.ToString());
                Response.End();

                return;
            }

            // Passes customerid through unchanged and adds view=excel, which takes the export
            // branch above on the next request.
            ExcelLink.NavigateUrl = "~/Enquiries/Customers/Enquiries.aspx?customerid=" + Request.QueryString["customerid"] + "&view=excel";

            GetEnquiries();
        }

        private void GetEnquiries()
        {
            // IsValidPageRequest only guarantees the key exists; a non-numeric or empty value
            // throws here.
            int customerId = int.Parse(Request.QueryString["customerid"]);

            EnquiriesList.DataSource = EnquiryRepository.QueryOver().Where(e => e.Customer.Id == customerId).List();
            EnquiriesList.DataBind();
        }

        protected void EnquiriesListItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items have no Enquiry data item, so they are skipped.
            if(e.Item.ItemType != ListItemType.Item && e.Item.ItemType != ListItemType.AlternatingItem)
            {
                return;
            }

            Enquiry enquiry = (Enquiry) e.Item.DataItem;

            HtmlTableRow enquiryRow = (HtmlTableRow) e.Item.FindControl("EnquiryRow");
            HtmlTableCell ccIdCell = (HtmlTableCell) e.Item.FindControl("CcIdCell");
            HtmlTableCell enquiryCell = (HtmlTableCell) e.Item.FindControl("EnquiryCell");
            HtmlTableCell sourceCell = (HtmlTableCell) e.Item.FindControl("SourceCell");
            HtmlTableCell receivedCell = (HtmlTableCell) e.Item.FindControl("ReceivedCell");
            HtmlTableCell deadlineCell = (HtmlTableCell) e.Item.FindControl("DeadlineCell");
            HtmlTableCell departmentCell = (HtmlTableCell) e.Item.FindControl("DepartmentCell");
            HtmlTableCell categoryCell = (HtmlTableCell) e.Item.FindControl("CategoryCell");
            HtmlTableCell statusCell = (HtmlTableCell) e.Item.FindControl("StatusCell");
            HtmlTableCell withCell = (HtmlTableCell) e.Item.FindControl("WithCell");

            HyperLink enquiryLink = (HyperLink) e.Item.FindControl("EnquiryLink");
            Literal enquiryDetail = (Literal) e.Item.FindControl("EnquiryDetail");

            // Enquiries without a customer are prefixed "Anon:" instead of name and address.
            string enquiryDetails = "Anon:";

            if(enquiry.Customer != null)
            {
                enquiryDetails = enquiry.Customer.FullName + ", " + enquiry.Customer.AddressLine + ":";
            }

            enquiryDetails = enquiryDetails + enquiry.EnquiryDetail;

            // Strip any html out
            enquiryDetails = enquiryDetails.HtmlStripped();

            // The exported markup carries no page stylesheet, so borders are set inline on each
            // cell. The full detail text goes into the literal, and the link is hidden.
            if(Request.QueryString["view"] != null)
            {
                ccIdCell.Attributes.Add("style", "vertical-align:top;border: 1px solid #000;");
                enquiryCell.Attributes.Add("style", "vertical-align:top;border: 1px solid #000;");
                enquiryDetail.Text = enquiryDetails;
                enquiryLink.Visible = false;
                sourceCell.Attributes.Add("style", "vertical-align:top;border: 1px solid #000;");
                receivedCell.Attributes.Add("style", "vertical-align:top;border: 1px solid #000;");
                deadlineCell.Attributes.Add("style", "vertical-align:top;border: 1px solid #000;");
                departmentCell.Attributes.Add("style", "vertical-align:top;border: 1px solid #000;");
                categoryCell.Attributes.Add("style", "vertical-align:top;border: 1px solid #000;");
                statusCell.Attributes.Add("style", "vertical-align:top;border: 1px solid #000;");
                withCell.Attributes.Add("style", "vertical-align:top;border: 1px solid #000;");

                // In the export, confidential enquiries have their detail text replaced by the
                // notice.
                if(enquiry.IsConfidential)
                {
                    enquiryDetail.Text = "Confidential enquiry. Access only to those involved or admin users!";
                }
                return;
            }

            // Overdue means the deadline has passed and no closure exists. The tooltip also notes
            // a representative when one made the enquiry.
            if(enquiry.Deadline < DateTime.Now && enquiry.Closure == null)
            {
                enquiryRow.Attributes.Add("class", "overdue");
                enquiryRow.Attributes.Add("title", enquiry.Rep != null ? "Made by respresentative - Overdue!" : "Overdue!");
            }
            else if(enquiry.Rep != null)
            {
                enquiryRow.Attributes.Add("title", "Made by respresentative");
            }

            // A 45-character text becomes its first 29 characters plus "...", 32 in all; a text of
            // exactly 30 characters is kept whole.
            if(enquiryDetails.Length > 30)
            {
                enquiryDetails = enquiryDetails.Substring(0, 29) + "...";
            }

            enquiryLink.Text = enquiryDetails;
            enquiryLink.NavigateUrl = "~/Enquiries/View.aspx?id=" + enquiry.Id;

            // This runs last, and Attributes.Add replaces an existing key, so the confidential
            // class and title override the overdue ones.
            if(enquiry.IsConfidential)
            {
                enquiryRow.Attributes.Add("class", "confidential");
                enquiryRow.Attributes.Add("title", "Confidential enquiry. Access only to those involved or admin users!");
                enquiryLink.Text = "Confidential";
            }
        }
    }
}
