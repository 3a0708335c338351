/*
 * Base page for the site's forms, giving each page its data access, configuration and request
 * helpers. The constructor asks StructureMap to fill the settable repository and email properties,
 * while settings, the user repository and the logged-in user come from the master page cast to
 * Site. Pages call IsValidPageRequest first in Page_Load, read typed query-string values through
 * the QueryStringOr helpers, fill drop-down lists through the binding helpers, and check an
 * entity's business rules with IsValidObject before saving it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using CustomerContactSystem.Core.Infrastructure.Configuration;
using CustomerContactSystem.Core.Infrastructure.DataAccess;
using CustomerContactSystem.Core.Infrastructure.Domain;
using CustomerContactSystem.Core.Infrastructure.Email;
using CustomerContactSystem.Core.Model;
using StructureMap;

namespace CustomerContactSystem.WebForms
{
    public class BasePage : Page
    {
        /// <summary>
        /// Read from the master page, so this needs a Site master; a master of another type makes
        /// the cast throw.
        /// </summary>
        public IApplicationSettings ConfigSettings
        {
            get { return SiteMaster.ConfigSettings; }
        }
        
        public IEmailService EmailService { get; set; }

        public INhibernateRepository<Customer> CustomerRepository { get; set; }

        public INhibernateRepository<Department> DepartmentRepository { get; set; }

        public INhibernateRepository<Enquiry> EnquiryRepository { get; set; }

        public INhibernateRepository<EnquiryCategory> EnquiryCategoryRepository { get; set; }

        public INhibernateRepository<EnquiryClassification> EnquiryClassificationRepository { get; set; }

        public INhibernateRepository<EnquiryClosure> EnquiryClosureRepository { get; set; }

        public INhibernateRepository<EnquiryCommitmentClosure> EnquiryCommitmentClosureRepository { get; set; }

        public INhibernateRepository<EnquiryCurrentReferral> EnquiryCurrentReferralRepository { get; set; }

        public INhibernateRepository<EnquiryDeletion> EnquiryDeletionRepository { get; set; }

        public INhibernateRepository<EnquiryFirstReferral> EnquiryFirstReferralRepository { get; set; }

        public INhibernateRepository<EnquiryReferral> EnquiryReferralRepository { get; set; }

        public INhibernateRepository<EnquirySource> EnquirySourceRepository { get; set; }

        public INhibernateRepository<Rep> RepRepository { get; set; }

        public INhibernateRepository<Tag> TagRepository { get; set; }

        public INhibernateRepository<UserGroup> UserGroupRepository { get; set; }

        public INhibernateRepository<UserRole> UserRoleRepository { get; set; }

        public INhibernateRepository<User> UserRepository
        {
            get { return SiteMaster.UserRepository; }
        }
        
        public BasePage()
        {
            // BuildUp sets the public settable properties on this already-built instance, which is
            // how the repositories and email service get values without constructor arguments.
            ObjectFactory.BuildUp(this);
        }

        public Site SiteMaster
        {
            get { return (Site)Master; }
        }

        public User LoggedUser
        {
            get { return SiteMaster.LoggedUser; }
        }

        /// <summary>
        /// Checks run in order and the first failure returns false. requiredQueryStrings is
        /// comma-separated and not trimmed, so "id,documentid" needs both keys, while "id,
        /// documentid" would look for a key with a leading space. Only presence is tested, so
        /// "?id=" passes.
        /// </summary>
        public bool IsValidPageRequest(bool loggedUserRequired, bool ensureNotPostBack, string requiredQueryStrings)
        {
            if(loggedUserRequired && LoggedUser == null)
            {
                return false;
            }

            if(ensureNotPostBack && Page.IsPostBack)
            {
                return false;
            }

            if(!String.IsNullOrEmpty(requiredQueryStrings))
            {
                string[] queryStrings = requiredQueryStrings.Split(new[]{','});

                foreach(string queryString in queryStrings)
                {
                    if(Request.QueryString[queryString] == null)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public void AddUserToSession(int userId)
        {
            SiteMaster.AddUserToSession(userId);
        }

        public string QueryStringOrEmpty(string paramName)
        {
            return (Request.QueryString[paramName] ?? "");
        }

        /// <summary>
        /// A missing or empty value gives 0; any other value must parse as an int or a
        /// FormatException is thrown.
        /// </summary>
        public int QueryStringOrZero(string paramName)
        {
            if(Request.QueryString[paramName] != null && Request.QueryString[paramName].Length > 0)
            {
                return int.Parse(Request.QueryString[paramName]);
            }

            return 0;
        }

        public int QueryStringOrNumber(string paramName, int defaultValue)
        {
            if(Request.QueryString[paramName] != null && Request.QueryString[paramName].Length > 0)
            {
                return int.Parse(Request.QueryString[paramName]);
            }

            return defaultValue;
        }

        /// <summary>
        /// bool.Parse accepts "true" or "false" in any case; another non-empty value such as "1"
        /// throws.
        /// </summary>
        public bool QueryStringOrFalse(string paramName)
        {
            return Request.QueryString[paramName] != null && 
                Request.QueryString[paramName].Length > 0 && 
                bool.Parse(Request.QueryString[paramName]);
        }

        /// <summary>
        /// Dashes become slashes, so "1-2-3" is returned as "1/2/3"; only a missing key gives "",
        /// and an empty value stays "".
        /// </summary>
        public string QueryStringOrEmptyDate(string paramName)
        {
            if(Request.QueryString[paramName] == null)
            {
                return "";
            }

            return Request.QueryString[paramName].Replace("-", "/");
        }

        /// <summary>
        /// The dash-to-slash string is parsed with the current culture; a missing or empty value
        /// yields DateTime.MinValue.
        /// </summary>
        public DateTime QueryStringOrMinDate(string paramName)
        {
            if(Request.QueryString[paramName] != null && Request.QueryString[paramName].Length > 0)
            {
                return DateTime.Parse(Request.QueryString[paramName].Replace("-", "/"));
            }

            return DateTime.MinValue;
        }

        public void BindDropDownList(DropDownList ctrl, IEnumerable data, string textProperty, string valueProperty, string firstOption, string selectedValue)
        {
            ctrl.DataSource=data;
            if(!String.IsNullOrEmpty(textProperty))
            {
                ctrl.DataTextField = textProperty;
            }
            if(!String.IsNullOrEmpty(valueProperty))
            {
                ctrl.DataValueField = valueProperty;
            }
            ctrl.DataBind();
            if(!String.IsNullOrEmpty(firstOption))
            {
                // Inserted after DataBind so binding does not remove it. Its value "0" is what
                // DropDownListValueOrZero returns when this option is chosen.
                ctrl.Items.Insert(0, new ListItem(firstOption, "0"));
            }
        
            // FindByValue returns null when no item matches, IndexOf then gives -1, and setting -1
            // clears the selection instead of throwing.
            ctrl.SelectedIndex = ctrl.Items.IndexOf(ctrl.Items.FindByValue(selectedValue));
        }

        public void SetDropDownListIndexFromQueryStringValue(DropDownList ctrl, string paramName)
        {
            ctrl.SelectedIndex = ctrl.Items.IndexOf(ctrl.Items.FindByValue(QueryStringOrEmpty(paramName)));
        }

        public void SetDropDownListIndexFromValue(DropDownList ctrl, string value)
        {
            ctrl.SelectedIndex = ctrl.Items.IndexOf(ctrl.Items.FindByValue(value));
        }

        /// <summary>
        /// Zero comes back only for an empty list; otherwise the selected value, or the first
        /// item's value when none is selected, must be numeric or int.Parse throws.
        /// </summary>
        public int DropDownListValueOrZero(DropDownList ctrl)
        {
            if(ctrl.Items.Count > 0)
            {
                return int.Parse(ctrl.SelectedItem.Value);
            }

            return 0;
        }

        public bool IsValidObject(Entity obj, ITextControl messageLabel)
        {
            // Cleared first so messages from an earlier check are not kept.
            messageLabel.Text = "";

            IList<BusinessRule> brokenRules = obj.GetBrokenRules().ToList();

            if(brokenRules.Any())
            {
                foreach(BusinessRule br in brokenRules)
                {
                    // Each rule's text is followed by a break, so rules "A" and "B" produce "A<br
                    // />B<br />".
                    messageLabel.Text = messageLabel.Text + br.Rule + "<br />";
                }
                return false;
            }
            
            return true;
        }
    }
}
