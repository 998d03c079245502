using System;
using System.Collections;
using System.Drawing;

namespace RaltaLia.Drawing
{
	/// <summary>
	/// One layer of a vector drawing: its objects in drawing order.
	/// </summary>
	public class LVGraphicLayer : IEnumerable
	{
		private ArrayList mObjects = new ArrayList();
		private string mName = "";

		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}

		public int Count
		{
			get { return mObjects.Count; }
		}

		public void Add(LVVectorObject paramObject)
		{
			mObjects.Add(paramObject);
		}

		public IEnumerator GetEnumerator()
		{
			return mObjects.GetEnumerator();
		}

		/// <summary>
		/// First object of exactly that type with that id; null when none.
		/// </summary>
		public LVVectorObject GetObject(Type paramType, int paramId)
		{
			foreach (LVVectorObject aObject in mObjects)
				if (aObject.GetType() == paramType && aObject.Id == paramId)
					return aObject;
			return null;
		}

		/// <summary>
		/// First object with that name; null when none.
		/// </summary>
		public LVVectorObject GetObject(string paramName)
		{
			int aOrder = GetObjectOrder(paramName);
			return aOrder < 0 ? null : (LVVectorObject)mObjects[aOrder];
		}

		/// <summary>
		/// Drawing order (index) of the first object with that name; -1 when none.
		/// </summary>
		public int GetObjectOrder(string paramName)
		{
			for (int i = 0; i < mObjects.Count; i++)
				if (((LVVectorObject)mObjects[i]).Name == paramName)
					return i;
			return -1;
		}

		public void Draw(Graphics paramGraphics)
		{
			foreach (LVVectorObject aObject in mObjects)
				aObject.Draw(paramGraphics);
		}
	}
}
