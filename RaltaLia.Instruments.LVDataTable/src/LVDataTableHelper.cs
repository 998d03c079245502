/*
 * Converts the data-table main form to and from an LVDataTableSerializable. The record form writes
 * or reads the table contents, and this class adds the window position and size. Both directions
 * reach the form through the application's MainForm.
 */
using System.Windows.Forms;
using System.Drawing;


namespace RaltaLia.Instruments.LVDataTable
{
	public class LVDataTableHelper : LVSerializableHelper
	{
		private delegate void DeserializeThreadSafe( LVDataTableSerializable serializedInstrument );

		/// <summary>
		/// Off the UI thread the call is queued with BeginInvoke and returns at once, so the form
		/// may not be updated yet when the caller continues.
		/// </summary>
		public void Deserialize( LVDataTableSerializable serializedInstrument )
		{
			if ( ((LVApp)LVDataTable.GetApp()).MainForm.InvokeRequired )
			{
				((LVApp)LVDataTable.GetApp()).MainForm.BeginInvoke( new DeserializeThreadSafe(Deserialize), new object[] {serializedInstrument} );
				return;
			}

			LVDataTableModuleForm moduleForm = (LVDataTableModuleForm) ((LVApp)LVDataTable.GetApp()).MainForm;
			
			moduleForm.RecordForm.Deserialize( serializedInstrument );

			// A window that would be partly off-screen is moved to the origin instead, but its
			// saved size is still restored.
			if (IsInstrumentPartiallyHidden(serializedInstrument.WindowLocation, serializedInstrument.WindowSize))
				moduleForm.Location = new System.Drawing.Point (0,0);
			else			
				moduleForm.Location = serializedInstrument.WindowLocation; 

			moduleForm.Size = serializedInstrument.WindowSize;			
		}

		public IEmsSerializable Serialize ()
		{
			LVDataTableModuleForm moduleForm = (LVDataTableModuleForm) ((LVApp)LVDataTable.GetApp()).MainForm;
			LVDataTableRecordForm dataTableRecordForm = moduleForm.RecordForm;
			LVDataTableSerializable serializableDataTable = new LVDataTableSerializable();
			
			dataTableRecordForm.Serialize( ref serializableDataTable );

			serializableDataTable.WindowLocation = moduleForm.Location;
			serializableDataTable.WindowSize = moduleForm.Size;
			return serializableDataTable;
		}
	}
}
