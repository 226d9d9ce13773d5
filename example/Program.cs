namespace TelleTor.Example
{
	using System;
	using System.Windows;

	/// <summary>
	/// Hosts EditListControl in a window and writes the edited rows out when the window closes.
	/// </summary>
	public static class Program
	{
		[STAThread]
		public static void Main()
		{
			var control = new EditListControl();
			control.Mode = EditListControl.EditMode.OneCheckbox;
			control.Source = new[] { new Item { Text = "Milk" }, new Item { Text = "Bread", IsChecked = true } };
			control.OnCreateItem += () => new Item();

			new Application().Run(new Window { Title = "EditListControl", Width = 300, Height = 300, Content = control });

			foreach (Item item in control.Source)
			{
				Console.WriteLine("{0} {1}", item.IsChecked ? "[x]" : "[ ]", item.Text);
			}
		}
	}

	/// <summary>
	/// A row of the example: the text and the two checks that the row templates bind.
	/// </summary>
	public class Item : ITextItem
	{
		public string Text { get; set; }
		public bool IsChecked { get; set; }
		public bool IsSecondChecked { get; set; }
	}
}
