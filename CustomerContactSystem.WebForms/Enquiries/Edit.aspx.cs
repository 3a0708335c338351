/*
 * Edits an enquiry's classification, source, rep, flags and detail, plus its Fix Your Street id
 * and deadline when it has a first referral. Page_Load binds the four drop-down lists before
 * GetEnquiry selects the enquiry's current values in them. On submit, GetChanges compares the
 * stored enquiry with the posted controls before any field is overwritten. The fields are then set
 * and validated, one history entry is added per change, and the enquiry is saved. A changed
 * department is not stored here but passed on to EditNewDepartment.aspx.
 */
using System;
using System.Collections.Generic;
using CustomerContactSystem.Core.Model;
using CustomerContactSystem.Core.Infrastructure.Utility;
using System.Web.UI.WebControls;
using System.Globalization;

namespace CustomerContactSystem.WebForms.Enquiries
{
    public partial class Edit : BasePage
    {
        /// <summary>
        /// Runs on the first request only: on a postback IsValidPageRequest returns false, so the
        /// posted values reach the click handler unchanged.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, true, "id"))
            {
                return;
            }

            // The id text is shown and appended to the link URL as given.
            EnquiryIdCaption.Text = Request.QueryString["id"];
            EnquiryIdCaption.NavigateUrl = "~/Enquiries/View.aspx?id=" + Request.QueryString["id"];
            
            // The lists must be bound first, because GetEnquiry selects items by value and may
            // append an inactive rep to the bound Reps list.
            GetClassifications();
            GetSources();
            GetReps();
            GetDepartments();
            GetEnquiry();
        }

        void GetClassifications()
        {
            // Each lookup list is sorted by its display name and bound with a placeholder item
            // valued "0".
            var classifications = EnquiryClassificationRepository.QueryOver().OrderBy(c => c.Classification).Asc.List();

            BindDropDownList(Classifications, classifications, "Classification", "Id", "--Select--", "0");
        }

        void GetSources()
        {
            var sources = EnquirySourceRepository.QueryOver().OrderBy(s => s.SourceName).Asc.List();

            BindDropDownList(Sources, sources, "SourceName", "Id", "--Select--", "0");
        }

        void GetReps()
        {
            // Only active reps are listed; GetEnquiry adds an enquiry's inactive rep so that it stays selected.
            var reps = RepRepository.QueryOver().Where(r => r.IsActive).OrderBy(r => r.FirstName).Asc.ThenBy(r => r.SecondName).Asc.List();

            // GetEnquiry selects value "0" for an enquiry with no rep, and the click handler
            // treats index 0 as no rep.
            BindDropDownList(Reps, reps, "FullName", "Id", "--N/A--", "0");
        }

        void GetDepartments()
        {
            var departments = DepartmentRepository.QueryOver().OrderBy(d => d.DepartmentName).Asc.List();

            BindDropDownList(Departments, departments, "DepartmentName", "Id", "--Select--", "0");
        }

        void GetEnquiry()
        {
            // When no enquiry has this id, the lists keep their placeholders and the Fix Your
            // Street and deadline fields stay visible.
            var id = int.Parse(Request.QueryString["id"]);
            var enquiry = EnquiryRepository.GetById(id);
            
            if (enquiry == null)
            {
                return;
            }

            FixYourStreetId.Text = enquiry.FixYourStreetId.ToString(CultureInfo.InvariantCulture);
            // Ids are written with the invariant culture so they compare with the list item values
            // as plain digits.
            SetDropDownListIndexFromValue(Classifications, enquiry.Classification.Id.ToString(CultureInfo.InvariantCulture));
            // The department is read through the enquiry's category.
            SetDropDownListIndexFromValue(Departments, enquiry.Category.Department.Id.ToString(CultureInfo.InvariantCulture));
            SetDropDownListIndexFromValue(Sources, enquiry.Source.Id.ToString(CultureInfo.InvariantCulture));
            IsMediaEnquiry.Checked = enquiry.IsMediaEnquiry;
            IsConfidential.Checked = enquiry.IsConfidential;
            // Example: if the enquiry's rep 7 is inactive, Reps has no item "7", so one is
            // appended with that rep's name before the selection below.
            if (enquiry.Rep != null && Reps.Items.FindByValue(enquiry.Rep.Id.ToString(CultureInfo.InvariantCulture)) == null)
            {
                Reps.Items.Add(new ListItem(enquiry.Rep.FullName, enquiry.Rep.Id.ToString(CultureInfo.InvariantCulture)));
            }
            SetDropDownListIndexFromValue(Reps, enquiry.Rep != null ? enquiry.Rep.Id.ToString(CultureInfo.InvariantCulture) : "0");
            // Stored detail uses "<br />" for line breaks; it is shown with line breaks and
            // UpdateEnquiryClick turns them back into "<br />".
            EnquiryDetail.Text = enquiry.EnquiryDetail.Replace("<br />", "\n");
            // The deadline is written as day/month/year with 24-hour time, and GetChanges compares
            // the posted text against this same format.
            Deadline.Text = enquiry.Deadline.ToString("dd/MM/yyyy HH:mm");

            // Without a first referral these fields are hidden, and the click handler and
            // GetChanges also leave the Fix Your Street id and deadline untouched.
            if (enquiry.FirstReferral == null)
            {
                FixYourStreetIdCaption.Visible = false;
                FixYourStreetId.Visible = false;
                DeadlineCaption.Visible = false;
                Deadline.Visible = false;
                FixYourStreetWarning.Visible = false;
            }
        }

