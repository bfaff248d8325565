/*
 * Owner-draws menu items with an icon, their text and their shortcut. SetMenuIcons records each
 * item's image index in a table and hooks the item's measure and draw events. The measure handler
 * sizes an item from its text and shortcut with room for a 16-pixel icon. The draw handler paints
 * the background, the icon at the left, the text and then the shortcut aligned to the right.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace syviLia.MiscFormComponents
{
	///Draws owner drawn menu items with an icon from ImageList, their text and their shortcut.
	public class MenuIcons : Component
	{
		private ImageList oImageList;
		/// <summary>
		/// Maps each MenuItem to its image index as a boxed int.
		/// </summary>
		private Hashtable oIndexes = new Hashtable();

		public MenuIcons(IContainer container)
		{
			// Joining the container ties this component's disposal to the container's.
			container.Add(this);
		}

		public ImageList ImageList
		{
			get { return oImageList; }
			set { oImageList = value; }
		}

		public void SetMenuIcons(MenuItem oItem, String index)
		{
			// The index is given as text; a string that is not a number throws FormatException
			// here.
			oIndexes[oItem] = Convert.ToInt32(index);
			oItem.MeasureItem += new MeasureItemEventHandler(oItem_MeasureItem);
			oItem.DrawItem += new DrawItemEventHandler(oItem_DrawItem);
		}

		private String getShortcut(MenuItem oItem)
		{
			// Returns an empty string when the shortcut is hidden or not set, so measuring and
			// drawing add nothing for it.
			if (!oItem.ShowShortcut || oItem.Shortcut == Shortcut.None)
			{
				return "";
			}
			return TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)oItem.Shortcut);
		}

		private void oItem_MeasureItem(object sender, MeasureItemEventArgs e)
		{
			MenuItem oItem = (MenuItem)sender;
			Font oFont = SystemInformation.MenuFont;
			// The "&" mnemonic markers are not drawn, so they are left out of the width. Four
			// spaces keep a gap between the text and the shortcut.
			SizeF oSize = e.Graphics.MeasureString(oItem.Text.Replace("&", "") + "    " + getShortcut(oItem), oFont);
			// The extra 40 pixels cover the 26-pixel icon column and the margins.
			e.ItemWidth = (int)oSize.Width + 40;
			// The height is at least the 16-pixel icon plus 6: text 13 pixels high gives 22.
			e.ItemHeight = Math.Max((int)oSize.Height, 16) + 6;
		}

		private void oItem_DrawItem(object sender, DrawItemEventArgs e)
		{
			MenuItem oItem = (MenuItem)sender;
			Rectangle oBounds = e.Bounds;
			e.DrawBackground();
			if (oImageList != null)
			{
				// The icon is centred for a 16-pixel image: in a 22-pixel item its top is at Top +
				// 3.
				oImageList.Draw(e.Graphics, oBounds.Left + 3, oBounds.Top + (oBounds.Height - 16) / 2, (int)oIndexes[oItem]);
			}
			Rectangle oText = new Rectangle(oBounds.Left + 26, oBounds.Top, oBounds.Width - 32, oBounds.Height);
			using (StringFormat oFormat = new StringFormat())
			using (Brush oBrush = new SolidBrush(e.ForeColor))
			{
				oFormat.LineAlignment = StringAlignment.Center;
				// Show makes "&" underline the next letter instead of being drawn.
				oFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
				e.Graphics.DrawString(oItem.Text, SystemInformation.MenuFont, oBrush, oText, oFormat);
				// The same rectangle is reused, and far alignment pushes the shortcut to its right
				// edge.
				oFormat.Alignment = StringAlignment.Far;
				e.Graphics.DrawString(getShortcut(oItem), SystemInformation.MenuFont, oBrush, oText, oFormat);
			}
		}
	}
}
