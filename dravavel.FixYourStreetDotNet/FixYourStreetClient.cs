/*
 * Wraps the service's PHP scripts: public methods build a GET query string on the base path
 * assembled in the constructor, have FixYourStreetUtility download and parse the XML reply, and
 * map the response/record, response/maxid or response/error elements into the business objects.
 * The read methods share one pattern and differ only in the prefix put before the id and in
 * optional limit, status and filter parameters. The write methods (send comment, delete comment,
 * update status) also go through GET and report the server's error fields in a
 * FixYourStreetResponse. No field changes after construction.
 */
namespace dravavel.FixYourStreetDotNet
{
	using System;
	using System.Collections.Generic;
	using System.Xml;
	
	public class FixYourStreetClient
	{
		private readonly string _fysUrl;
		private readonly string _fysFolder;
		private readonly string _fysVersion;
		/// <summary>
		/// Base path ending in a slash, to which the request methods append a script name and query
		/// string.
		/// </summary>
		private readonly string _fysFullUrl;
		
		// Constructor, which takes arguments, and build the FixYourStreet Url
		public FixYourStreetClient(string fysUrl, string fysFolder, string fysVersion)
		{
			_fysUrl = fysUrl;
			_fysFolder = fysFolder;
			_fysVersion = fysVersion;
			// Each part gets a trailing slash only if it lacks one, so the parts "site", "api",
			// "1" and the parts "site/", "api/", "1/" both give "site/api/1/".
			if (! _fysUrl.EndsWith("/"))
			{
				_fysUrl += "/";
			}
			if (! _fysFolder.EndsWith("/"))
			{
				_fysFolder += "/";
			}
			if (! _fysVersion.EndsWith("/"))
			{
				_fysVersion += "/";
			}
			_fysFullUrl = _fysUrl + _fysFolder + _fysVersion;
		}
		
		// Operations for the incidents
		public int GetIncidentIdLastUsed()
		{
			string incidentUrl = _fysFullUrl + "getincidents.php?incident_id=last";
			XmlDocument xDoc = FixYourStreetUtility.GetXmlFromUrl(incidentUrl);
			// Returns 0 when the reply has no maxid element; GetNodeInt also gives 0 for text that
			// is not an integer, so a 0 result does not distinguish the two cases.
			XmlNode node = xDoc.SelectSingleNode("response/maxid");
			if (node == null)
			{
				return 0;
			}
			return FixYourStreetUtility.GetNodeInt(node);
		}

		public FixYourStreetIncident GetIncidentById(int incidentId)
		{
			string incidentUrl = _fysFullUrl + "getincidents.php?incident_id=" + incidentId;
			XmlDocument xDoc = FixYourStreetUtility.GetXmlFromUrl(incidentUrl);
			// SelectSingleNode takes the first response/record element, so any further records in
			// the reply are ignored.
			XmlNode node = xDoc.SelectSingleNode("response/record");
			return FixYourStreetUtility.GetNodeIncident(node);
		}

		public FixYourStreetIncident GetIncidentAfterId(int incidentId)
		{
			List<FixYourStreetIncident> incidents = new List<FixYourStreetIncident>();
			// The 'n' prefix shares the incident_id parameter with the id: id 42 gives
			// incident_id=n42.
			string incidentUrl = _fysFullUrl + "getincidents.php?incident_id=n" + incidentId;
			XmlDocument xDoc = FixYourStreetUtility.GetXmlFromUrl(incidentUrl);
			XmlNodeList nodes = xDoc.SelectNodes("response/record");
			
			if (nodes != null)
			{
				foreach (XmlNode node in nodes)
				{
					incidents.Add(FixYourStreetUtility.GetNodeIncident(node));
				}
			}
			
			// Only a reply with exactly one record counts: zero records and two or more records
			// both return null, so a caller cannot tell an empty reply from one with several
			// records.
			if (incidents.Count != 1)
			{
				return null;
			}
			return incidents[0];
		}

