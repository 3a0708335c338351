/*
 * Creates an enquiry source from the name in the text box, checks it with IsValidObject, saves it,
 * and then goes back to the sources list.
 */
using CustomerContactSystem.Core.Model;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CustomerContactSystem.WebForms.Admin.Sources
{
    public class Create : BasePage
    {
        protected Label SourceNameCaption;
        protected TextBox SourceName;
        protected Button CreateNewSource;
        protected Label CreateNewSourceResultMessage;

        protected void Page_Load(object sender, EventArgs e) { }

        protected void CreateNewSourceClick(object sender, EventArgs e)
        {
            var newSource = new EnquirySource { SourceName = this.SourceName.Text };

            // If the new source fails the check, nothing is saved and the result label is handed
            // to IsValidObject.
            if (!IsValidObject(newSource, this.CreateNewSourceResultMessage))
                return;

            EnquirySourceRepository.Add(newSource);

            // Redirecting after the save means a browser refresh does not post the form again.
            Response.Redirect("~/Admin/Sources/List.aspx");
        }
    }
}
