/*
 * Reads a volume's type and label once, in the constructor, through two kernel32 calls; the
 * properties only return what was read then.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Alletec.SysInfo {
	/// <summary>
	/// Type and label of the volume at a root path (kernel32 GetDriveType and
	/// GetVolumeInformation).
	/// </summary>
	public class VolumeInfo {
		private VolumeTypes mVolumeType;
		private string mLabel = "";

		[DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
		private static extern uint GetDriveType(string rootPathName);

		[DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
		private static extern bool GetVolumeInformation(string rootPathName, StringBuilder volumeName, int volumeNameSize,
			out uint serialNumber, out uint maxComponentLength, out uint flags, StringBuilder fileSystemName, int fileSystemNameSize);

		public VolumeInfo(Uri rootPath) {
			string root = rootPath.LocalPath;
			mVolumeType = (VolumeTypes)GetDriveType(root);
			StringBuilder name = new StringBuilder(261);
			StringBuilder fileSystem = new StringBuilder(261);
			uint serial, maxLength, flags;
			// If the call fails, the label keeps its initial empty string; the serial number, name
			// length, flags and file system name are read but not kept.
			if (GetVolumeInformation(root, name, name.Capacity, out serial, out maxLength, out flags, fileSystem, fileSystem.Capacity))
				mLabel = name.ToString();
		}

		public VolumeTypes VolumeType {
			get { return mVolumeType; }
		}

		public string Label {
			get { return mLabel; }
		}
	}
}