		public FixYourStreetIncident GetIncidentBeforeId(int incidentId)
		{
			List<FixYourStreetIncident> incidents = new List<FixYourStreetIncident>();
			// Same shape as GetIncidentAfterId but with the 'p' prefix, e.g. incident_id=p42, and
			// the same exactly-one-record rule below.
			string incidentUrl = _fysFullUrl + "getincidents.php?incident_id=p" + incidentId;
			XmlDocument xDoc = FixYourStreetUtility.GetXmlFromUrl(incidentUrl);
			XmlNodeList nodes = xDoc.SelectNodes("response/record");
			
			if (nodes != null)
			{
				foreach (XmlNode node in nodes)
				{
					incidents.Add(FixYourStreetUtility.GetNodeIncident(node));
				}
			}
			
			if (incidents.Count != 1)
			{
				return null;
			}
			return incidents[0];
		}

		public List<FixYourStreetIncident> GetIncidentsGreaterThanId(int incidentId)
		{
			List<FixYourStreetIncident> incidents = new List<FixYourStreetIncident>();
			// The '>' prefix is appended unescaped, giving incident_id=>42 for id 42. No limit is
			// sent, so the list holds whatever records the reply contains, possibly none but never
			// null.
			string incidentUrl = _fysFullUrl + "getincidents.php?incident_id=>" + incidentId;
			XmlDocument xDoc = FixYourStreetUtility.GetXmlFromUrl(incidentUrl);
			XmlNodeList nodes = xDoc.SelectNodes("response/record");
			
			if (nodes != null)
			{
				foreach (XmlNode node in nodes)
				{
					incidents.Add(FixYourStreetUtility.GetNodeIncident(node));
				}
			}

			return incidents;
		}

		public List<FixYourStreetIncident> GetIncidentsAfterId(int incidentId, int limit)
		{
			List<FixYourStreetIncident> incidents = new List<FixYourStreetIncident>();
			string incidentUrl = _fysFullUrl + "getincidents.php?incident_id=n" + incidentId;
			// The limit goes in the li parameter as given: id 42 and limit 10 give
			// incident_id=n42&li=10.
			incidentUrl = incidentUrl + "&li=" + limit;
			XmlDocument xDoc = FixYourStreetUtility.GetXmlFromUrl(incidentUrl);
			XmlNodeList nodes = xDoc.SelectNodes("response/record");
			
			if (nodes != null)
			{
				foreach (XmlNode node in nodes)
				{
					incidents.Add(FixYourStreetUtility.GetNodeIncident(node));
				}
			}
			
			return incidents;
		}

		public List<FixYourStreetIncident> GetIncidentsAfterId(int incidentId, int limit, IncidentStatus status)
		{
			List<FixYourStreetIncident> incidents = new List<FixYourStreetIncident>();
			string incidentUrl = _fysFullUrl + "getincidents.php?incident_id=n" + incidentId;
			incidentUrl = incidentUrl + "&li=" + limit;
			// Any maps to an empty string, so that status sends a bare "&stat=" instead of leaving
			// the parameter out; the other statuses map to single lowercase letters.
			incidentUrl = incidentUrl + "&stat=" + FixYourStreetUtility.IncidentStatusToQueryString(status);
			XmlDocument xDoc = FixYourStreetUtility.GetXmlFromUrl(incidentUrl);
			XmlNodeList nodes = xDoc.SelectNodes("response/record");
			
			if (nodes != null)
			{
				foreach (XmlNode node in nodes)
				{
					incidents.Add(FixYourStreetUtility.GetNodeIncident(node));
				}
			}
			
			return incidents;
		}
		
