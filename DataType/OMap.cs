namespace DataType
{
	/// <summary>
	/// A map loaded from Content/Map: x by y cells, cell (i,j) at index i*y+j of ground and deco.
	/// </summary>
	public class OMap
	{
		public int x, y;
		public int[] ground, deco;
	}
}
