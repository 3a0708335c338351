/*
 * Validates the application's configuration on each page load and reports each setting's outcome
 * in its own Literal control on the page. Page_Load runs ten independent checks, and each one
 * writes only to its own Literal. Most checks look up a configured id or name through a repository
 * and show "Success!" when a record is found. Only the remote-service check and the database check
 * catch exceptions. An exception from any other check ends Page_Load, so the checks after it leave
 * their Literals unset.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using CustomerContactSystem.Core.Model;
using dravavel.FixYourStreetDotNet;
namespace CustomerContactSystem.WebForms
{
    public partial class SettingsCheck : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            DoFysConnectionCheck();
            DoDatabaseCheck();
            DoAdminUsernameCheck();
            DoDefaultGroupCheck();
            DoDefaultRoleCheck();
            DoCategoryMatchUpsCheck();
            DoDefaultclassificationCheck();
            DoDefaultSubmitterCheck();
            DoDefaultRefereeCheck();
            DoDefaultSourceCheck();
        }

        /// <summary>
        /// Do a check for FYS connection settings
        /// </summary>
        private void DoFysConnectionCheck()
        {
            var fysUrl = ConfigSettings.FixYourStreetUrl;
            var fysFolder = ConfigSettings.FixYourStreetApiFolder;
            var fysApiVersion = ConfigSettings.FixYourStreetApiVersion;

            // The client is built only from the three configured values, so a wrong URL, folder or
            // API version shows up as a failure here.
            var client = new FixYourStreetClient(fysUrl, fysFolder, fysApiVersion);
            try
            {
                // Any exception at all, not just a network error, is reported as a connection
                // failure with the proxy hint.
                var lastId = client.GetIncidentIdLastUsed();
                FysConnectionCheck.Text = "Success! Last Id used for your Authority:" + lastId;
            }
            catch (Exception)
            {
                FysConnectionCheck.Text = "Failed - Cannot connect to " + fysUrl + " from server. Check your proxy settings.";
            }
        }

        /// <summary>
        /// Check that connection settings work
        /// </summary>
        private void DoDatabaseCheck()
        {
            try
            {
                // The query has no filter, so success shows that the table could be queried, not
                // that it holds any data.
                EnquiryRepository.QueryOver().List();   // should always return the db, no filter conditions just throw. At worst zero records
                DatabaseConnectionCheck.Text = "Success!";
            }
            catch (Exception)
            {
                DatabaseConnectionCheck.Text = "Failed! - Have you created your database and tables?";
            }
        }

        /// <summary>
        /// Check that Admin Username matches a user
        /// </summary>
        private void DoAdminUsernameCheck()
        {
            // A null result, meaning no user has the configured username, is the only failure case
            // reported here.
            var adminUser = UserRepository.QueryOver()
                .Where(u => u.Username == ConfigSettings.AdminUsername)
                .SingleOrDefault();
            AdminUsernameCheck.Text = adminUser != null ? "Success!" : "Failed! - AdminUsername in web.config does not match a username in your user table.";
        }

        /// <summary>
        /// Check that default group exists
        /// </summary>
        private void DoDefaultGroupCheck()
        {
            // A missing record comes back as null, and that null is what selects the failure
            // message.
            var defaultGroup = UserGroupRepository.GetById(ConfigSettings.DefaultGroupId);
            DefaultGroupCheck.Text = defaultGroup != null ? "Success!" : "Failed! - DefaultGroupId in web.config does not match an Id in your UserGroups table";
        }

        /// <summary>
        /// Check that default role exists
        /// </summary>
        private void DoDefaultRoleCheck()
        {
            var defaultRole = UserRoleRepository.GetById(ConfigSettings.DefaultRoleId);
            DefaultRoleCheck.Text = defaultRole != null ? "Success!" : "Failed! - DefaultRoleId in web.config does not match an Id in your UserRoles table";
        }

        /// <summary>
        /// Do the Category matchups exist?
        /// </summary>
        private void DoCategoryMatchUpsCheck()
        {
            // The Literal is cleared first because its text collects one line per missing id, and
            // an empty text afterwards means every id was found.
            CategoryMatchUpsCheck.Text = "";
            var matchUpIds = GetInternalCategoryMatchUpIds();
            foreach (var id in matchUpIds)
            {
                var category = EnquiryCategoryRepository.GetById(id);
                if (category == null) CategoryMatchUpsCheck.Text += "No match found in EnquiryCategories table for Id " + id + "<br />";
            }
            // For example, with CategoryMatchUps set to "1:10,2:20" and only id 20 missing, the
            // result is "Failed!<br />No match found in EnquiryCategories table for Id 20<br />".
            if (CategoryMatchUpsCheck.Text.Length == 0) CategoryMatchUpsCheck.Text = "Success!";
            else CategoryMatchUpsCheck.Text = "Failed!<br />" + CategoryMatchUpsCheck.Text;
        }

        /// <summary>
        /// Get ids for the internal id categories from the CategoryMatchUps setting.
        /// </summary>
        private static IEnumerable<int> GetInternalCategoryMatchUpIds()
        {
            // Only the second id of each pair is kept, so the first id in each pair is never
            // checked against anything.
            var idsArray = new List<int>();
            var matchUpString = ConfigurationManager.AppSettings["CategoryMatchUps"];    // [fysId]:[crmId],[fysId]:[crmId]
            // For "5:12,7:30" the pairs are "5:12" and "7:30", giving the ids 12 and 30. If the
            // setting is missing, Split is called on null, and the exception from that propagates
            // out of the page.
            var matchUpArray = matchUpString.Split(',');
            foreach (var matchUp in matchUpArray)       // [fysId]:[crmId]
            {
                var ids = matchUp.Split(':');           // [fysId],[crmId]
                // An entry without a colon fails on ids[1], and a non-numeric id fails in
                // int.Parse. Neither failure is caught here.
                idsArray.Add(int.Parse(ids[1]));        // grab crmId
            }
            return idsArray;
        }

        /// <summary>
        /// Check that default classification exists
        /// </summary>
        private void DoDefaultclassificationCheck()
        {
            var defaultClassification = EnquiryClassificationRepository.GetById(ConfigSettings.DefaultFysClassification);
            DefaultClassificationCheck.Text = defaultClassification != null ? "Success!" : "Failed! - DefaultFysClassification in web.config does not match an Id in your EnquiryClassification table";
        }

        /// <summary>
        /// Check that default submitter id exists
        /// </summary>
        private void DoDefaultSubmitterCheck()
        {
            // The submitter is looked up in the Users table by id, unlike the admin check, which
            // matches on username.
            var defaultSubmitter = UserRepository.GetById(ConfigSettings.DefaultFysSubmitter);
            DefaultSubmitterCheck.Text = defaultSubmitter != null ? "Success!" : "Failed! - DefaultFysSubmitter in web.config does not match an Id in your Users table";
        }

        /// <summary>
        /// Check that Default referee id exists
        /// </summary>
        private void DoDefaultRefereeCheck()
        {
            // The referee is also looked up in the Users table, so one user id can satisfy both
            // this check and the submitter check.
            var defaultReferee = UserRepository.GetById(ConfigSettings.DefaultFysReferee);
            DefaultRefereeCheck.Text = defaultReferee != null ? "Success!" : "Failed! - DefaultFysReferee in web.config does not match an Id in your Users table";
        }

        /// <summary>
        /// Check that Default Source Id exists
        /// </summary>
        private void DoDefaultSourceCheck()
        {
            // The source id comes from ConfigSettings like the other defaults.
            var source = EnquirySourceRepository.GetById(ConfigSettings.FysSourceId);
            DefaultSourceCheck.Text = source != null ? "Success!" : "Failed! - FysSourceId does not match an Id in your EnquirySources table.";
        }
    }
}
