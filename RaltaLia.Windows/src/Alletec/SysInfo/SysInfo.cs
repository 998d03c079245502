using System;

namespace Alletec.SysInfo {
    /// <summary>
    /// Values mirror the Win32 file system flags, so results from the volume information query can
    /// be cast directly; combine with bitwise OR and test with AND, since several bits are usually
    /// set at once.
    /// </summary>
    [Flags]
	public enum VolumeFlags {
		Unknown					= 0,
		CaseSensitive			= 1,    // FILE_CASE_SENSITIVE_SEARCH
		PreservesCase			= 2,	// FILE_CASE_PRESERVED_NAMES
		SupportsUnicodeOnVolume = 4,    // FILE_UNICODE_ON_DISK
		PersistentACLS			= 8,    // FILE_PERSISTENT_ACLS
		SupportsFileCompression = 16,	// FILE_FILE_COMPRESSION
		SupportsQuotas			= 32,	// FILE_VOLUME_QUOTAS
		SupportsSparseFiles		= 64,	// FILE_SUPPORTS_SPARSE_FILES
		SupportsReparsePoints	= 128,	// FILE_SUPPORTS_REPARSE_POINTS
		Compressed				= 32768,// FILE_VOLUME_IS_COMPRESSED
		/// <summary>
		/// ReadOnly is out of numeric order but still a distinct single bit, so the flags never
		/// overlap.
		/// </summary>
		ReadOnly				= 524288,	// Read Only Mode
		SupportsObjectIDs		= 65536,    // FILE_SUPPORTS_OBJECT_IDS
		SupportsEncryption		= 131072,   // FILE_SUPPORTS_ENCRYPTION
		SupportsNamedStreams	= 262144,   // FILE_NAMED_STREAMS
	}

	/// <summary>
	/// Values match the drive type codes one to one, so the native result casts without mapping.
	/// </summary>
	public enum VolumeTypes {
		Unknown		= 0, //	DRIVE_UNKNOWN, 
		Invalid		= 1, //	DRIVE_NO_ROOT_DIR,
		Removable	= 2, //	DRIVE_REMOVABLE,
		Fixed		= 3, //	DRIVE_FIXED,
		Remote		= 4, //	DRIVE_REMOTE,
		CDROM 		= 5, //	DRIVE_CDROM,
		RAMDisk 	= 6, //	DRIVE_RAMDISK,
	}
}
