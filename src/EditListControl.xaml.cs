/*
 * Constructor loads the XAML layout, including TheListbox, before the control is used.
 */
namespace TelleTor
{
	using System.Windows.Controls;

	public partial class EditListControl : UserControl
	{
		public EditListControl()
		{
			InitializeComponent();
		}
	}
}
