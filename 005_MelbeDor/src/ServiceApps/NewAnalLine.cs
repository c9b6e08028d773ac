namespace ServiceApps
{
	/// <summary>One signal line of the logic analyzer drawing (AnalCtrl keeps one a line; nothing more is asked of it yet).</summary>
	internal class NewAnalLine
	{
	}
}
