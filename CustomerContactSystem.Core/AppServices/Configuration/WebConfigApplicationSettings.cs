/*
 * Reads each application setting from the appSettings section of the application's configuration
 * file through ConfigurationManager, and implements IApplicationSettings so that consumers such as
 * SmtpEmailService depend on the interface rather than on the file. Nothing is cached. Every
 * property read does a fresh lookup, using a key spelled the same as the property. A missing key
 * yields null for the string properties, while the int properties parse the text again on each
 * read.
 */
using System.Configuration;
using CustomerContactSystem.Core.Infrastructure.Configuration;

namespace CustomerContactSystem.Core.AppServices.Configuration
{
    public class WebConfigApplicationSettings : IApplicationSettings
    {
        public string OrganisationName
        {
            get { return ConfigurationManager.AppSettings["OrganisationName"]; }
        }

        public string OrganisationNameShort
        {
            get { return ConfigurationManager.AppSettings["OrganisationNameShort"]; }
        }

        public string OrganisationPublicEmail
        {
            get { return ConfigurationManager.AppSettings["OrganisationPublicEmail"]; }
        }

        /// <summary>
        /// SmtpEmailService passes this value unchanged to SmtpClient as the host for every email
        /// it sends.
        /// </summary>
        public string SmptServerAddress
        {
            get { return ConfigurationManager.AppSettings["SmptServerAddress"]; }
        }

        public string AdminUsername
        {
            get { return ConfigurationManager.AppSettings["AdminUsername"]; }
        }

        public string AdminEmailAddress
        {
            get { return ConfigurationManager.AppSettings["AdminEmailAddress"]; }
        }

        public string FixYourStreetUrl
        {
            get { return ConfigurationManager.AppSettings["FixYourStreetUrl"]; }
        }

        public string FixYourStreetApiFolder
        {
            get { return ConfigurationManager.AppSettings["FixYourStreetApiFolder"]; }
        }

        public string FixYourStreetApiVersion
        {
            get { return ConfigurationManager.AppSettings["FixYourStreetApiVersion"]; }
        }

        /// <summary>
        /// int.Parse runs on every read, so a missing key (null) throws ArgumentNullException and
        /// non-numeric text throws FormatException at the caller's first access, not at startup.
        /// The same holds for DefaultRoleId and the four Fys-named int settings below.
        /// </summary>
        public int DefaultGroupId
        {
            get { return int.Parse(ConfigurationManager.AppSettings["DefaultGroupId"]); }
        }

        public int DefaultRoleId
        {
            get { return int.Parse(ConfigurationManager.AppSettings["DefaultRoleId"]); }
        }

        public string UserSessionKey
        {
            get { return ConfigurationManager.AppSettings["UserSessionKey"]; }
        }

        public string DocumentsFolder
        {
            get { return ConfigurationManager.AppSettings["DocumentsFolder"]; }
        }

        public string SiteRoot
        {
            get { return ConfigurationManager.AppSettings["SiteRoot"]; }
        }

        public string AllowedFileExtensions
        {
            get { return ConfigurationManager.AppSettings["AllowedFileExtensions"]; }
        }

        /// <summary>
        /// Returned as raw text, unlike the int settings, so whoever reads it must parse its
        /// format.
        /// </summary>
        public string CategoryMatchUps
        {
            get { return ConfigurationManager.AppSettings["CategoryMatchUps"]; }
        }

        public string CategoryRefereeMatchUps
        {
            get { return ConfigurationManager.AppSettings["CategoryRefereeMatchUps"]; }
        }

        public int DefaultFysClassification
        {
            get { return int.Parse(ConfigurationManager.AppSettings["DefaultFysClassification"]); }
        }

        public int DefaultFysSubmitter
        {
            get { return int.Parse(ConfigurationManager.AppSettings["DefaultFysSubmitter"]); }
        }

        public int DefaultFysReferee
        {
            get { return int.Parse(ConfigurationManager.AppSettings["DefaultFysReferee"]); }
        }

        public int FysSourceId
        {
            get { return int.Parse(ConfigurationManager.AppSettings["FysSourceId"]); }
        }
    }
}
