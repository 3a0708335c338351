/*
 * Downloads and parses the service's XML and turns nodes into the business objects. GetXmlFromUrl
 * is the client's only network path. The typed GetNode helpers read a node's inner text and fall
 * back to 0, an empty string, false or DateTime.MinValue when the node is missing or cannot be
 * parsed, so the record parsers never check for absent elements themselves.
 */
namespace dravavel.FixYourStreetDotNet
{
	using System;
	using System.Globalization;
	using System.Net;
	using System.Xml;
	
	public class FixYourStreetUtility
	{
		public static XmlDocument GetXmlFromUrl(string url)
		{
			// Create new webclient
			string data;
			// The WebClient is disposed right after the download. DownloadString throws
			// WebException on a failed request and LoadXml throws XmlException on a reply that is
			// not XML; neither exception is caught here.
			using (WebClient webClient = new WebClient())
			{
				// Download data from url into XML document
				data = webClient.DownloadString(url);
			}

			// Create and return new xml document
			XmlDocument xDoc = new XmlDocument();
			xDoc.LoadXml(data);
			return xDoc;
		}
		
		public static string GetNodeString(XmlNode node)
		{
			if (node == null)
			{
				return "";
			}
			return node.InnerText;
		}
		
		public static int GetNodeInt(XmlNode node)
		{
			int value = 0;
			if (node != null)
			{
				// TryParse sets value to 0 when parsing fails, so an element with text "12a" or an
				// empty element gives 0.
				int.TryParse(node.InnerText, out value);
			}
			return value;
		}
		
		public static double GetNodeDouble(XmlNode node)
		{
			double value = 0.0;
			if (node != null)
			{
				// The service writes a dot as the decimal mark, whatever this machine's culture.
				double.TryParse(node.InnerText, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
			}
			return value;
		}
		
		public static DateTime GetNodeDate(XmlNode node)
		{
			DateTime value = DateTime.MinValue;
			if (node != null)
			{
				// Parsed with this machine's current culture; on failure TryParse sets value to
				// DateTime.MinValue, the same result as a missing node.
				DateTime.TryParse(node.InnerText, out value);
			}
			return value;
		}
		
		public static bool GetNodeBool(XmlNode node)
		{
			bool value = false;
			// Only the exact text "1" is true; "true", "0" and " 1" all give false.
			if (node != null && node.InnerText == "1")
			{
				value = true;
			}
			return value;
		}

		public static FixYourStreetIncident GetNodeIncident(XmlNode node)
		{
			FixYourStreetIncident fysIncident = new FixYourStreetIncident
			{
				Id = GetNodeInt(node.SelectSingleNode("id")),
				Title = GetNodeString(node.SelectSingleNode("incident_title")),
				Description = GetNodeString(node.SelectSingleNode("incident_description")),
				IncidentDate = GetNodeDate(node.SelectSingleNode("incident_date")),
				LocationName = GetNodeString(node.SelectSingleNode("location_name")),
				Latitude = GetNodeDouble(node.SelectSingleNode("location_latitude")),
				Longitude = GetNodeDouble(node.SelectSingleNode("location_longitude")),
				OrganisationId = GetNodeInt(node.SelectSingleNode("organisation_id")),
				OrganisationName = GetNodeString(node.SelectSingleNode("organisation_name")),
				IsActive = GetNodeBool(node.SelectSingleNode("active")),
				Status = GetNodeString(node.SelectSingleNode("status"))
			};
	
			// The paths are relative to the record node, so only category elements under this
			// record are matched. Each one is appended to the list that the incident constructor
			// created.
			XmlNodeList catNodes = node.SelectNodes("categories/category");
			if (catNodes != null)
			{
				foreach (XmlNode catNode in catNodes)
				{
					FixYourStreetCategory category = new FixYourStreetCategory
					{
						Id = GetNodeInt(catNode.SelectSingleNode("category_id")),
						CategoryName = GetNodeString(catNode.SelectSingleNode("category_title"))
					};
					
					fysIncident.Categories.Add(category);
				}
			}
			
			XmlNodeList mediaNodes = node.SelectNodes("media/media_item");
			if (mediaNodes != null)
			{
				foreach (XmlNode mediaNode in mediaNodes)
				{
					FixYourStreetMedia media = new FixYourStreetMedia
					{
						TypeId = GetNodeInt(mediaNode.SelectSingleNode("media_type")),
						MediaUrl = GetNodeString(mediaNode.SelectSingleNode("media_link")),
						MediaUrlMediumSize = GetNodeString(mediaNode.SelectSingleNode("media_medium")),
						MediaThumbUrl = GetNodeString(mediaNode.SelectSingleNode("media_thumb"))
					};
	
					fysIncident.MediaItems.Add(media);
				}
			}
			
			return fysIncident;
		}

		public static FixYourStreetComment GetNodeComment(XmlNode node)
		{
			FixYourStreetComment fysComment = new FixYourStreetComment
			{
				Id = GetNodeInt(node.SelectSingleNode("id")),
				IncidentId = GetNodeInt(node.SelectSingleNode("incident_id")),
				CommentAuthor = GetNodeString(node.SelectSingleNode("comment_author")),
				CommentDescription = GetNodeString(node.SelectSingleNode("comment_description")),
				CommentIsActive = GetNodeBool(node.SelectSingleNode("comment_active")),
				CommentDate = GetNodeDate(node.SelectSingleNode("comment_date"))
			};

			return fysComment;
		}
		
		/// <summary>
		/// Lowercase letters for the stat query parameter; Any falls through to an empty string.
		/// </summary>
		public static string IncidentStatusToQueryString(FixYourStreetClient.IncidentStatus status)
		{
			switch (status)
			{
				case FixYourStreetClient.IncidentStatus.Open:
					return "o";
				case FixYourStreetClient.IncidentStatus.InProgress:
					return "p";
				case FixYourStreetClient.IncidentStatus.Closed:
					return "c";
				case FixYourStreetClient.IncidentStatus.ClosedWithCommitment:
					return "m";
			}
			return "";
		}
	}
}
