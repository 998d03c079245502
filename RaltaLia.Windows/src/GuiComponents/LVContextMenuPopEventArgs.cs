/*
 * Carries the data of a context menu pop event: an array of object identifiers and a probe
 * identifier, both replaceable through their setters.
 */
using System;

namespace RaltaLia.Windows.GuiComponents
{
	public class LVContextMenuPopEventArgs : System.EventArgs
	{
		protected string[]			mObjectId;
		protected int				mProbeId;

		public LVContextMenuPopEventArgs(string[] objectId, int probeId)
		{
			mObjectId=objectId;
			mProbeId =probeId;
		}

		public string[]  ObjectId
		{
			get{return (mObjectId);}
			set{mObjectId=value;}
		}

		public int  ProbeId
		{
			get{return (mProbeId);}
			set{mProbeId=value;}
		}
	}
}
