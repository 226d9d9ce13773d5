/*
 * Provides an editable, reorderable list of items. Source copies the caller's items into an
 * observable collection, and the listbox binds to that collection when the control loads. Buttons
 * and keys (arrows, Ctrl+arrows, Return and Ctrl+Return) select, move, add and insert items. New
 * items come from the OnCreateItem handler. Mode chooses the item container style and which
 * checkbox or radio resource CheckboxOrRadio returns.
 */
namespace TelleTor
{
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;
	using System.Collections.ObjectModel;
	using System.Windows.Input;
	using System.Collections;
	using System.Linq;
	using System.ComponentModel;
	using TelleTor.Properties;
	using b = Strings;

	public partial class EditListControl : UserControl
	{
		public delegate object CreateItemDelegate();
		/// <summary>
		/// A handler must be attached before any add or insert, because both raise this event
		/// without a null check; the returned object goes into the list as it is.
		/// </summary>
		public event CreateItemDelegate OnCreateItem;

		public enum EditMode
		{
			TextOnly,
			OneCheckbox,
			TwoCheckboxes,
			RadioButton,
			RadiobuttonAndCheckbox
		}

		private EditMode mode;
		public EditMode Mode
		{
			get { return mode; }
			set { mode = value; }
		}

		/// <summary>
		/// Never empties the list: with one item left it clears that item's text (only if it is an
		/// ITextItem) and refreshes the default view so the listbox shows the cleared text;
		/// otherwise it removes the selected value.
		/// </summary>
		private void DeleteItem(object sender, RoutedEventArgs e)
		{
			if (source.Count == 1)
			{
				var textItem = TheListbox.SelectedItem as ITextItem;
				if (textItem != null)
				{
					textItem.Text = string.Empty;
					CollectionViewSource.GetDefaultView(Source).Refresh();
				}
			}
			else
			{
				source.Remove(TheListbox.SelectedValue);
			}
		}

		private void UpButtonClicked(object sender, RoutedEventArgs e)
		{
			MoveUp();
		}

		private void DownButtonClicked(object sender, RoutedEventArgs e)
		{
			MoveDown();
		}

		private void MoveUp()
		{
			var selectedIndex = TheListbox.SelectedIndex;
			if (selectedIndex > 0)
			{
				Move(selectedIndex, -1);
			}
		}

		private void MoveDown()
		{
			var selectedIndex = TheListbox.SelectedIndex;
			// Rules out the last index and no selection (-1), so Move never inserts past the end.
			if (selectedIndex >= 0 && selectedIndex < source.Count -1)
			{
				Move(selectedIndex, 1);
			}
		}

		/// <summary>
		/// Shifts the item at selectedIndex by delta and keeps it selected; for example, index 2
		/// with delta -1 is removed and reinserted at 1, and 1 becomes selected.
		/// </summary>
		private void Move(int selectedIndex, int delta)
		{
			var value = source[selectedIndex];

			source.Remove(value);
			source.Insert(selectedIndex + delta, value);

			TheListbox.SelectedIndex = selectedIndex + delta;
		}

		private bool IsControlDown()
		{
			return (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
		}

		/// <summary>
		/// Setting Handled stops the listbox's own arrow and Return handling from running after
		/// these actions.
		/// </summary>
		private void HandlePreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Down)
			{
				if (IsControlDown())
					MoveDown();
				else
					SelectNextItem();
				e.Handled = true;
			}
			else if (e.Key == Key.Up)
			{
				if (IsControlDown())
					MoveUp();
				else
					SelectPreviousItem();
				e.Handled = true;
			}
			else if (e.Key == Key.Return)
			{
				// Return on the last item appends a new one, so stepping down the list keeps
				// growing it; Ctrl+Return inserts a new item directly after the selection.
				if (IsControlDown())
					InsertItemAfterSelectedItem();
				else
					if( TheListbox.SelectedIndex == source.Count - 1 )
						AddItemToListBox();
					else
						SelectNextItem();

				e.Handled = true;
			}
		}

		private void SelectPreviousItem()
		{
			if (TheListbox.SelectedIndex > 0)
				TheListbox.SelectedIndex--;
		}

		private void SelectNextItem()
		{
			if (TheListbox.SelectedIndex < source.Count - 1)
				TheListbox.SelectedIndex++;
		}

		private void InsertItemAfterSelectedItem()
		{
			var insertedValue = OnCreateItem();

			// With no selection SelectedIndex is -1, so the new item goes in at index 0.
			var insertIndex = TheListbox.SelectedIndex + 1;
			source.Insert(insertIndex, insertedValue);
			TheListbox.SelectedIndex = insertIndex;
		}

		private void AddItemToListBox()
		{
			var insertedValue = OnCreateItem();

			source.Add(insertedValue);
			TheListbox.SelectedIndex = source.Count - 1;
			TheListbox.ScrollIntoView(insertedValue);
		}

		/// <summary>
		/// RadioButton uses the same style key as OneCheckbox, and RadiobuttonAndCheckbox the same
		/// key as TwoCheckboxes. Source must already be set unless running in the designer, where
		/// an empty list is used.
		/// </summary>
		private void ControlLoaded(object sender, RoutedEventArgs e)
		{
			switch (Mode)
			{
				case EditMode.TextOnly:
					TheListbox.ItemContainerStyle = this.FindResource(b.w(-130616543)) as Style;
					break;

				case EditMode.OneCheckbox:
					TheListbox.ItemContainerStyle = this.FindResource(b.w(-130616504)) as Style;
					break;

				case EditMode.TwoCheckboxes:
					TheListbox.ItemContainerStyle = this.FindResource(b.w(-130616470)) as Style;
					break;

				case EditMode.RadiobuttonAndCheckbox:
					TheListbox.ItemContainerStyle = this.FindResource(b.w(-130616470)) as Style;
					break;

				case EditMode.RadioButton:
					TheListbox.ItemContainerStyle = this.FindResource(b.w(-130616504)) as Style;
					break;

				default: 
					throw new Exception(b.w(-130616463));
			}

			if (source == null)
			{
				if (DesignerProperties.GetIsInDesignMode(this))
				{
					source = new ObservableCollection<object>();
				}
				else
				{
					throw new Exception(b.w(-130616418));
				}
			}

			TheListbox.ItemsSource = Source;
			// Keeps the collection view's current item in step with the listbox selection.
			TheListbox.IsSynchronizedWithCurrentItem = true;
		}

		public IEnumerable Source
		{
			get { return source; }
			// Copies the items into a new collection, so edits here leave the caller's collection
			// unchanged; read Source back to get the result. A value set after load is not shown,
			// because ItemsSource was assigned in ControlLoaded.
			set { source = new ObservableCollection<object>(value.OfType<object>()); }
		}
		private ObservableCollection<object> source;

		/// <summary>
		/// Returns null for TextOnly; otherwise it returns the checkbox or radio resource that
		/// matches Mode.
		/// </summary>
		public Control CheckboxOrRadio
		{
			get
			{
				if (Mode == EditMode.TwoCheckboxes || Mode == EditMode.OneCheckbox)
					return (Control)FindResource(b.w(-130616566));

				if (Mode == EditMode.RadiobuttonAndCheckbox || Mode == EditMode.RadioButton)
					return (Control)FindResource(b.w(-130616555));

				return null;
			}
		}

		private void Add(object sender, RoutedEventArgs e)
		{
			AddItemToListBox();
		}
	}
}
