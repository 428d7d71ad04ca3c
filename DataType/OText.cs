namespace DataType
{
	/// <summary>
	/// A list of strings loaded from Content/Language: nb entries in text.
	/// </summary>
	public class OText
	{
		public int nb;
		public string[] text;
	}
}
