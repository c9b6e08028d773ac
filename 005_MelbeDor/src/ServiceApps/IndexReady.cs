namespace ServiceApps
{
	/// <summary>Which pixel columns of the scope picture are drawn already (one flag a column).</summary>
	internal class IndexReady
	{
		private bool[] ready;

		public IndexReady(int width)
		{
			ready = new bool[width > 0 ? width : 0];
		}
	}
}
