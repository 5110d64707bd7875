namespace ChoreoMasterMobile.UI
{
	/// <summary>
	/// A ComboBox entry that shows Text and stands for Value (SelectedValuePath = "Value").
	/// </summary>
	public class MyComboboxItem
	{
		public object Value { get; }

		public string Text { get; }

		public MyComboboxItem(object value, string text)
		{
			Value = value;
			Text = text;
		}

		public override string ToString() => Text;
	}
}
