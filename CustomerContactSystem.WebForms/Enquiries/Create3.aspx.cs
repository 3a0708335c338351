/*
 * Builds and saves a new enquiry from a form. Page_Load hides the fix-your-street fields for type
 * "fpoc" and fills the classification, source, rep and department drop-downs. On submit, the
 * selected ids become entity references, and the category is derived from the department through a
 * "General" category that is created when missing. After validation the enquiry is added, then its
 * history entry and comma-separated tags are attached. A final Update saves those, and the user is
 * redirected to Create4 with the same type.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CustomerContactSystem.Core.Infrastructure.Utility;
using CustomerContactSystem.Core.Model;
using NHibernate.Criterion;

namespace CustomerContactSystem.WebForms.Enquiries
{
    public partial class Create3 : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, true, "type")) return;

            // Only "fpoc" hides these controls; every other type shows them.
            if (Request.QueryString["type"] == "fpoc")
            {
                FixYourStreetIdCaption.Visible = false;
                FixYourStreetId.Visible = false;
                DeadlineCaption.Visible = false;
                Deadline.Visible = false;
                FixYourStreetWarning.Visible = false;
            }

            GetClassifications();
            GetSources();
            GetReps();
            GetDepartments();
        }

        private void GetClassifications()
        {
            var classifications = EnquiryClassificationRepository.QueryOver().OrderBy(c => c.Classification).Asc.List();
            BindDropDownList(Classifications, classifications, "Classification", "Id", "--Select--", "0");
        }

        private void GetSources()
        {
            var sources = EnquirySourceRepository.QueryOver().OrderBy(s => s.SourceName).Asc.List();
            BindDropDownList(Sources, sources, "SourceName", "Id", "--Select--", "0");
        }

        private void GetReps()
        {
            // Only active reps are offered, ordered by first name then second name.
            var reps = RepRepository.QueryOver().Where(r => r.IsActive).OrderBy(r => r.FirstName).Asc.ThenBy(r => r.SecondName).Asc.List();
            BindDropDownList(Reps, reps, "FullName", "Id", "--Select--", "0");
        }

        private void GetDepartments()
        {
            var departments = DepartmentRepository.QueryOver().OrderBy(d => d.DepartmentName).Asc.List();
            BindDropDownList(Departments, departments, "DepartmentName", "Id", "--Select--", "0");
        }

        protected void CreateEnquiryNextClick(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, false, "type")) return;

            // A customerId of 0 means no customer is attached to the enquiry.
            var customerId = 0;
            DateTime deadlineDate;
            var dateReceived = DateTime.Now;

            // Only "ffu" reads the deadline box, and a failed TryParse leaves DateTime.MinValue;
            // every other type uses the received time as the deadline.
            if (Request.QueryString["type"] == "ffu")
                DateTime.TryParse(Deadline.Text, out deadlineDate);
            else
                deadlineDate = dateReceived;

            if (Request.QueryString["customer"] != null)
                customerId = int.Parse(Request.QueryString["customer"]);

            // A blank or non-numeric fix-your-street id becomes 0.
            int fixYourStreetId;
            int.TryParse(FixYourStreetId.Text, out fixYourStreetId);

            // For department id 0, GetDefaultCategory returns null, so the enquiry has no
            // category.
            var department = DepartmentRepository.LoadReference(int.Parse(Departments.SelectedItem.Value));
            var category = GetDefaultCategory(department.Id);

            // The detail text is stripped first and newlines are turned into <br /> afterwards, so
            // the inserted tags survive.
            var enquiry = new Enquiry
                {
                    FixYourStreetId = fixYourStreetId,
                    DateOfEnquiry = dateReceived,
                    Classification = EnquiryClassificationRepository.LoadReference(int.Parse(Classifications.SelectedItem.Value)),
                    Category = category,
                    Source = EnquirySourceRepository.LoadReference(int.Parse(Sources.SelectedItem.Value)),
                    SubmittedBy = LoggedUser,
                    SubmittedByDepartment = LoggedUser.Department,
                    SubmittedByGroup = LoggedUser.UserGroup,
                    EnquiryDetail = EnquiryDetail.Text.HtmlStripped().Replace("\n", "<br />"),
                    Deadline = deadlineDate,
                    IsMediaEnquiry = IsMediaEnquiry.Checked,
                    IsConfidential = IsConfidential.Checked,
                    CurrentStatus = "Submitted by " + LoggedUser.DisplayName,
                    FirstResponseTime = 0
                };

            // Index 0 is the leading entry, so choosing it leaves the rep unset.
            if (Reps.SelectedIndex > 0)
                enquiry.Rep = RepRepository.LoadReference(int.Parse(Reps.SelectedItem.Value));

            if (customerId > 0)
                enquiry.Customer = CustomerRepository.LoadReference(customerId);

            if (!IsValidObject(enquiry, CreateEnquiryResultMessage))
            {
                // Since the category comes from the department, the validation message for a
                // missing category is reworded to name the department.
                CreateEnquiryResultMessage.Text = CreateEnquiryResultMessage.Text.Replace("Category is required!", "Department is required!");
                return;
            }

            // History and tags are attached after Add and are persisted by the Update below.
            EnquiryRepository.Add(enquiry);

            enquiry.AddHistory(enquiry.DateOfEnquiry, enquiry.CurrentStatus);

            if (Tags.Text.Trim().Length > 0)
            {
                // Tag names are split on commas but not trimmed, so "roads" and " roads" are
                // looked up as different names, and "a,,b" includes an empty name.
                var tagsToApply = Tags.Text.Split(',');
                foreach (var t in tagsToApply)
                {
                    var tag = GetOrCreateTag(t);
                    enquiry.AddTag(LoggedUser.DisplayName, tag);
                }
            }

            EnquiryRepository.Update(enquiry);

            Response.Redirect("~/Enquiries/Create4.aspx?id=" + enquiry.Id + "&type=" + Request.QueryString["type"]);
        }

        /// <summary>
        /// Returns the department's "General" category, creating it as selectable when none exists;
        /// SingleOrDefault throws if more than one matches.
        /// </summary>
        private EnquiryCategory GetDefaultCategory(int departmentId)
        {
            if (departmentId == 0) return null;

            EnquiryCategory defaultCategory = EnquiryCategoryRepository.QueryOver().Where(c => c.CategoryName == "General" && c.Department.Id == departmentId).SingleOrDefault();

            if (defaultCategory == null)
            {
                defaultCategory = new EnquiryCategory
                    {
                        AvailableForSelection = true,
                        CategoryName = "General",
                        Department = DepartmentRepository.LoadReference(departmentId)
                    };

                EnquiryCategoryRepository.Add(defaultCategory);
            }

            return defaultCategory;
        }

        /// <summary>
        /// Finds a tag by exact name, or adds a new one with that name.
        /// </summary>
        private Tag GetOrCreateTag(string tagName)
        {
            Tag tagToReturn = TagRepository.QueryOver().Where(t => t.TagName == tagName).SingleOrDefault();
            if (tagToReturn == null)
            {
                tagToReturn = new Tag { TagName = tagName };
                TagRepository.Add(tagToReturn);
            }

            return tagToReturn;
        }
    }
}