		public List<FixYourStreetIncident> GetIncidentsBeforeId(int incidentId, int limit)
		{
			List<FixYourStreetIncident> incidents = new List<FixYourStreetIncident>();
			string incidentUrl = _fysFullUrl + "getincidents.php?incident_id=p" + incidentId;
			incidentUrl = incidentUrl + "&li=" + limit;
			XmlDocument xDoc = FixYourStreetUtility.GetXmlFromUrl(incidentUrl);
			XmlNodeList nodes = xDoc.SelectNodes("response/record");
			
			if (nodes != null)
			{
				foreach (XmlNode node in nodes)
				{
					incidents.Add(FixYourStreetUtility.GetNodeIncident(node));
				}
			}
			
			return incidents;
		}

		public List<FixYourStreetIncident> GetIncidentsBeforeId(int incidentId, int limit, IncidentStatus status)
		{
			List<FixYourStreetIncident> incidents = new List<FixYourStreetIncident>();
			string incidentUrl = _fysFullUrl + "getincidents.php?incident_id=p" + incidentId;
			incidentUrl = incidentUrl + "&li=" + limit;
			incidentUrl = incidentUrl + "&stat=" + FixYourStreetUtility.IncidentStatusToQueryString(status);
			XmlDocument xDoc = FixYourStreetUtility.GetXmlFromUrl(incidentUrl);
			XmlNodeList nodes = xDoc.SelectNodes("response/record");
			
			if (nodes != null)
			{
				foreach (XmlNode node in nodes)
				{
					incidents.Add(FixYourStreetUtility.GetNodeIncident(node));
				}
			}
			
			return incidents;
		}

		public int GetCommentIdLastUsed()
		{
			string commentUrl = _fysFullUrl + "getcomments.php?comment_id=last";
			XmlDocument doc = FixYourStreetUtility.GetXmlFromUrl(commentUrl);
			XmlNode node = doc.SelectSingleNode("response/maxid");
			if (node == null)
			{
				return 0;
			}
			return FixYourStreetUtility.GetNodeInt(node);
		}

		public int GetCommentIdLastUsed(bool nonAuthorityOnly)
		{
			string commentUrl = _fysFullUrl + "getcomments.php?comment_id=last";
			if (nonAuthorityOnly)
			{
				// filter=x is added only when nonAuthorityOnly is true; otherwise the URL is the
				// same as in the parameterless overload.
				commentUrl += "&filter=x";
			}
			XmlDocument doc = FixYourStreetUtility.GetXmlFromUrl(commentUrl);
			XmlNode node = doc.SelectSingleNode("response/maxid");
			if (node == null)
			{
				return 0;
			}
			return FixYourStreetUtility.GetNodeInt(node);
		}

		public FixYourStreetComment GetCommentById(int commentId)
		{
			string commentUrl = _fysFullUrl + "getcomments.php?comment_id=" + commentId;
			XmlDocument xDoc = FixYourStreetUtility.GetXmlFromUrl(commentUrl);
			XmlNode node = xDoc.SelectSingleNode("response/record");
			return FixYourStreetUtility.GetNodeComment(node);
		}

		public FixYourStreetComment GetCommentAfterId(int commentId)
		{
			string commentUrl = _fysFullUrl + "getcomments.php?comment_id=n" + commentId;
			XmlDocument xDoc = FixYourStreetUtility.GetXmlFromUrl(commentUrl);
			// Unlike the incident version, this reads only the first record and returns it without
			// checking how many records came back.
			XmlNode node = xDoc.SelectSingleNode("response/record");
			return FixYourStreetUtility.GetNodeComment(node);
		}

		public FixYourStreetComment GetCommentAfterId(int commentId, bool nonAuthorityOnly)
		{
			string commentUrl = _fysFullUrl + "getcomments.php?comment_id=n" + commentId;
			if (nonAuthorityOnly)
			{
				commentUrl += "&filter=x";
			}
			XmlDocument xDoc = FixYourStreetUtility.GetXmlFromUrl(commentUrl);
			XmlNode node = xDoc.SelectSingleNode("response/record");
			return FixYourStreetUtility.GetNodeComment(node);
		}

