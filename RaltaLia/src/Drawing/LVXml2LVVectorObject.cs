using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Xml;

namespace RaltaLia.Drawing
{
	/// <summary>
	/// Reads a vector drawing from XML:
	/// &lt;drawing&gt;&lt;layer name=".."&gt;&lt;zoomFactor value="1.5"/&gt;
	/// &lt;line id x1 y1 x2 y2/&gt; &lt;rectangle id name x y width height fill/&gt; &lt;ellipse .../&gt;
	/// &lt;text id name x y [width height] size translationId doTranslation&gt;text&lt;/text&gt;
	/// &lt;/layer&gt;&lt;/drawing&gt;. Every element may carry name, color and penWidth.
	/// </summary>
	public class LVXml2LVVectorObject
	{
		/// <summary>
		/// Returns one LVGraphicLayer per layer element; coordinates are multiplied by
		/// paramZoomFactor (taken as 1 when not positive).
		/// </summary>
		public static ArrayList XmlExport(XmlDocument paramXml, float paramZoomFactor)
		{
			float z = paramZoomFactor > 0f ? paramZoomFactor : 1f;
			ArrayList aLayers = new ArrayList();
			foreach (XmlNode aLayerNode in paramXml["drawing"].ChildNodes)
			{
				if (aLayerNode.Name != "layer")
					continue;
				LVGraphicLayer aLayer = new LVGraphicLayer();
				aLayer.Name = Attr(aLayerNode, "name", "");
				foreach (XmlNode aNode in aLayerNode.ChildNodes)
				{
					LVVectorObject aObject = null;
					switch (aNode.Name)
					{
						case "line":
							aObject = new LVVectorObject(LVShape.Line, RectangleF.FromLTRB(
								Num(aNode, "x1") * z, Num(aNode, "y1") * z, Num(aNode, "x2") * z, Num(aNode, "y2") * z));
							break;
						case "rectangle":
						case "ellipse":
							aObject = new LVVectorObject(aNode.Name == "ellipse" ? LVShape.Ellipse : LVShape.Rectangle,
								new RectangleF(Num(aNode, "x") * z, Num(aNode, "y") * z, Num(aNode, "width") * z, Num(aNode, "height") * z));
							if (aNode.Attributes["fill"] != null)
								aObject.FillColor = Color.FromName(aNode.Attributes["fill"].Value);
							break;
						case "text":
							LVMultiText aText = new LVMultiText();
							if (aNode.Attributes["width"] != null)
								aText.RectangleF = new RectangleF(Num(aNode, "x") * z, Num(aNode, "y") * z, Num(aNode, "width") * z, Num(aNode, "height") * z);
							else
								aText.Location = new PointF(Num(aNode, "x") * z, Num(aNode, "y") * z);
							aText.Text = aNode.InnerText;
							aText.FontSize = (aNode.Attributes["size"] != null ? Num(aNode, "size") : 10f) * z;
							aText.TranslationId = Attr(aNode, "translationId", "");
							aText.DoTranslation = Attr(aNode, "doTranslation", "false") == "true";
							aObject = aText;
							break;
					}
					if (aObject == null)
						continue;
					aObject.Id = (int)Num(aNode, "id");
					aObject.Name = Attr(aNode, "name", "");
					aObject.Color = Color.FromName(Attr(aNode, "color", "Black"));
					if (aNode.Attributes["penWidth"] != null)
						aObject.PenWidth = Num(aNode, "penWidth");
					aLayer.Add(aObject);
				}
				aLayers.Add(aLayer);
			}
			return aLayers;
		}

		private static string Attr(XmlNode paramNode, string paramName, string paramDefault)
		{
			XmlAttribute aAttribute = paramNode.Attributes[paramName];
			return aAttribute == null ? paramDefault : aAttribute.Value;
		}

		private static float Num(XmlNode paramNode, string paramName)
		{
			return float.Parse(Attr(paramNode, paramName, "0"), CultureInfo.InvariantCulture);
		}
	}
}