        protected void UpdateEnquiryClick(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(true, false, "id"))
            {
                return;
            }
            
            int enquiryId = int.Parse(Request.QueryString["id"]);
            
            var enquiry = EnquiryRepository.GetById(enquiryId);
            
            if (enquiry == null)
            {
                UpdateEnquiryResultMessage.Text = "Error Enquiry not found!";
                return;
            }

            // Changes are gathered before any property is assigned below, because GetChanges reads
            // the stored values from this same enquiry object.
            IEnumerable<EnquiryHistory> changesHistory = GetChanges(enquiry);

            int newFixYourStreetId;
            // The TryParse results are not checked: text that does not parse gives 0 for the id
            // and DateTime.MinValue for the deadline.
            int.TryParse(FixYourStreetId.Text, out newFixYourStreetId);

            DateTime newDeadline;

            DateTime.TryParse(Deadline.Text, out newDeadline);

            // Both values are assigned only for an enquiry with a first referral, matching the
            // fields that GetEnquiry shows.
            if (enquiry.FirstReferral != null)
            {
                enquiry.FixYourStreetId = newFixYourStreetId;
                enquiry.Deadline = newDeadline;
            }

            // A placeholder value of "0" is parsed and passed to LoadReference like any other id.
            enquiry.Classification = EnquiryClassificationRepository.LoadReference(int.Parse(Classifications.SelectedItem.Value));
            enquiry.Source = EnquirySourceRepository.LoadReference(int.Parse(Sources.SelectedItem.Value));
            enquiry.IsMediaEnquiry = IsMediaEnquiry.Checked;
            enquiry.IsConfidential = IsConfidential.Checked;
            // Index 0 is the "--N/A--" item and clears the rep; any other index loads the rep by
            // its id.
            enquiry.Rep = (Reps.SelectedIndex == 0) ? null : RepRepository.LoadReference(int.Parse(Reps.SelectedItem.Value));
            // HTML is stripped before each line break is turned into "<br />", so the only markup kept is the
            // line breaks added here.
            enquiry.EnquiryDetail = EnquiryDetail.Text.HtmlStripped().Replace("\n", "<br />");

            // On failure the enquiry is already changed in memory, but no history is added, Update
            // is skipped and the page renders again.
            if (!IsValidObject(enquiry, UpdateEnquiryResultMessage))
            {
                return;
            }

            // update enquiry history
            foreach (EnquiryHistory eventDetail in changesHistory)
            {
                // Each change gets one history entry, all with the single timestamp taken in
                // GetChanges.
                enquiry.AddHistory(eventDetail.EventDate, eventDetail.EventDetail);
            }

            EnquiryRepository.Update(enquiry);

            // Example: an enquiry in department 3 saved with department 5 selected goes to
            // EditNewDepartment.aspx with dept=5, after the other edits are already saved.
            if (enquiry.Category.Department.Id.ToString(CultureInfo.InvariantCulture) != Departments.SelectedItem.Value)
            {
                Response.Redirect("~/Enquiries/EditNewDepartment.aspx?id=" + enquiry.Id + "&dept=" + Departments.SelectedItem.Value);
                return;
            }

