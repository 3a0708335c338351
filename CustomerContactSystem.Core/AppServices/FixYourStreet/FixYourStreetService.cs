/*
 * Wraps a FixYourStreetClient to read new incidents and comments, push status changes and comments
 * back, and delete comments, and it turns an incident into enquiries. Every remote method first
 * checks that the three connection settings are set. If any is missing, it throws with a message
 * that lists each one. It then builds a fresh client from those settings for that single call. A
 * failure the service reports through a positive ErrorCode is raised as an exception carrying the
 * service's description.
 */
using System;
using System.Collections.Generic;
using dravavel.FixYourStreetDotNet;
using CustomerContactSystem.Core.Model;

namespace CustomerContactSystem.Core.AppServices.FixYourStreet
{
    public class FixYourStreetService : IFixYourStreetService
    {
        /// <summary>
        /// SettingsAreValid fills this field and the caller reads it straight afterwards, so the
        /// thrown message reflects the latest check.
        /// </summary>
        private string _errorMessage;

        #region properties

        public string FysUrl { get; set; }
        public string FysFolder { get; set; }
        public string FysApiVersion { get; set; }
        #endregion

        #region methods

        public IEnumerable<FixYourStreetIncident> GetLatestIncidents(int maxId)
        {
            if (SettingsAreValid() == false)
                throw new Exception(_errorMessage);

            var fys = new FixYourStreetClient(FysUrl, FysFolder, FysApiVersion);
            
            return fys.GetIncidentsGreaterThanId(maxId);
        }

        public IEnumerable<FixYourStreetComment> GetLatestComments(int maxId)
        {
            if (SettingsAreValid() == false)
                throw new Exception(_errorMessage);

            var fys = new FixYourStreetClient(FysUrl, FysFolder, FysApiVersion);

            return fys.GetCommentsGreaterThan(maxId,true);
        }

        public void SubmitStatusUpdate(int incidentId, string status)
        {
            if (SettingsAreValid() == false)
                throw new Exception(_errorMessage);

            var fys = new FixYourStreetClient(FysUrl, FysFolder, FysApiVersion);
            // A code other than O, P, C or M matches no case and leaves fystatus at the enum's
            // default value, which is still sent on.
            var fystatus = default(FixYourStreetClient.IncidentStatus);
            // For example, "P" maps to InProgress and "M" to ClosedWithCommitment; the match is
            // case-sensitive, so "p" counts as unmatched.
            switch(status)
            {
                case "O":
                    fystatus = FixYourStreetClient.IncidentStatus.Open;
                    break;
                case "P":
                    fystatus = FixYourStreetClient.IncidentStatus.InProgress;
                    break;
                case "C":
                    fystatus = FixYourStreetClient.IncidentStatus.Closed;
                    break;
                case "M":
                    fystatus = FixYourStreetClient.IncidentStatus.ClosedWithCommitment;
                    break;
            }

            var response = fys.UpdateIncidentStatus(incidentId, fystatus);
            // Only a positive ErrorCode counts as a failure; zero or a negative code returns
            // normally.
            if(response.ErrorCode>0)
                throw new Exception(response.ErrorDescription);
        }

        public int SubmitComment(int incidentId, string author, string comment)
        {
            if (SettingsAreValid() == false)
                throw new Exception(_errorMessage);

            var fys = new FixYourStreetClient(FysUrl, FysFolder, FysApiVersion);
            var response = fys.SendComment(new FixYourStreetComment
                                               {
                                                   CommentAuthor = author,
                                                   CommentDescription = comment,
                                                   IncidentId = incidentId
                                               });
            if (response.ErrorCode>0)
                throw new Exception(response.ErrorDescription);

            // Returns the Id that the service reports for the newly created comment.
            return response.NewId;
        }

        public void DeleteComment(int commentId)
        {
            if (SettingsAreValid() == false)
                throw new Exception(_errorMessage);

            var fys = new FixYourStreetClient(FysUrl, FysFolder, FysApiVersion);
            var response = fys.DeleteComment(commentId);
            if (response.ErrorCode>0)
                throw new Exception(response.ErrorDescription);
        }

        #endregion

        
        /// <summary>
        /// Creates one Enquiry for each incident category that has an entry in categoryMatchUps,
        /// keyed by the category's Id. Unmapped categories are skipped, so the result may be empty.
        /// For example, categories 3 and 7 with only 7 mapped give a single enquiry in 7's mapped
        /// category. All the results share the same classification, source, submitter and incident
        /// description.
        /// </summary>
        public IEnumerable<Enquiry> MapFixYourStreetIncidentToEnquiry(FixYourStreetIncident incident, Dictionary<int,EnquiryCategory> categoryMatchUps, 
            EnquiryClassification classification, EnquirySource source, User submitter)
        {
            var enquiries = new List<Enquiry>();
            foreach (var cat in incident.Categories)
            {
                if (categoryMatchUps.ContainsKey(cat.Id))
                {
                    // DateOfEnquiry is set one minute before now and Deadline 48 hours after now,
                    // each read from the clock separately. The submitter must not be null, since
                    // its display name, department and group are read.
                    enquiries.Add(new Enquiry
                    {
                        Category = categoryMatchUps[cat.Id],
                        Classification = classification,
                        CurrentStatus = "Submitted by " + submitter.DisplayName,
                        DateOfEnquiry = DateTime.Now.AddMinutes(-1),
                        Deadline = DateTime.Now.AddHours(48),
                        EnquiryDetail = incident.Description,
                        FirstResponseTime = 0,
                        FixYourStreetId = incident.Id,
                        IsConfidential = false,
                        IsMediaEnquiry = false,
                        Source = source,
                        SubmittedBy = submitter,
                        SubmittedByDepartment = submitter.Department,
                        SubmittedByGroup = submitter.UserGroup,
                    });
                }
            }

            return enquiries;
        }

        /// <summary>
        /// Rebuilds _errorMessage from scratch, appending one line for each null or empty setting,
        /// and reports valid only when nothing was appended. For example, with only FysApiVersion
        /// set, the message holds two lines, one for the Url and one for the Folder.
        /// </summary>
        private bool SettingsAreValid()
        {
            _errorMessage = "";
            if (string.IsNullOrEmpty(FysUrl))
                _errorMessage += "Fix Your Street Url not set\n";

            if (string.IsNullOrEmpty(FysFolder))
                _errorMessage += "Fix Your Street Folder not set\n";

            if (string.IsNullOrEmpty(FysApiVersion))
                _errorMessage += "Fix Your Street Api Version not set\n";

            return string.IsNullOrEmpty(_errorMessage);
        }

    }
}
