/*
 * A borderless base form that can close itself once a watched process is gone, and that paints a
 * logo into an owner-drawn menu item. The constructor sets up a 2-second timer and defaults the
 * watched name to the file name of the assembly holding this code. StartWatchDog runs the timer,
 * and each tick takes a Toolhelp process snapshot and closes the form if no entry matches the
 * name. Initialize wires an LVModuleMenu's item events to virtual handlers that subclasses
 * override. Two helpers split a label with units in brackets into its text and its units.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Windows.Forms.Design;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Windows.GuiComponents
{
	public class LVModuleForm : LVForm
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Timer watchDogTimer;
		/// <summary>
		/// Read by the draw handler and the resize handler. When false, the logo item is not
		/// painted and resizing triggers no menu refresh.
		/// </summary>
		private bool logoVisible = true;
		private string processToWatch = "";

		public LVModuleForm()
		{
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			ClientSize = new System.Drawing.Size(292, 266);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			Name = "LVModuleForm";
			Text = "Some LVModule";

			watchDogTimer = new System.Windows.Forms.Timer();
			watchDogTimer.Interval = 2000;
			watchDogTimer.Tick += new EventHandler(OnWatchDogTimerTick);

			processToWatch = Assembly.GetExecutingAssembly().CodeBase;
			processToWatch = processToWatch.Substring(processToWatch.LastIndexOf("/") + 1);
		}
		public bool LogoVisible
		{
			set{logoVisible = value;}
		}
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Call this after Menu has been assigned. The cast requires Menu to be an LVModuleMenu and
		/// throws InvalidCastException otherwise. Calling it twice subscribes every handler twice.
		/// </summary>
		protected virtual void Initialize()
		{
			if(Menu != null)
			{
				LVModuleMenu lvModuleMenu = (LVModuleMenu)Menu;
				lvModuleMenu.ItemClick += new EventHandler(OnMenuItemClick);
				lvModuleMenu.ItemDraw += new EventHandler(OnMenuItemDraw);
				lvModuleMenu.ItemMesure += new EventHandler(OnMenuItemMesure);
				lvModuleMenu.ItemPopup += new EventHandler(OnMenuPopUp);
			}
		}

		protected string GetTextForDataTable(string text)
		{
			// Keeps everything before the character that precedes '('. For "Speed (km/h)", '(' is
			// at 6, so 5 is used and "Speed " is returned with its trailing space. With no '(' or
			// with '(' at index 0 the index falls below zero, so the whole string is returned.
			int indexOfStartOfUnits = text.IndexOf("(") - 1;
			
			if(indexOfStartOfUnits < 0 ||
				indexOfStartOfUnits > text.Length - 1)
				indexOfStartOfUnits = text.Length - 1;

			return text.Substring(0, indexOfStartOfUnits + 1);
		}

		protected string GetUnitsForDataTable(string text)
		{
			// For "Speed (km/h)" open is 7 and close is 10, so the length is 4 and the result is
			// "km/h". With no brackets, open becomes 0 and close becomes -2, so "" is returned.
			// "()" also gives "" because open (1) is greater than close (0).
			int indexOfOpenBracket = text.IndexOf("(") + 1;
			int indexOfClosedBracket = text.IndexOf(")") - 1;
			int length =  indexOfClosedBracket  - indexOfOpenBracket + 1;

			if(indexOfOpenBracket > indexOfClosedBracket ||
				indexOfOpenBracket < 0 ||
				length < 1)
				return "";
			
			return text.Substring(indexOfOpenBracket, indexOfClosedBracket  - indexOfOpenBracket + 1);
		}
		

		protected void StartWatchDog()
		{
			watchDogTimer.Start();
		}

		protected void StopWatchDog()
		{
			watchDogTimer.Stop();
		}

		protected void SetProcessToWatch(string name)
		{
			processToWatch = name;
		}

		protected virtual void OnMenuItemClick(object sender, EventArgs e)
		{
			// Every item id except the logo item shows a message box unless a subclass overrides
			// this handler.
			if(((LVModuleMenuEventArgs)e).Id != "LogoZallevia")
				System.Windows.Forms.MessageBox.Show("Menu non géré");

			return;
		}

		protected virtual void OnMenuItemDraw(object sender, EventArgs e)
		{
			LVModuleMenuDrawEventArgs modArg = (LVModuleMenuDrawEventArgs)e;

			if(modArg.Id == "LogoZallevia")
				if(logoVisible)
				{
					Image img = RaltaLia.Windows.GuiComponents.Properties.Resources.zalleviaLogo;
					// The logo is scaled to 4 px less than the item height and keeps its aspect
					// ratio. A 100x50 image in a 20 px high item becomes 32x16. It is
					// right-aligned to the form's client width with a 2 px top margin.
					Size imgSize = new Size(img.Width * (modArg.Bounds.Height - 4) / img.Height, modArg.Bounds.Height - 4);
					Rectangle imgRect = new Rectangle(ClientSize.Width - imgSize.Width, modArg.Bounds.Y + 2, imgSize.Width, imgSize.Height);

					// Clips from the item's left edge to the client's right edge and clears that
					// area to the menu bar colour, so the logo sits on a plain bar.
					modArg.Graphics.Clip = new Region(new Rectangle(modArg.Bounds.X, modArg.Bounds.Y, ClientSize.Width - modArg.Bounds.X, modArg.Bounds.Height));
					modArg.Graphics.Clear(SystemColors.MenuBar);
					modArg.Graphics.DrawImage(RaltaLia.Windows.GuiComponents.Properties.Resources.zalleviaLogo, imgRect);
				}
		}

		protected override void OnSizeChanged(System.EventArgs e)
		{
			base.OnSizeChanged(e);

			if(Menu == null)
				return;

			// Switching the first owner-drawn item off and on leaves it unchanged but makes the
			// menu bar repaint. That way the logo, whose position depends on ClientSize.Width,
			// follows the new width.
			if(logoVisible)
				foreach(MenuItem mI in Menu.MenuItems)
					if(mI.OwnerDraw)
					{
						mI.Enabled = false;
						mI.Enabled = true;
						break;
					}
		}

		protected virtual void OnMenuItemMesure(object sender, EventArgs e)
		{
		}

		protected virtual void OnMenuPopUp(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Walks a Toolhelp snapshot of all processes and collects the IDs whose executable name
		/// matches procName. Only the count is used: any match returns true. The snapshot handle is
		/// closed before returning.
		/// </summary>
		private bool IsProcessActive(string procName)
		{
			IntPtr handle = IntPtr.Zero;
			Win32.PROCESSENTRY32 pe = new Win32.PROCESSENTRY32();
			pe.dwSize = (uint)Marshal.SizeOf(typeof(Win32.PROCESSENTRY32));
			
			ArrayList idList = new ArrayList();
			
			handle = Win32.CreateToolhelp32Snapshot((uint)Win32.SnapshotFlags.Process, 0);
			
			Win32.Process32First(handle,ref pe);
			if(pe.szExeFile == procName)
				idList.Add(pe.th32ProcessID);
			
			// Process32Next returns 0 when no entries remain. Later entries are compared
			// case-insensitively.
			while(Win32.Process32Next(handle, ref pe) != 0)
			{
				if(pe.szExeFile.ToLower() == procName.ToLower())
					idList.Add(pe.th32ProcessID);
			}		

			Win32.CloseHandle(handle);
			
			if(idList.Count > 0)
				return true;

			return false;
		}

		private void OnWatchDogTimerTick(object sender, EventArgs e)
		{
			// Runs every 2000 ms while the watchdog is started. The form closes as soon as no
			// process with the watched name is found.
			if(IsProcessActive(processToWatch) == false)
				Close();
		}
	}
}