            Response.Redirect("~/Enquiries/View.aspx?id=" + enquiry.Id);
        }

        /// <summary>
        /// Builds one EnquiryHistory for each field whose posted value differs from the stored one,
        /// recording the old and new values and the logged-in user's display name. It changes
        /// nothing on the enquiry itself; UpdateEnquiryClick adds the entries only after
        /// validation.
        /// </summary>
        IEnumerable<EnquiryHistory> GetChanges(Enquiry enquiry)
        {
            // One timestamp is shared, so every change from a single save carries the same event
            // date.
            DateTime now = DateTime.Now;

            List<EnquiryHistory> changes = new List<EnquiryHistory>();

            if (enquiry.FirstReferral != null)
            {
                // The posted text is trimmed for the comparison but logged as typed. Example:
                // stored 0 with posted " 0 " is no change, while posted "42" logs a change from 0
                // to 42.
                if (enquiry.FixYourStreetId.ToString(CultureInfo.InvariantCulture) != FixYourStreetId.Text.Trim())
                {
                    changes.Add(new EnquiryHistory
                    {
                        EventDate = now,
                        EventDetail = "Fix Your Street Id changed from " + enquiry.FixYourStreetId + " to " + FixYourStreetId.Text + " by " + LoggedUser.DisplayName
                    });
                }

                // This is compared as text in the format GetEnquiry writes, so a deadline left as
                // shown is not logged.
                if (enquiry.Deadline.ToString("dd/MM/yyyy HH:mm") != Deadline.Text.Trim())
                {
                    changes.Add(new EnquiryHistory
                    {
                        EventDate = now,
                        EventDetail = "Deadline changed from " + enquiry.Deadline.ToString("dd/MM/yyyy HH:mm") + " to " + Deadline.Text + " by " + LoggedUser.DisplayName
                    });
                }
            }

            // The old name comes from the stored classification and the new one from the selected
            // item's text.
            if (enquiry.Classification.Id.ToString(CultureInfo.InvariantCulture) != Classifications.SelectedItem.Value)
            {
                changes.Add(new EnquiryHistory
                {
                    EventDate = now,
                    EventDetail = "Classification changed from " + enquiry.Classification.Classification + " to " + Classifications.SelectedItem.Text + " by " + LoggedUser.DisplayName
                });
            }

            if (enquiry.Source.Id.ToString(CultureInfo.InvariantCulture) != Sources.SelectedItem.Value)
            {
                changes.Add(new EnquiryHistory
                {
                    EventDate = now,
                    EventDetail = "Source changed from " + enquiry.Source.SourceName + " to " + Sources.SelectedItem.Text + " by " + LoggedUser.DisplayName
                });
            }

            // The flag entries record only the new state, since the old one is its opposite.
            if (enquiry.IsMediaEnquiry != IsMediaEnquiry.Checked)
            {
                changes.Add(new EnquiryHistory
                {
                    EventDate = now,
                    EventDetail = (IsMediaEnquiry.Checked) ? "Set as Media Enquiry by " + LoggedUser.DisplayName : "Set as not Media Enquiry by " + LoggedUser.DisplayName
                });
            }

            if (enquiry.IsConfidential != IsConfidential.Checked)
            {
                changes.Add(new EnquiryHistory
                {
                    EventDate = now,
                    EventDetail = (IsConfidential.Checked) ? "Set as Confidential by " + LoggedUser.DisplayName : "Set as not Confidential by " + LoggedUser.DisplayName
                });
            }

            // The three rep checks cover set from none, removed, and changed to another rep.
            if (enquiry.Rep == null && Reps.SelectedIndex > 0)
            {
                changes.Add(new EnquiryHistory
                {
                    EventDate = now,
                    EventDetail = "Rep set on enquiry to " + Reps.SelectedItem.Text + " by " + LoggedUser.DisplayName
                });
            }

            if (enquiry.Rep != null && Reps.SelectedIndex == 0)
            {
                changes.Add(new EnquiryHistory
                {
                    EventDate = now,
                    EventDetail = "Rep " + enquiry.Rep.FullName + " removed by " + LoggedUser.DisplayName
                });
            }

            // When both sides have a rep, a change is logged only if the selected id differs from
            // the stored rep's id.
            if (enquiry.Rep != null && Reps.SelectedIndex > 0)
            {
                if (enquiry.Rep.Id.ToString(CultureInfo.InvariantCulture) != Reps.SelectedItem.Value)
                {
                    changes.Add(new EnquiryHistory
                    {
                        EventDate = now,
                        EventDetail = "Rep changed from " + enquiry.Rep.FullName + " to " + Reps.SelectedItem.Text + " by " + LoggedUser.DisplayName
                    });
                }
            }

            // Uses the same line-break form shown in the textbox, so an unedited detail is not logged as
            // changed.
            if (enquiry.EnquiryDetail.Replace("<br />", "\n") != EnquiryDetail.Text.Trim())
            {
                changes.Add(new EnquiryHistory
                {
                    EventDate = now,
                    EventDetail = "Enquiry detail updated by " + LoggedUser.DisplayName
                });
            }

            // An empty list means nothing was edited, so no history is added.
            return changes;
        }        
    }
}
