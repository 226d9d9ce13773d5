namespace TelleTor
{
	/// <summary>
	/// A row that EditListControl can clear. Hosts implement it on their items.
	/// </summary>
	public interface ITextItem
	{
		string Text { get; set; }
	}
}
