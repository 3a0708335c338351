/*
 * Loads a rep named by the "id" query string into the edit form on the first request. When the
 * update button posts back, it reloads that rep, copies the form values onto it, validates it and
 * saves it. Both paths need a logged-in user and the id.
 */
using System;


namespace CustomerContactSystem.WebForms.Admin.Reps
{
    public partial class Edit : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsValidPageRequest(loggedUserRequired: true, ensureNotPostBack: true, requiredQueryStrings: "id"))
            {
                return;
            }
            // Binding runs only on the first, non-postback request, so values the user typed
            // survive until UpdateRepClick reads them.
            GetRep();
        }

        //binds rep from database
        private void GetRep()
        {
            var id = Int32.Parse(Request.QueryString["id"]);
            var rep = RepRepository.GetById(id);

            if (rep == null)
            {
                return;
            }

            FirstName.Text = rep.FirstName;
            SecondName.Text = rep.SecondName;
            Email.Text = rep.Email;
            IsActive.Checked = rep.IsActive;
        }

        //when update button is clicked
        protected void UpdateRepClick(object sender, EventArgs e)
        {
            // ensureNotPostBack is false here because a button click always arrives as a postback.
            if (!IsValidPageRequest(loggedUserRequired: true, ensureNotPostBack: false, requiredQueryStrings: "id"))
            {
                return;
            }
            var id = Int32.Parse(Request.QueryString["id"]);
            var rep = RepRepository.GetById(id);

            if (rep == null)
            {
                // An unknown id ends the request silently, with no message shown.
                return;
            }

            rep.FirstName = FirstName.Text;
            rep.SecondName = SecondName.Text;
            rep.Email = Email.Text;
            rep.IsActive = IsActive.Checked;

            if (!IsValidObject(rep, ErrorMsg))
            {
                return;
            }

            RepRepository.Update(rep);
            Response.Redirect("~/Admin/Reps/List.aspx#" + rep.Id);
        }
    }
}
