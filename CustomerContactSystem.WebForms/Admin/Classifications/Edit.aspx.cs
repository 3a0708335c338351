/*
 * Edits the name of one enquiry classification, chosen by the id query-string value. Loading fills
 * the text box from the stored record. Saving reloads the same record, applies the typed name,
 * validates it, updates it and returns to the classification list.
 */
using System;

namespace CustomerContactSystem.WebForms.Admin.Classifications
{
    public partial class Edit : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, true, "id"))
            {
                return;
            }

            GetClassification();
        }

        private void GetClassification()
        {
            // int.Parse throws if id is missing or not numeric.
            int classificationId = int.Parse(Request.QueryString["id"]);            
            var classification = EnquiryClassificationRepository.GetById(classificationId);
            if (classification == null)
            {
                // An unknown id leaves the text box empty and shows no error.
                return;
            }

            ClassificationName.Text = classification.Classification;
        }

        protected void SaveClassificationClick(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, false, "id"))
            {
                return;
            }

            int classificationId = int.Parse(Request.QueryString["id"]);
            // The record is fetched again on save rather than kept from the load, so the update
            // applies to the currently stored record.
            var classification = EnquiryClassificationRepository.GetById(classificationId);
            if (classification == null)
            {
                SaveClassificationResultMessage.Text = "Classification not found!";
                return;
            }

            classification.Classification = ClassificationName.Text;

            if (!IsValidObject(classification, SaveClassificationResultMessage))
            {
                return;
            }

            EnquiryClassificationRepository.Update(classification);

            Response.Redirect("~/Admin/Classifications/List.aspx");
        }
    }
}
