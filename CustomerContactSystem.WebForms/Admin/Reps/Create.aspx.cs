using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CustomerContactSystem.Core.Model;
using CustomerContactSystem.Core.Infrastructure;
using CustomerContactSystem.Core.Infrastructure.DataAccess;
using System.Collections.Generic;
using CustomerContactSystem.Core.AppServices.Query;

namespace CustomerContactSystem.WebForms.Admin.Reps
{
    public partial class Create : BasePage
    {
        protected new void Page_Load (object sender, EventArgs e)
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

            if (IsValidObject(newRep, ErrorMsg))
            {
                RepRepository.Add(newRep);
                Response.Redirect("~/Admin/Reps/List.aspx#" + newRep.Id);
            }
        }
    }
}