		public FixYourStreetComment GetCommentBeforeId(int commentId)
		{
			string commentUrl = _fysFullUrl + "getcomments.php?comment_id=p" + commentId;
			XmlDocument xDoc = FixYourStreetUtility.GetXmlFromUrl(commentUrl);
			XmlNode node = xDoc.SelectSingleNode("response/record");
			return FixYourStreetUtility.GetNodeComment(node);
		}

		public FixYourStreetComment GetCommentBeforeId(int commentId, bool nonAuthorityOnly)
		{
			string commentUrl = _fysFullUrl + "getcomments.php?comment_id=p" + commentId;
			if (nonAuthorityOnly)
			{
				commentUrl += "&filter=x";
			}
			XmlDocument xDoc = FixYourStreetUtility.GetXmlFromUrl(commentUrl);
			XmlNode node = xDoc.SelectSingleNode("response/record");
			return FixYourStreetUtility.GetNodeComment(node);
		}

		/// <summary>
		/// Returns the comments whose id is greater than the comment id given.
		/// </summary>
		public List<FixYourStreetComment> GetCommentsGreaterThan(int commentId, bool nonAuthorityOnly)
		{
			List<FixYourStreetComment> comments = new List<FixYourStreetComment>();
			// Same '>' prefix as GetIncidentsGreaterThanId, plus the optional filter.
			string commentUrl = _fysFullUrl + "getcomments.php?comment_id=>" + commentId;
			if (nonAuthorityOnly)
			{
				commentUrl += "&filter=x";
			}
			XmlDocument xDoc = FixYourStreetUtility.GetXmlFromUrl(commentUrl);
			XmlNodeList nodes = xDoc.SelectNodes("response/record");
			
			if (nodes != null)
			{
				foreach (XmlNode node in nodes)
				{
					comments.Add(FixYourStreetUtility.GetNodeComment(node));
				}
			}
			
			return comments;
		}
		
		public List<FixYourStreetComment> GetCommentsByIncidentId(int incidentId)
		{
			List<FixYourStreetComment> comments = new List<FixYourStreetComment>();
			// The 'i' prefix makes comment_id carry an incident id: incident 7 gives
			// comment_id=i7.
			string commentUrl = _fysFullUrl + "getcomments.php?comment_id=i" + incidentId;
			XmlDocument xDoc = FixYourStreetUtility.GetXmlFromUrl(commentUrl);
			XmlNodeList nodes = xDoc.SelectNodes("response/record");
			
			if (nodes != null)
			{
				foreach (XmlNode node in nodes)
				{
					comments.Add(FixYourStreetUtility.GetNodeComment(node));
				}
			}
			
			return comments;
		}

		public List<FixYourStreetComment> GetCommentsByIncidentId(int incidentId, bool nonAuthorityOnly)
		{
			List<FixYourStreetComment> comments = new List<FixYourStreetComment>();
			string commentUrl = _fysFullUrl + "getcomments.php?comment_id=i" + incidentId;
			if (nonAuthorityOnly)
			{
				commentUrl += "&filter=x";
			}
			XmlDocument xDoc = FixYourStreetUtility.GetXmlFromUrl(commentUrl);
			XmlNodeList nodes = xDoc.SelectNodes("response/record");
			
			if (nodes != null)
			{
				foreach (XmlNode node in nodes)
				{
					comments.Add(FixYourStreetUtility.GetNodeComment(node));
				}
			}
			
			return comments;
		}

