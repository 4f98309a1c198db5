/*
 * Serializable kit customisation entry: its constructor fills the five fields it inherits from
 * SCCustomisationItem plus its own array of texture names.
 */
namespace SCDataTypes
{
	[System.Serializable]
	public class KitCustomisationItem : SCCustomisationItem
	{
		public string[] textures;
		public KitCustomisationItem() { }
		public KitCustomisationItem(string id, int index, string color, string name, SCCustomisationItem.eCustomisationType customisationType, string[] textures)
		{
		this.id = id;
		this.index = index;
		this.color = color;
		this.name = name;
		this.customisationType = customisationType;
		this.textures = textures;}
	}
}
