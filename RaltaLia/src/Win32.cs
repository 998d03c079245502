using System;
using System.Runtime.InteropServices;

namespace RaltaLia
{
	/// <summary>
	/// The Windows API entry points the suite calls: the Toolhelp process snapshot of the
	/// single-instance checks and the window calls that keep an instrument's window with its host.
	/// Under Mono on Linux they are served by the stand-ins libkernel32.so and libuser32.so
	/// (stubs/Win32) in the program folder.
	/// </summary>
	public class Win32
	{
		/// <summary>
		/// SetWindowLong index of the owner window (GWL_HWNDPARENT).
		/// </summary>
		public const int GWW_HWNDPARENT = -8;

		/// <summary>
		/// What CreateToolhelp32Snapshot takes into the snapshot.
		/// </summary>
		[Flags]
		public enum SnapshotFlags : uint
		{
			HeapList = 0x00000001,
			Process = 0x00000002,
			Thread = 0x00000004,
			Module = 0x00000008
		}

		/// <summary>
		/// Windows that SetWindowPos can place another window after in the z-order.
		/// </summary>
		public enum SpecialWindowHandles
		{
			HWND_TOP = 0,
			HWND_BOTTOM = 1,
			HWND_TOPMOST = -1,
			HWND_NOTOPMOST = -2
		}

		/// <summary>
		/// Options of SetWindowPos.
		/// </summary>
		[Flags]
		public enum SetWindowPosFlags : uint
		{
			SWP_NOSIZE = 0x0001,
			SWP_NOMOVE = 0x0002,
			SWP_NOZORDER = 0x0004,
			SWP_NOACTIVATE = 0x0010,
			SWP_SHOWWINDOW = 0x0040,
			SWP_HIDEWINDOW = 0x0080
		}

		/// <summary>
		/// One process of a Toolhelp snapshot; dwSize must be set before Process32First.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		public struct PROCESSENTRY32
		{
			public uint dwSize;
			public uint cntUsage;
			public uint th32ProcessID;
			public IntPtr th32DefaultHeapID;
			public uint th32ModuleID;
			public uint cntThreads;
			public uint th32ParentProcessID;
			public int pcPriClassBase;
			public uint dwFlags;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string szExeFile;
		}

		#region kernel32

		[DllImport("kernel32.dll")]
		public static extern IntPtr CreateToolhelp32Snapshot(uint flags, uint processId);

		[DllImport("kernel32.dll")]
		public static extern int Process32First(IntPtr snapshot, ref PROCESSENTRY32 entry);

		[DllImport("kernel32.dll")]
		public static extern int Process32Next(IntPtr snapshot, ref PROCESSENTRY32 entry);

		[DllImport("kernel32.dll")]
		public static extern bool CloseHandle(IntPtr handle);

		#endregion

		#region user32

		[DllImport("user32.dll")]
		public static extern int FindWindow(string className, string windowName);

		[DllImport("user32.dll")]
		public static extern bool ShowWindow(uint hWnd, int cmdShow);

		[DllImport("user32.dll")]
		public static extern bool SetForegroundWindow(uint hWnd);

		[DllImport("user32.dll")]
		public static extern IntPtr SetWindowLong(IntPtr hWnd, int index, IntPtr newLong);

		[DllImport("user32.dll")]
		public static extern bool SetWindowPos(uint hWnd, int hWndInsertAfter, int x, int y, int cx, int cy, SetWindowPosFlags flags);

		[DllImport("user32.dll")]
		public static extern int SetActiveWindow(int hWnd);

		[DllImport("user32.dll")]
		public static extern int SetFocus(int hWnd);

		[DllImport("user32.dll")]
		public static extern int SendMessage(uint hWnd, int msg, int wParam, int lParam);

		#endregion
	}
}
