/*
 * A serializable snapshot of record settings. Each field is a jagged array indexed
 * [instrument][setting], with a settings count per instrument, plus the window location and size.
 * setNbInstrument and then setNbSetting for each instrument allocate the arrays that the get and
 * set accessors index. Equals compares two snapshots field by field.
 */
using System;
using System.Drawing;

namespace RaltaLia.Instruments.LVDataTable
{
	[Serializable]
	public class LVDataTableSerializable : IEmsSerializable
	{
		/// <summary>
		/// Kept equal to the length of the outer arrays by setNbInstrument.
		/// </summary>
		public int nbInstrument;
		private System.Drawing.Point windowLocation;
		/// <summary>
		/// Default size used until WindowSize is set.
		/// </summary>
		private System.Drawing.Size windowSize = new System.Drawing.Size(805, 619);
		public int[] nbSetting;
		public string[][] instrument;
		public string[][] item;
		public string[][] mode;
		public string[][] unit;
		public string[][] description;
		public string[][] input;
		public int[][] colNumber;
		public bool[][] enabled;

		public LVDataTableSerializable ()
		{
		}

		/// <summary>
		/// This overload takes the concrete type and does not override object.Equals, so code
		/// calling object.Equals does not reach it. Counts are compared first, so the loops never
		/// index past the shorter snapshot. Strings are compared by value with ==. A null compare
		/// throws.
		/// </summary>
		public bool Equals (LVDataTableSerializable compare)
		{
			if (this.getNbInstrument () != compare.getNbInstrument ())
				return false;

			for (int i = 0; i < this.getNbInstrument (); i++)
			{
				if (this.getNbSetting (i) != compare.getNbSetting (i))
					return false;

				for (int j = 0; j < this.getNbSetting (i); j++)
				{
					if (this.getInstrument (i, j) != compare.getInstrument (i, j))
						return false;

					if (this.getItem (i, j) != compare.getItem (i, j))
						return false;

					if (this.getMode (i, j) != compare.getMode (i, j))
						return false;

					if (this.getUnit (i, j) != compare.getUnit (i, j))
						return false;

					if (this.getDescription (i, j) != compare.getDescription (i, j))
						return false;

					if (this.getColNumber (i, j) != compare.getColNumber (i, j))
						return false;

					if (this.getEnabled (i, j) != compare.getEnabled (i, j))
						return false;

					if (this.getInput (i, j) != compare.getInput (i, j))
						return false;
				}
			}
			// Window geometry is compared after all settings.
			if (this.WindowLocation != compare.WindowLocation || this.WindowSize != compare.WindowSize)
				return false;

			return true;
		}

		public int getNbInstrument ()
		{
			return this.nbInstrument;
		}

		/// <summary>
		/// Replaces every array, which discards earlier contents. For each i, setNbSetting must run
		/// before any field of instrument i is read or written. A value of 0 gives empty arrays.
		/// </summary>
		public void setNbInstrument (int value)
		{
			nbInstrument = value;
			nbSetting = new int [value];
			instrument = new string [value][];
			item = new string [value][];
			mode = new string [value][];
			unit = new string [value][];
			description = new string[value][];
			colNumber = new int [value][];
			enabled = new bool [value][];
			input = new string [value][];
		}

		public int getNbSetting (int i)
		{
			return nbSetting [i];
		}

		/// <summary>
		/// Requires setNbInstrument first and resets instrument i to null strings, 0 column numbers
		/// and false flags.
		/// </summary>
		public void setNbSetting (int i, int value)
		{
			nbSetting [i] = value;
			instrument [i] = new string [value];
			item [i] = new string [value];
			mode [i] = new string [value];
			unit [i] = new string [value];
			description [i] = new string [value];
			colNumber [i] = new int [value];
			enabled [i] = new bool [value];
			input [i] = new string [value];		
		}

		/// <summary>
		/// The accessors index directly, so they throw for positions outside the allocated sizes.
		/// </summary>
		public string getInstrument (int i, int j)
		{
			return instrument [i][j];
		}

		public void setInstrument (int i, int j, string value)
		{
			instrument [i][j] = value;
		}

		public string getItem (int i, int j)
		{
			return item [i][j];
		}

		public void setItem (int i, int j, string value)
		{
			item [i][j] = value;
		}

		public string getMode (int i, int j)
		{
			return mode [i][j];
		}

		public void setMode (int i, int j, string value)
		{
			mode [i][j] = value;
		}

		public string getUnit (int i, int j)
		{
			return unit [i][j];
		}

		public void setUnit (int i, int j, string value)
		{
			unit [i][j] = value;
		}

		public string getDescription (int i, int j)
		{
			return description [i][j];
		}

		public void setDescription (int i, int j, string value)
		{
			description [i][j] = value;
		}

		public int getColNumber (int i, int j)
		{
			return colNumber [i][j];
		}

		public void setColNumber (int i, int j, int value)
		{
			colNumber [i][j] = value;
		}

		public bool getEnabled (int i, int j)
		{
			return enabled [i][j];
		}

		public void setEnabled (int i, int j, bool value)
		{
			enabled [i][j] = value;
		}

		public string getInput (int i, int j)
		{
			return input [i][j];
		}

		public void setInput (int i, int j, string value)
		{
			input [i][j] = value;
		}

		public Point WindowLocation
		{
			get
			{
				return this.windowLocation;
			}
			set
			{
				this.windowLocation = value;
			}
		}

		public Size WindowSize
		{
			get
			{
				return this.windowSize;
			}
			set
			{
				this.windowSize = value;
			}
		}
	}
}
