/*
 * Serves as a borderless dockable document window anchored to all four sides of its container, so
 * it stretches with it; designer setup gives a 512 by 512 client area and 2-pixel dock padding.
 */
using System.ComponentModel;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Windows.GuiComponents
{
	public class LVDocument : DockContent
	{
		private System.ComponentModel.Container components = null;

		public LVDocument()
		{
			InitializeComponent();

			this.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
			FormBorderStyle = FormBorderStyle.None;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(512, 512);
			this.DockPadding.All = 2;
			this.Name = "LVDocument";
			this.Text = "Document";
		}
	}
}
