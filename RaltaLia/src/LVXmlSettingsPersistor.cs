using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Xml;

namespace RaltaLia
{
	/// <summary>
	/// Keeps settings in the XML file "&lt;name&gt;.xml" of the RaltaLia folder under the user's
	/// application-data folder: one &lt;Setting Id="n"&gt; element per setting, holding its value as
	/// invariant text (an array as &lt;Item&gt; elements).
	/// </summary>
	public class LVXmlSettingsPersistor : IPersistor
	{
		private string mFileName;

		/// <summary>
		/// File named after the program (the entry assembly).
		/// </summary>
		public LVXmlSettingsPersistor()
			: this(Assembly.GetEntryAssembly() != null ? Assembly.GetEntryAssembly().GetName().Name : "Settings")
		{
		}

		public LVXmlSettingsPersistor(string paramName)
		{
			mFileName = Path.Combine(Folder, paramName + ".xml");
		}

		/// <summary>
		/// Folder of the suite's files under the user's application-data folder.
		/// </summary>
		public static string Folder
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "RaltaLia"); }
		}

		/// <summary>
		/// Gives each setting the value stored under its Id, converted to the type of its current
		/// value. Without a file, or for a value that cannot be read back or is refused by the
		/// setting, the setting keeps its value.
		/// </summary>
		public void Load(LVSetting[] paramSettings)
		{
			if (!File.Exists(mFileName))
				return;
			XmlDocument aDoc = new XmlDocument();
			aDoc.Load(mFileName);
			foreach (LVSetting aSetting in paramSettings)
			{
				XmlElement aElement = (XmlElement)aDoc.DocumentElement.SelectSingleNode("Setting[@Id='" + aSetting.Id + "']");
				if (aElement == null || aSetting.Value == null)
					continue;
				try
				{
					aSetting.Restore(ReadValue(aElement, aSetting.Value.GetType()));
				}
				catch (Exception aException)
				{
					Console.WriteLine("Setting " + aSetting.Id + " of " + mFileName + " not read back: " + aException.Message);
				}
			}
		}

		/// <summary>
		/// Writes every setting that has a value.
		/// </summary>
		public void Save(LVSetting[] paramSettings)
		{
			XmlDocument aDoc = new XmlDocument();
			XmlElement aRoot = aDoc.CreateElement("Settings");
			aDoc.AppendChild(aRoot);
			foreach (LVSetting aSetting in paramSettings)
			{
				if (aSetting.Value == null)
					continue;
				XmlElement aElement = aDoc.CreateElement("Setting");
				aElement.SetAttribute("Id", aSetting.Id.ToString());
				if (aSetting.Value is Array)
				{
					foreach (object aItem in (Array)aSetting.Value)
					{
						XmlElement aItemElement = aDoc.CreateElement("Item");
						aItemElement.InnerText = TypeDescriptor.GetConverter(aItem.GetType()).ConvertToInvariantString(aItem);
						aElement.AppendChild(aItemElement);
					}
				}
				else
					aElement.InnerText = TypeDescriptor.GetConverter(aSetting.Value.GetType()).ConvertToInvariantString(aSetting.Value);
				aRoot.AppendChild(aElement);
			}
			Directory.CreateDirectory(Path.GetDirectoryName(mFileName));
			aDoc.Save(mFileName);
		}

		private static object ReadValue(XmlElement paramElement, Type paramType)
		{
			if (paramType.IsArray)
			{
				Type aItemType = paramType.GetElementType();
				XmlNodeList aItems = paramElement.SelectNodes("Item");
				Array aArray = Array.CreateInstance(aItemType, aItems.Count);
				for (int i = 0; i < aItems.Count; i++)
					aArray.SetValue(TypeDescriptor.GetConverter(aItemType).ConvertFromInvariantString(aItems[i].InnerText), i);
				return aArray;
			}
			return TypeDescriptor.GetConverter(paramType).ConvertFromInvariantString(paramElement.InnerText);
		}
	}
}
