/*
 * Shows a panel of one or more stacked drop-down lists, each filled with the values of an enum as
 * translatable entries, and can keep a value chosen in one list out of all the others.
 * InitializeControl builds the boxes from EnumType and ComboBoxNumber, and changing either
 * property tears them down with DestructControl and rebuilds them. Every box reports to
 * SelectedIndexChanged. That handler uses the per-box record of chosen enum positions to put the
 * old value back into the other boxes with AddItem and take the new one out with DeleteItem, then
 * raises ComboBoxChanged.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{ 
	[ToolboxBitmap(typeof(LVEnumComboBoxes), "Resources.LVEnumComboBoxes.bmp")]
	public class LVEnumComboBoxes : LVAntiFlickerPanel, ITranslatable
	{	
		#region Member variables
		/// <summary>
		/// Enum whose values fill the boxes; null or a non-enum type gives empty boxes.
		/// </summary>
		protected Type mEnumType = null;
		protected ArrayList mComboBoxes = null;
		/// <summary>
		/// Values from Enum.GetValues in value order; positions in this array are the indices kept
		/// in mSelectedItemsIndex and passed in the change event.
		/// </summary>
		protected Array mEnumArray = null;
		protected int mComboBoxNumber = 1;
		/// <summary>
		/// One boxed int per box, parallel to mComboBoxes: the position in mEnumArray of that box's
		/// current value, or -1 before anything is chosen.
		/// </summary>
		protected ArrayList mSelectedItemsIndex = null;
		protected bool mAutoExcludeSelection = true;
		protected bool mSort = false;
		#endregion
		
		#region Constructors
		public LVEnumComboBoxes()
		{
			//This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// initialisation of member variables
			mComboBoxes = new ArrayList();
			mSelectedItemsIndex = new ArrayList();
			
			// initialise control
			InitializeControl();
		}
		#endregion
		
		#region Properties
		
		public int ComboBoxNumber 
		{  
			get { return mComboBoxNumber; }
			// Rebuilding discards every current selection, since the new boxes start with a record
			// of -1.
			set
			{
				this.DestructControl();
				mComboBoxNumber = value;
				this.InitializeControl();
			}
		}
		
		public bool Sort
		{  
			get { return mSort; }
			set
			{
				// Existing boxes change now; the field is read by InitializeControl for boxes
				// built later.
				for(int i = 0; i < mComboBoxes.Count; i++)
				{
					((LVComboBox)mComboBoxes[i]).Sorted = value;
				}
				mSort = value;
			}
		}
		
		public bool AutoExcludeSelection
		{
			get { return mAutoExcludeSelection; }
			set { mAutoExcludeSelection = value; }
		}
		
		[Browsable(false)]
		public Type EnumType 
		{  
			get { return mEnumType; }
			set
			{
				//Destruct existing stuff
				DestructControl();
				//Set new settings
				mEnumType = value;
				//Construct again
				this.InitializeControl();
			}
		}
		#endregion
		
		#region Public methods
		
		public LVComboBox GetComboBox(int aComboBoxIndex)
		{
			if((aComboBoxIndex >= 0)&&(aComboBoxIndex < mComboBoxes.Count))
				return ((LVComboBox)mComboBoxes[aComboBoxIndex]);
			return null;
		}
		
		public object GetSelectedObject(int aComboBoxIndex)
		{
			// Returns the enum value itself, boxed, not its position; null for an out-of-range
			// index or when nothing is selected.
			if((aComboBoxIndex >= 0)&&(aComboBoxIndex < mComboBoxes.Count)&&(((LVComboBox)mComboBoxes[aComboBoxIndex]).SelectedItem != null))
				return ((LVTransEnumContent)((LVComboBox)mComboBoxes[aComboBoxIndex]).SelectedItem).Object;
			return null;
		}
		
		public void SetSelectedObject(int aComboBoxIndex, object aValue)
		{
			if((aComboBoxIndex >= 0)&&(aComboBoxIndex < mComboBoxes.Count))
			{
				for(int i = 0; i < ((LVComboBox)mComboBoxes[aComboBoxIndex]).Items.Count; i++)
				{
					// Matches by integer value and selects the first match; if the value is not in
					// this box, for example because another box holds it while exclusion is on,
					// the selection stays as it was.
					if((int)((LVTransEnumContent)((LVComboBox)mComboBoxes[aComboBoxIndex]).Items[i]).Object == (int)aValue)
					{
						((LVComboBox)mComboBoxes[aComboBoxIndex]).SelectedIndex = i;
						break;
					}
				}
			}
		}
		#endregion
	   
		#region Construction and Destruction
	   
		public event EventHandler ComboBoxChanged = null;
		
		public void InitializeControl()
		{
			LVTransEnumContent[] enumContents = null;

			//Destruct
			DestructControl();
			
			//Construct again
			if((mEnumType != null)&&(mEnumType.IsEnum))
			{
				//Get Enum Array
				mEnumArray = Enum.GetValues(mEnumType);
				//Create array of translate enum contents
				enumContents = new LVTransEnumContent[mEnumArray.Length];
				for(int i = 0; i < enumContents.Length; i++)
				{
					enumContents[i] = new LVTransEnumContent(mEnumArray.GetValue(i));
				}
			}
			for(int i = 0; i < mComboBoxNumber; i++)
			{
				LVComboBox lLVComboBox;
				if(enumContents == null)
					lLVComboBox = new LVComboBox();
				else
					lLVComboBox = new LVComboBox(enumContents);
				lLVComboBox.Text = "";
				lLVComboBox.Name = "ComboBox";
				// Boxes stack 24 pixels apart starting 1 pixel in: with i = 2 the third box sits
				// at y = 49 and gets TabIndex 3.
				lLVComboBox.Location = new System.Drawing.Point(1, 24*i+1);
				lLVComboBox.Size = new System.Drawing.Size(this.Width-2, 21);
				lLVComboBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
				lLVComboBox.Sorted = mSort;
				lLVComboBox.TabIndex = i+1;
				lLVComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				lLVComboBox.SelectedIndexChanged += new EventHandler(SelectedIndexChanged);
				lLVComboBox.ActivateOnTranslate();
				this.Controls.Add(lLVComboBox);
				mComboBoxes.Add(lLVComboBox);
				// Starting at -1 means the first AddItem in SelectedIndexChanged fails the range
				// check and adds nothing.
				mSelectedItemsIndex.Add(-1);
			}
		}
		
		public void DeleteItem(int aSenderIndex, int aValueIndex)
		{
			// aValueIndex is a position in mEnumArray; -1 or any out-of-range value makes the call
			// do nothing. Otherwise every box except the sender loses the items whose integer
			// value equals that enum value, and those items are disposed.
			if((aValueIndex >= 0)&&(aValueIndex < mEnumArray.Length))
			{
				for(int j = 0; j < mComboBoxes.Count; j++)
				{
					if(j != aSenderIndex)
					{
						for(int i = 0; i < ((LVComboBox)mComboBoxes[j]).Items.Count; i++)
						{
							if((int)((LVTransEnumContent)((LVComboBox)mComboBoxes[j]).Items[i]).Object == (int)mEnumArray.GetValue(aValueIndex))
							{
								((LVTransEnumContent)((LVComboBox)mComboBoxes[j]).Items[i]).Dispose();
								((LVComboBox)mComboBoxes[j]).Items.RemoveAt(i);
							}
						}
					}
				}
			}
		}
		
		public void AddItem(int aSenderIndex, int aValueIndex)
		{
			if((aValueIndex >= 0)&&(aValueIndex < mEnumArray.Length))
			{
				// A fresh entry is built for the value and handed to each box other than the
				// sender.
				LVTransEnumContent[] content = new LVTransEnumContent[1];
				content[0] = new LVTransEnumContent(mEnumArray.GetValue(aValueIndex));
				for(int j = 0; j < mComboBoxes.Count; j++)
				{
					if(j != aSenderIndex)
					{
						((LVComboBox)mComboBoxes[j]).AddItems(content);
					}
				}
			}
		}
		
		public void DestructControl()
		{
			//Destruct
			for(int i = 0; i < mComboBoxes.Count; i++)
				((LVComboBox)mComboBoxes[i]).Dispose();
			// This clears every child control of the panel, not only the boxes.
			this.Controls.Clear();
			mSelectedItemsIndex.Clear();
			mComboBoxes.Clear();
		}
		#endregion
		
		#region Protected methods
		/// <summary>
		/// Linear search from an enum value to its position in mEnumArray, comparing as int; -1 if
		/// absent.
		/// </summary>
		protected int GetEnumIndex(object aValue)
		{
			for(int i = 0; i < mEnumArray.Length; i++)
				if((int)mEnumArray.GetValue(i) == (int)aValue)
					return i;
			return -1;
		}
		
		/// <summary>
		/// Matches by reference; -1 if the box does not belong to this panel.
		/// </summary>
		protected int GetComboBoxIndex(LVComboBox aComboBox)
		{
			for(int i = 0; i < mComboBoxes.Count; i++)
				if((LVComboBox)mComboBoxes[i] == aComboBox)
					return i;
			return -1;
		}
		
		protected void SelectedIndexChanged(object sender, EventArgs e)
		{
			// Assumes the sender has a selected item; the cast then reads its enum value.
			int selectedIndex = GetEnumIndex( ((LVTransEnumContent)(((LVComboBox)sender).SelectedItem)).Object );
			int senderIndex = GetComboBoxIndex(((LVComboBox)sender));				
			// Read before the record is overwritten below, so the old value can be returned to the
			// other boxes and reported in the event.
			int oldSelectedIndex = (int)mSelectedItemsIndex[senderIndex];
			
			if(mAutoExcludeSelection == true)
			{							
				// Example: a box moves from position 0 to 2; value 0 is added back to every other
				// box and value 2 is removed from them. On a first choice the old position is -1,
				// so only the removal happens.
				AddItem(senderIndex, oldSelectedIndex);
				DeleteItem(senderIndex, selectedIndex);
			}
			
			mSelectedItemsIndex[senderIndex] = selectedIndex;
			
			if(this.ComboBoxChanged != null)
			{
				this.ComboBoxChanged(this, new LVEnumCBChangedEventArgs(oldSelectedIndex, selectedIndex, senderIndex));
			}
		}
		#endregion
		#region Component Designer generated code methods
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		}	
		#endregion
		#region ITranslatable Membres
		public void OnTranslate(object paramSender, EventArgs paramEvent)
		{
		}
		#endregion
	}
	
	/// <summary>
	/// Carries the previous and new positions in the enum value array (not list item indices; -1
	/// when there was no previous choice) and the index of the box that changed.
	/// </summary>
	public class LVEnumCBChangedEventArgs : EventArgs
	{		
		private int mOldSelectedItemIndex;
		private int mSelectedItemIndex;
		private int mComboBoxIndex;
		public LVEnumCBChangedEventArgs(int aOldSelectedItemIndex, int aSelectedItemIndex, int aComboBoxIndex)
		{ 
			mOldSelectedItemIndex = aOldSelectedItemIndex;
			mSelectedItemIndex = aSelectedItemIndex;
			mComboBoxIndex = aComboBoxIndex;
		}
		public int OldSelectedItemIndex
		{
			get { return mOldSelectedItemIndex; }
			set { mOldSelectedItemIndex = value; }
		}
		public int SelectedItemIndex
		{
			get { return mSelectedItemIndex; }
			set { mSelectedItemIndex = value; }
		}
		public int ComboBoxIndex
		{
			get { return mComboBoxIndex; }
			set { mComboBoxIndex = value; }
		}
	}
	
	public class LVTransEnumContent : LVTranslatableContent
	{
		#region Member variables
		protected object mObject = null;
		#endregion
		
		#region Constructors
		/// <summary>
		/// The base receives the plain description; when the value is not null, the shown text is
		/// then replaced by its translated description.
		/// </summary>
		public LVTransEnumContent(object aObject)
			: base(LVDescGetter.GetDesc(aObject))
		{
			mObject = aObject;
			if(mObject != null)
				mText = LVDescGetter.GetTranslateDesc(mObject);
		}
		#endregion
		
		#region Properties
		public object Object 
		{  
			get { return mObject; }
		}
		#endregion
		
		#region Internal methods
		/// <summary>
		/// Refreshes the shown text from the translated description so the entry follows a language
		/// change.
		/// </summary>
		public override void OnTranslate(object paramSender, EventArgs paramEvent)
		{
			if(mObject != null)
				mText = LVDescGetter.GetTranslateDesc(mObject);
		}
		#endregion
	}
}
