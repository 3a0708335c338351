/*
 * Builds an enquiry classification from the typed name and checks it with IsValidObject. Only if
 * that check passes is it added through the repository, followed by a redirect to the
 * classification list.
 */
using System;
using CustomerContactSystem.Core.Model;

namespace CustomerContactSystem.WebForms.Admin.Classifications
{
    public partial class Create : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {            
        }

        protected void CreateNewClassificationClick(object sender, EventArgs e)
        {
            EnquiryClassification classification = new EnquiryClassification
                {
                    Classification = ClassificationName.Text
                };

            // When IsValidObject returns false, nothing is added and there is no redirect, so this
            // page renders again with the result label that was passed to the check.
            if (!IsValidObject(classification, CreateNewClassificationResultMessage))
            {
                return;
            }

            EnquiryClassificationRepository.Add(classification);

            Response.Redirect("~/Admin/Classifications/List.aspx");
        }
    }
}
