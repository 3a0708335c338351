/*
 * Defines the contract for exchanging data with the FixYourStreet service through types from an
 * external client library. It covers reading incidents and comments, sending status changes and
 * comments back, and converting one incident into a sequence of Enquiry objects from a
 * caller-supplied category lookup and default classification, source and submitter.
 */
using System.Collections.Generic;
using CustomerContactSystem.Core.Model;
using dravavel.FixYourStreetDotNet;

namespace CustomerContactSystem.Core.AppServices.FixYourStreet
{
    public interface IFixYourStreetService
    {
        IEnumerable<FixYourStreetIncident> GetLatestIncidents(int maxId);
        IEnumerable<FixYourStreetComment> GetLatestComments(int maxId);
        void SubmitStatusUpdate(int incidentId, string status);
        int SubmitComment(int incidentId, string author, string comment);
        void DeleteComment(int commentId);
        IEnumerable<Enquiry> MapFixYourStreetIncidentToEnquiry(FixYourStreetIncident incident, Dictionary<int, EnquiryCategory> categoryMatchUps,
                                                               EnquiryClassification classification, EnquirySource source, User submitter);
    }
}