		public FixYourStreetResponse SendComment(FixYourStreetComment comment)
		{
			FixYourStreetResponse response = new FixYourStreetResponse();
			string url = _fysFullUrl + "givecomments.php";
			url = url + "?incident_id=" + comment.IncidentId;
			// A null author or description is sent as an empty value. Both are percent-escaped
			// with Uri.EscapeDataString, so a space becomes %20 and '&' becomes %26 and cannot
			// split the query string.
			url = url + "&comment_author=" + Uri.EscapeDataString(comment.CommentAuthor ?? "");
			url = url + "&comment_description=" + Uri.EscapeDataString(comment.CommentDescription ?? "");
			
			XmlDocument xDoc = FixYourStreetUtility.GetXmlFromUrl(url);
			// Missing reply elements fall back through the utility helpers: no comment_id gives
			// NewId 0, no error gives ErrorCode 0, and no error_description gives an empty string.
			response.NewId = FixYourStreetUtility.GetNodeInt(xDoc.SelectSingleNode("response/comment_id"));
			response.ErrorCode = FixYourStreetUtility.GetNodeInt(xDoc.SelectSingleNode("response/error"));
			response.ErrorDescription = FixYourStreetUtility.GetNodeString(xDoc.SelectSingleNode("response/error_description"));
			return response;
		}

		public FixYourStreetResponse DeleteComment(int commentId)
		{
			FixYourStreetResponse response = new FixYourStreetResponse();
			string url = _fysFullUrl + "removecomment.php";
			// NewId is never set in this method, so it stays at its default of 0.
			url = url + "?id=" + commentId;
			
			XmlDocument xDoc = FixYourStreetUtility.GetXmlFromUrl(url);
			response.ErrorCode = FixYourStreetUtility.GetNodeInt(xDoc.SelectSingleNode("response/error"));
			response.ErrorDescription = FixYourStreetUtility.GetNodeString(xDoc.SelectSingleNode("response/error_description"));
			return response;
		}

		public FixYourStreetResponse UpdateIncidentStatus(int incidentId, IncidentStatus status)
		{
			string fysStatus = IncidentStatusToString(status);
			// Any, or any value outside the switch, maps to an empty string, and the method then
			// returns error code 99 itself without contacting the server.
			if (string.IsNullOrEmpty(fysStatus))
			{
				return new FixYourStreetResponse{ ErrorCode = 99, ErrorDescription = "No status specified!", NewId = 0 };
			}
			FixYourStreetResponse response = new FixYourStreetResponse();
			string url = _fysFullUrl + "statusupdate.php";
			url = url + "?id=" + incidentId;
			url = url + "&stat=" + fysStatus;
			
			XmlDocument xDoc = FixYourStreetUtility.GetXmlFromUrl(url);
			response.ErrorCode = FixYourStreetUtility.GetNodeInt(xDoc.SelectSingleNode("response/error"));
			response.ErrorDescription = FixYourStreetUtility.GetNodeString(xDoc.SelectSingleNode("response/error_description"));
			return response;
		}
		
		/// <summary>
		/// Uppercase letters for the statusupdate script. IncidentStatusToQueryString in the
		/// utility class maps the same statuses to lowercase letters for the stat parameter of
		/// incident queries, and the two mappings are kept separately.
		/// </summary>
		private static string IncidentStatusToString(IncidentStatus status)
		{
			switch (status)
			{
				case IncidentStatus.Closed:
					return "C";
				case IncidentStatus.ClosedWithCommitment:
					return "M";
				case IncidentStatus.InProgress:
					return "P";
				case IncidentStatus.Open:
					return "O";
			}
			return "";
		}
		
		/// <summary>
		/// Any is the first member, so it is the enum's default value; neither mapping gives it a
		/// letter.
		/// </summary>
		public enum IncidentStatus
		{
			Any,
			Open,
			InProgress,
			Closed,
			ClosedWithCommitment
		}
	}
	
	/// <summary>
	/// Filled from a media_item element by GetNodeIncident. TypeId is the integer media_type value,
	/// or 0 when that element is missing or not numeric.
	/// </summary>
	public class FixYourStreetMedia
	{
		public int TypeId { get; set; }
		public string MediaUrl { get; set; }
		public string MediaUrlMediumSize { get; set; }
		public string MediaThumbUrl { get; set; }
	}
}
