/*
 * Shows mail recipients as Reciever entries in an accordion, with the control itself as
 * DataContext so that XAML bindings resolve against its own properties such as RecieverList and
 * HeaderText. UpdateAddressList turns Outlook recipients into address strings through
 * OutlookHelper.GetSmtpAddress and adds the ones not yet listed, and ClearAddressList empties the
 * list. Above 20 entries SetVisibility collapses the accordion and shows ErrorOverlay, and
 * RemoveItem switches back at 20 or fewer. Removing by button depends on call order: hovering an
 * item stores it in CurrReciever, and the remove click uses that value and then resets it. Other
 * buttons add random entries, expand every item, toggle overlays and force every entry into a
 * secure mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Models;

namespace Custom.Controls.WPF
{
	/// <summary>
	/// Interaction logic for NewMailControlWpf.xaml
	/// </summary>
	public partial class NewMailControlWpf : UserControl
	{
		#region Private Properties
		private ImageSource _headerImage;
		private string _headerText;
		#endregion

		#region Public Properties
		/// <summary>
		/// The item the mouse last entered; btnRemove_Click reads it and then sets it back to null.
		/// </summary>
		private Models.Reciever CurrReciever {get;set;}
		public Models.RecieverList RecieverList { get; set; }
		public ImageSource HeaderImage { get => _headerImage; set => _headerImage = value; }
		public string HeaderText { get => _headerText; set => _headerText = value; }
		#endregion

		#region Constructors
		static NewMailControlWpf()
		{
			// OverrideMetadata may run only once per type, so it sits in the static constructor;
			// an Int32.MaxValue millisecond default keeps tooltips open while the mouse stays on
			// them.
			ToolTipService.ShowDurationProperty.OverrideMetadata(
				typeof(DependencyObject),
				new FrameworkPropertyMetadata(Int32.MaxValue));
		}

		public NewMailControlWpf()
		{
			this.InitializeComponent();
			// Set before DataContext is assigned, so the first binding pass already sees it,
			// because this property raises no change notification.
			HeaderText = "Ist mit dem Empfänger eine verschlüsselte Kommunikation möglich?\nStatus der Verschlüsselungsmöglichkeit.";
			RecieverList = new Models.RecieverList();
			// Makes bindings in the XAML resolve against this control's own properties.
			this.DataContext = this;
		}        
		#endregion

		#region Public Methods        
		public void UpdateAddressList(Microsoft.Office.Interop.Outlook.Recipients recipients)
		{
			List<string> addressList = new List<string>();
			List<Models.Reciever> newItems = new List<Models.Reciever>();

			foreach (Microsoft.Office.Interop.Outlook.Recipient r in recipients)
			{
				// The address string returned here is the key for de-duplication and for matching
				// against Header.Text.
				string mailAddress = Custom.Controls.Helper.OutlookHelper.GetSmtpAddress(r);

				var rec = new Models.Reciever(mailAddress, true);

				// Removes duplicates within a single call, so an address that appears in both To
				// and Cc is counted once.
				if (!addressList.Contains(mailAddress))
				{
					addressList.Add(mailAddress);
					newItems.Add(rec);
				}

				if (RecieverList.Count(x => x.Header.Text.Equals(mailAddress)) == 0)
				{
					RecieverList.Add(rec);
				}
			}

			List<Models.Reciever> ResultNotInList = RecieverList.Except(newItems).ToList();
			List<Models.Reciever> mergedList = RecieverList.Concat(newItems).ToList();
			List<Models.Reciever> distinctItems = RecieverList.Except(newItems, new Models.RecieverComparer()).ToList();
			
			{
				List<string> tmpDeleteList = new List<string>();
				foreach (var item in RecieverList)
				{
					foreach (string str in addressList)
					{
						if (item.Header.Text.Equals(str))
						{
							tmpDeleteList.Add(str);
						}
					}
				}

				tmpDeleteList.Clear();

				foreach (string str2 in addressList)
				{
					foreach (var item2 in RecieverList)
					{
						if (item2.Header.Text.Equals(str2))
						{
							tmpDeleteList.Add(str2);
						}
					}
				}
			}
			// Runs after the additions, so passing 20 entries switches the view to the overlay.
			SetVisibility();
		}
		public void ClearAddressList()
		{
			RecieverList.Clear();
			SetVisibility();
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Next(5, 25) excludes its upper bound, so between 5 and 24 entries are added.
		/// SetVisibility is not called here.
		/// </summary>
		private void AddRandomUsers()
		{
			System.Random rnd = new System.Random();
			int cnt = rnd.Next(5, 25);
			for (int i = 0; i < cnt; i++)
			{
				System.Threading.Thread.Sleep(10);
				RecieverList.Add(
					RandomReciever(true)
					);
			}
		}
		private Models.Reciever RandomReciever(bool startResolveTask)
		{
			String email = Faker.Internet.FreeEmail();
			return new Models.Reciever(email, startResolveTask);
		}
		/// <summary>
		/// The list is reached through acc.DataContext, which the constructor sets to this control.
		/// With more than one entry, the accordion's selection is cleared before the removal. Going
		/// from 21 to 20 entries brings the accordion back, and the overlay becomes Hidden, not
		/// Collapsed, so it still takes up layout space.
		/// </summary>
		private void RemoveItem(Models.Reciever r,ref Accordion acc)
		{
			var currDataContext = acc.DataContext as NewMailControlWpf;
			var recieverList = currDataContext.RecieverList;

			var idx = recieverList.IndexOf(r);
			var selItm = acc.SelectedItem;

			if ( recieverList.Count == 1)
			{
				recieverList.Clear();
			}
			else
			{
				acc.SelectedItem = null;
				recieverList.Remove(r);
			}

			if(recieverList.Count <= 20)
			{
				ErrorOverlay.Visibility = Visibility.Hidden;
				MyAccordion.Visibility = Visibility.Visible;
			}
		}
		/// <summary>
		/// A null combo box, no selection or an unrecognised item name all fall back to ZeroOrOne.
		/// </summary>
		private AccordionSelectionMode GetSelectionMode(ComboBox cb)
		{
			AccordionSelectionMode result = AccordionSelectionMode.ZeroOrOne;
			if(cb != null)
			{
				var currCob = cb.SelectedItem as ComboBoxItem;
				if(currCob != null)
				{
					if (currCob.Name == "cobItSelectionModeOne")
						result = AccordionSelectionMode.One;
					else if (currCob.Name == "cobItSelectionModeOneOrMore")
						result = AccordionSelectionMode.OneOrMore;
					else if (currCob.Name == "cobItSelectionModeZeroOrOne")
						result = AccordionSelectionMode.ZeroOrOne;
					else if (currCob.Name == "cobItSelectionModeZeroOrMore")
						result = AccordionSelectionMode.ZeroOrMore;
				}
			}
			return result;
		}
		private void SetVisibility()
		{
			// Threshold example: 21 entries show the overlay and collapse the accordion, while 20
			// or fewer do the reverse.
			ErrorOverlay.Visibility = (RecieverList.Count > 20) ? System.Windows.Visibility.Visible : Visibility.Collapsed;
			MyAccordion.Visibility = (RecieverList.Count > 20) ? System.Windows.Visibility.Collapsed : Visibility.Visible;
		}
		#endregion

		#region Events
		private void AccordionItem_MouseEnter(object sender, MouseEventArgs e)
		{
			var scr = sender as AccordionItem;
			CurrReciever = scr.Content as Models.Reciever;
		}
		private void btnRemove_Click(object sender, RoutedEventArgs e)
		{
			// Marks the routed click as handled so that enclosing elements don't process it as
			// well.
			e.Handled = true;
			try
			{
				// Any exception thrown by RemoveItem is discarded, and CurrReciever is reset in
				// every case.
				RemoveItem(CurrReciever, ref MyAccordion);
			}
			catch (Exception)
			{
			}
			CurrReciever = null;
		}
		private void cobPhoneList_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
		}
		private void btnSave_Click(object sender, RoutedEventArgs e)
		{
		}
		private void btnAddRandom_Click(object sender, RoutedEventArgs e)
		{
			AddRandomUsers();
		}
		private void btnAddItem_Click(object sender, RoutedEventArgs e)
		{
			RecieverList.Add(RandomReciever(false));
			var newItem= RecieverList.Last();
			// The entry is created with false and switched to true only after it has been added to
			// the list.
			newItem.RunEncryptionResolveTask = true;

			// This path only switches to the overlay and never hides it.
			if (RecieverList.Count > 20 )
			{
				ErrorOverlay.Visibility = Visibility.Visible;
				MyAccordion.Visibility = Visibility.Collapsed;
			}
		}
		private void btnRemoveLast_Click(object sender, RoutedEventArgs e)
		{
			// An empty list has nothing to remove.
			if (RecieverList.Count > 0)
				RemoveItem(RecieverList.Last(), ref MyAccordion);
		}
		private void btnClear_Click(object sender, RoutedEventArgs e)
		{
			RecieverList.Clear();
			SetVisibility();
		}
		private void cobSetSelectionMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var cob = sender as ComboBox;
			if (cob != null)
			{
				var itm = cob.SelectedItem as ComboBoxItem;
				if (itm != null)
				{
					// The "add new" item turns the combo box into an editable field; any other
					// item sets the accordion's selection mode.
					if (itm.Name == "cobItSelectionModeAddNew")
					{
						cob.IsEditable = true;
						cob.IsReadOnly = false;
						itm.Focus();
						itm.IsSelected = true;
					}
					else
					{
						{
							// MyAccordion can still be null if SelectionChanged fires while the
							// XAML is loading.
							if (MyAccordion != null)
								MyAccordion.SelectionMode = GetSelectionMode(cob);
						}
					}
				}
			}
		}
		private void btnExpandAll_Click(object sender, RoutedEventArgs e)
		{
			// SelectAll can expand every item only in a mode that allows several selections.
			MyAccordion.SelectionMode = AccordionSelectionMode.ZeroOrMore;
			MyAccordion.SelectAll();
		}
		private void btnShowGrid_Click(object sender, RoutedEventArgs e)
		{
			Overlay.Visibility = (Overlay.Visibility == System.Windows.Visibility.Visible) ? Visibility.Collapsed : Visibility.Visible;
		}
		
		private void btnShowErrorOverlay_Click(object sender, RoutedEventArgs e)
		{
			ErrorOverlay.Visibility = (ErrorOverlay.Visibility == System.Windows.Visibility.Visible) ? Visibility.Collapsed : Visibility.Visible;
		}
		
		private void cobSetSelectionMode_GotFocus(object sender, RoutedEventArgs e)
		{
			var cob = sender as ComboBox;
			var itm = cob.GetChildObjects<TextBox>(null);
			var itm2 = cob.GetChildObjects<TextBox>("PART_EditableTextBox");

			IEnumerable<TextBox> textBoxes = cob.GetChildObjects2<TextBox>("PART_EditableTextBox");
			TextBox textBox = textBoxes.FirstOrDefault(element => element.Name == "PART_EditableTextBox");
		}
		#endregion

		private void btnMakeSecure_Click(object sender, RoutedEventArgs e)
		{
			MyAccordion.SelectionMode = AccordionSelectionMode.ZeroOrMore;

			var res = RecieverList
																	.Where(r => r.Header.EncryptionMode == Models.EncryptionMode.Insecure);

			var res2 = RecieverList
																		.Where(r => r.Header.EncryptionMode == Models.EncryptionMode.UnresolvedError);

			var res3 = RecieverList
																		.Where(r => r.Header.EncryptionMode == Models.EncryptionMode.UnresolvedError);

			// Every entry that is not Secure (Unresolved, UnresolvedError or Insecure) becomes
			// Secure with Websafe. ToList is needed because ForEach is defined on List.
			var resNegative = RecieverList
																		.Where(r => r.Header.EncryptionMode != Models.EncryptionMode.Secure );
			resNegative.ToList().ForEach(r =>
			{
				r.Header.EncryptionType = Models.EncryptionType.Websafe;
				r.Header.EncryptionMode = Models.EncryptionMode.Secure;
			});

			List<Models.Reciever> tmpElements = new List<Models.Reciever>();
			tmpElements.AddRange(res);
			tmpElements.AddRange(res3);
			tmpElements.ForEach(r => r.Header.EncryptionMode = Models.EncryptionMode.Secure);
			tmpElements.ForEach(r => r.Header.EncryptionType = Models.EncryptionType.Websafe);
		}

		private void img1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			// Replaces the whole list with a fresh random set.
			RecieverList.Clear();
			AddRandomUsers();
		}
	}
}
