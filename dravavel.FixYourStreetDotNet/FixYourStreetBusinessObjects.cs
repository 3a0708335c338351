/*
 * Plain data holders that the client fills from the service's XML replies: incidents with their
 * categories and media, comments, categories, and the id and error fields returned by write calls.
 * Only the incident has a constructor, and it creates empty category and media lists so the parser
 * can append to them without null checks.
 */
namespace dravavel.FixYourStreetDotNet
{
	using System;
	using System.Collections.Generic;
	
	public class FixYourStreetComment
	{
		public int Id { get; set; }
		public int IncidentId { get; set; }
		public string CommentAuthor { get; set; }
		public string CommentDescription { get; set; }
		public bool CommentIsActive { get; set; }
		public DateTime CommentDate { get; set; }
	}
	
	public class FixYourStreetCategory
	{
		public int Id { get; set; }
		public string CategoryName { get; set; }
	}
	
	public class FixYourStreetResponse
	{
		/// <summary>
		/// Set only by SendComment; DeleteComment and UpdateIncidentStatus leave it at 0.
		/// </summary>
		public int NewId { get; set; }
		public int ErrorCode { get; set; }
		public string ErrorDescription { get; set; }
	}
	
	public class FixYourStreetIncident
	{
		public int Id { get; set; }
		public string Title { get; set; }
		public string Description { get; set; }
		public DateTime IncidentDate { get; set; }
		public string LocationName { get; set; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public int OrganisationId { get; set; }
		public string OrganisationName { get; set; }
		public bool IsActive { get; set; }
		public string Status { get; set; }
		public List<FixYourStreetCategory> Categories { get; set; }
		public List<FixYourStreetMedia> MediaItems { get; set; }
		
		public FixYourStreetIncident()
		{
			Categories = new List<FixYourStreetCategory>();
			MediaItems = new List<FixYourStreetMedia>();
		}
	}
}
