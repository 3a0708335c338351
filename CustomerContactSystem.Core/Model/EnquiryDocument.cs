/*
 * Describes a file attached to an enquiry and builds the year-and-month folder it is stored under.
 * Validate requires the enquiry, uploader, file and document names, type and date;
 * DocumentDescription is not checked.
 */
using System;
using CustomerContactSystem.Core.Infrastructure.Domain;

namespace CustomerContactSystem.Core.Model
{
    public class EnquiryDocument : Entity
    {
        //Required
        public virtual Enquiry Enquiry { get; set; }
        public virtual DateTime DateAdded { get; set; }
        public virtual User AddedBy { get; set; }
        public virtual string FileName { get; set; }
        public virtual string DocumentName { get; set; }
        public virtual string DocumentDescription { get; set; }
        public virtual string DocumentType { get; set; }

        public virtual string SavePath()
        {
            // In a custom format string, '/' is the current culture's date separator and MMMM is
            // that culture's full month name. Under an English culture that uses '/', a March
            // document therefore gives the four-digit year, '/', then "March".
            var yearMonthFolder = DateAdded.ToString("yyyy/MMMM");

            // The result is wrapped in leading and trailing slashes and does not include the file
            // name.
            return "/" + yearMonthFolder + "/";
        }

        protected override void Validate()
        {
            if (Enquiry == null)
            {
                AddBrokenRule(new BusinessRule("Enquiry", "Enquiry is required!"));
            }

            if (AddedBy == null || AddedBy.Id == 0)
            {
                AddBrokenRule(new BusinessRule("AddedBy", "Added by is required!"));
            }
            
            if (string.IsNullOrEmpty(FileName))
            {
                AddBrokenRule(new BusinessRule("FileName", "File name is required!"));
            }

            if (string.IsNullOrEmpty(DocumentName))
            {
                AddBrokenRule(new BusinessRule("DocumentName", "Document name is required!"));
            }

            if (string.IsNullOrEmpty(DocumentType))
            {
                AddBrokenRule(new BusinessRule("DocumentType", "Document type is required!"));
            }

            // This rule is keyed "Added", not "DateAdded".
            if (DateAdded == DateTime.MinValue)
            {
                AddBrokenRule(new BusinessRule("Added", "Added is required!"));
            }
        }
    }
}
