/*
 * Defines Team, which extends SCTeam with three color strings and copies each constructor argument
 * into its member, including the inherited ones.
 */
using SCDataTypes;

namespace SCDataTypes
{
	public class Team : SCTeam
	{
		public string color1;
		public string color2;
		public string color3;
		public Team() { }
		/// <summary>
		/// colors is an int array kept by reference, separate from the three string colors.
		/// </summary>
		public Team (string id, string name1, string name2, string collection, int rarity, int overallRating, int maxRating, int[] colors, string color1, string color2, string color3, int pattern, int logo, string logoTexture, int[] players)
		{
		this.id = id;
		this.name1 = name1;
		this.name2 = name2;
		this.collection = collection;
		this.rarity = rarity;
		this.overallRating = overallRating;
		this.maxRating = maxRating;
		this.colors = colors;
		this.color1 = color1;
		this.color2 = color2;
		this.color3 = color3;
		this.pattern = pattern;
		this.logo = logo;
		this.logoTexture = logoTexture;
		this.players = players;}
	}
}
