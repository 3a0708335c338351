/*
 * Builds an active Rep from the three text boxes when the button is clicked, saves it through
 * RepRepository only if IsValidObject accepts it, then redirects to the rep list.
 */
using System;
using CustomerContactSystem.Core.Model;

namespace CustomerContactSystem.WebForms.Admin.Reps
{
    public partial class Create : BasePage
    {
        protected void Page_Load (object sender, EventArgs e)
        {
        }
        
        protected void CreateNewRepClick (object sender, EventArgs e)
        {
            var newRep = new Rep
            {
                FirstName = FirstName.Text,
                SecondName = SecondName.Text,
                Email = Email.Text,
                IsActive = true
            };

            // When validation rejects the rep, nothing is saved and no redirect happens.
            if (IsValidObject(newRep, ErrorMsg))
            {
                RepRepository.Add(newRep);
                Response.Redirect("~/Admin/Reps/List.aspx#" + newRep.Id);
            }
        }
    }
}
