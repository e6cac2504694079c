/*
 * Reads attributes of an XML node as typed values. Every typed reader first fetches the trimmed
 * text through GetAttributeStringValue and returns the caller's default when the attribute is
 * absent. Otherwise it parses the text with invariant-culture rules. A missing required attribute
 * and any parse failure both surface as XmlException, and the message includes the slash-separated
 * node path built by GetNodePath, so a configuration error points to its place in the document.
 * The overloads without a default delegate to the full ones, passing 0, Guid.Empty, Point.Empty or
 * null.
 */
using System.Xml;
namespace NorbeVel {
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Globalization;
	
	/// <summary>
	/// Helper class for XML parsing.
	/// </summary>
	public class XmlUtils {

		/// <summary>
		/// Find an Xml attribute as a string.
		/// </summary>
		/// <param name="node">XmlNode that should have the specified attribute.</param>
		/// <param name="name">Attribute name.</param>
		/// <param name="defaultValue">Default value to return if the attribute is not found.</param>
		/// <param name="required">If true, will throw an exception when the attribute is not found.</param>
		/// <returns>The value of the attribute as string, or defaultValue if the attribute does not exist.</returns>
		public static string GetAttributeStringValue(XmlNode node, string name, string defaultValue, bool required) {
			// Only the node is checked here. It must be an element or another node kind with a
			// non-null Attributes collection, because XmlNode.Attributes is null for the other
			// kinds.
			if (node == null) throw new ArgumentNullException("node");
			var attribute = node.Attributes[name];
			// The required check runs before the default is considered, so with required true the
			// default value is never used.
			if (required && attribute == null) throw new XmlException("Required attribute '" + name + "' not found in xml node '" + GetNodePath(node) + "'.");
			// Only a found value is trimmed; the default comes back exactly as given. A present
			// but empty attribute returns an empty string, not the default, so the typed readers
			// send it to their parser and report it as a parsing error.
			return attribute == null ? defaultValue : attribute.Value.Trim();
		}

		/// <summary>
		/// Find an Xml attribute as a string.
		/// </summary>
		/// <param name="node">XmlNode that should have the specified attribute.</param>
		/// <param name="name">Attribute name.</param>
		/// <param name="required">If true, will throw an exception when the attribute is not found.</param>
		/// <returns>The value of the attribute as string, or null if the attribute does not exist.</returns>
		public static string GetAttributeStringValue(XmlNode node, string name, bool required) {
			// Passing null as the default is what lets the typed readers tell an absent attribute
			// from a present one.
			return GetAttributeStringValue(node, name, null, required);
		}

		/// <summary>
		/// Find an Xml attribute and parse it into an Int32 value.
		/// </summary>
		/// <param name="node">Xml node with the required attribute.</param>
		/// <param name="name">Attribute name.</param>
		/// <param name="defaultValue">Default value if the attribute does not exist.</param>
		/// <param name="required">If true will throw an exception if the attribute does not exist.</param>
		/// <returns>The value of the attribute, or defaultValue if the attribute does not exist.</returns>
		public static int GetAttributeInt32Value(XmlNode node, string name, int defaultValue, bool required) {
			// Calls the overload without a default so that null signals absence; the int default
			// is applied on the next line instead of being passed down as text.
			var stringValue = GetAttributeStringValue(node, name, required);
			if (stringValue == null) return defaultValue;
			try {
				// NumberStyles.Any with the invariant culture accepts surrounding spaces, a sign
				// and comma thousands separators, so "1,234" yields 1234. A value outside the
				// Int32 range fails just like malformed text.
				return int.Parse(stringValue, NumberStyles.Any, CultureInfo.InvariantCulture);
			} catch {
				// The bare catch turns every failure, overflow included, into an XmlException
				// naming the value, the attribute, the node path and the target type. The original
				// exception is not attached as the inner exception.
				throw GetParsingErrorException(stringValue, name, node, typeof(int));
			}
		}
		
		/// <summary>
		/// Find an Xml attribute and parse it into an Int32 value.
		/// </summary>
		/// <param name="node">Xml node with the required attribute.</param>
		/// <param name="name">Attribute name.</param>
		/// <param name="required">If true will throw an exception if the attribute does not exist.</param>
		/// <returns>The value of the attribute, or defaultValue if the attribute does not exist.</returns>
		public static int GetAttributeInt32Value(XmlNode node, string name, bool required) {
			// A missing optional attribute therefore reads as 0, which cannot be told apart from
			// an attribute that really holds 0.
			return GetAttributeInt32Value(node, name, 0, required);
		}
		
		/// <summary>
		/// Find an Xml attribute and parse it into a Boolean value.
		/// Boolean values must be in the format specified by bool.Parse.
		/// </summary>
		/// <param name="node">Xml node with the required attribute.</param>
		/// <param name="name">Attribute name.</param>
		/// <param name="defaultValue">Default value if the attribute does not exist.</param>
		/// <param name="required">If true will throw an exception if the attribute does not exist.</param>
		/// <returns>The value of the attribute, or defaultValue if the attribute does not exist.</returns>
		public static bool GetAttributeBooleanValue(XmlNode node, string name, bool defaultValue, bool required) {
			var stringValue = GetAttributeStringValue(node, name, required);
			if (stringValue == null) return defaultValue;
			try {
				// bool.Parse matches "true" or "false" ignoring case, so "True" works, but "1" or
				// "yes" end in the catch below.
				return bool.Parse(stringValue);
			} catch {
				throw GetParsingErrorException(stringValue, name, node, typeof(bool));
			}
		}

		/// <summary>
		/// Find an Xml attribute and parse it into a Decimal value.
		/// </summary>
		/// <param name="node">Xml node with the required attribute.</param>
		/// <param name="name">Attribute name.</param>
		/// <param name="defaultValue">Default value if the attribute does not exist.</param>
		/// <param name="required">If true will throw an exception if the attribute does not exist.</param>
		/// <returns>The value of the attribute, or defaultValue if the attribute does not exist.</returns>
		public static decimal GetAttributeDecimalValue(XmlNode node, string name, decimal defaultValue, bool required) {
			var stringValue = GetAttributeStringValue(node, name, required);
			if (stringValue == null) return defaultValue;
			try {
				// With the invariant culture the period is the decimal separator and the comma a
				// thousands separator. So "1,234.50" parses to 1234.50, while a comma-decimal
				// value such as "12,5" is read as 125.
				return decimal.Parse(stringValue, NumberStyles.Any, CultureInfo.InvariantCulture);
			} catch {
				throw GetParsingErrorException(stringValue, name, node, typeof(decimal));
			}
		}
		
		/// <summary>
		/// Find an Xml attribute and parse it into a Decimal value.
		/// </summary>
		/// <param name="node">Xml node with the required attribute.</param>
		/// <param name="name">Attribute name.</param>
		/// <param name="required">If true will throw an exception if the attribute does not exist.</param>
		/// <returns>The value of the attribute, or defaultValue if the attribute does not exist.</returns>
		public static decimal GetAttributeDecimalValue(XmlNode node, string name, bool required) {
			return GetAttributeDecimalValue(node, name, 0, required);
		}

		/// <summary>
		/// Find an Xml attribute and parse it into a Guid value.
		/// </summary>
		/// <param name="node">Xml node with the required attribute.</param>
		/// <param name="name">Attribute name.</param>
		/// <param name="defaultValue">Default value if the attribute does not exist.</param>
		/// <param name="required">If true will throw an exception if the attribute does not exist.</param>
		/// <returns>The value of the attribute, or defaultValue if the attribute does not exist.</returns>
		public static Guid GetAttributeGuidValue(XmlNode node, string name, Guid defaultValue, bool required) {
			var stringValue = GetAttributeStringValue(node, name, required);
			if (stringValue == null) return defaultValue;
			try {
				// The Guid constructor accepts its standard textual forms, such as 32 hex digits
				// with or without hyphens and braces; anything else lands in the catch.
				return new Guid(stringValue);
			} catch {
				throw GetParsingErrorException(stringValue, name, node, typeof(Guid));
			}
		}

		/// <summary>
		/// Find an Xml attribute and parse it into a Guid value.
		/// </summary>
		/// <param name="node">Xml node with the required attribute.</param>
		/// <param name="name">Attribute name.</param>
		/// <param name="required">If true will throw an exception if the attribute does not exist.</param>
		/// <returns>The value of the attribute, or defaultValue if the attribute does not exist.</returns>
		public static Guid GetAttributeGuidValue(XmlNode node, string name, bool required) {
			return GetAttributeGuidValue(node, name, Guid.Empty, required);
		}

		/// <summary>
		/// Gets an attribute value as a Point.
		/// The attribute value must be in the format "x,y", where x and y are parsable as Int32.
		/// </summary>
		/// <param name="node">Xml node with the required attribute.</param>
		/// <param name="name">Attribute name.</param>
		/// <param name="defaultValue">Default value if the attribute does not exist.</param>
		/// <param name="required">If true will throw an exception if the attribute does not exist.</param>
		/// <returns>The value of the attribute, or defaultValue if the attribute does not exist.</returns>
		public static Point GetAttributePointValue(XmlNode node, string name, Point defaultValue, bool required) {
			var stringValue = GetAttributeStringValue(node, name, required);
			if (stringValue == null) return defaultValue;
			try {
				// "10,20" splits into "10" and "20" and becomes Point(10, 20). A space after the
				// comma is allowed, because NumberStyles.Any includes leading and trailing white
				// space.
				var values = stringValue.Split(',');
				// This plain exception only routes a wrong part count, such as "1,2,3", into the
				// catch that builds the parsing error.
				if (values.Length != 2) throw new Exception();
				var x = int.Parse(values[0], NumberStyles.Any, CultureInfo.InvariantCulture);
				var y = int.Parse(values[1], NumberStyles.Any, CultureInfo.InvariantCulture);
				return new Point(x, y);
			} catch {
				throw GetParsingErrorException(stringValue, name, node, typeof(Point));
			}
		}
		
		/// <summary>
		/// Gets an attribute value as a Point.
		/// The attribute value must be in the format "x,y", where x and y are parsable as Int32.
		/// </summary>
		/// <param name="node">Xml node with the required attribute.</param>
		/// <param name="name">Attribute name.</param>
		/// <param name="required">If true will throw an exception if the attribute does not exist.</param>
		/// <returns>The value of the attribute.</returns>
		public static Point GetAttributePointValue(XmlNode node, string name, bool required) {
			return GetAttributePointValue(node, name, Point.Empty, required);
		}

		/// <summary>
		/// Gets an Xml attribute and parses it as a System.Drawing.Font object.
		/// The attribute value must be in the format "name, size, style", where style is some combination of
		/// Regular, Bold, Italic etc. separated by "|".
		/// Example: "Tahoma, 12, Bold|Italic".
		/// </summary>
		/// <param name="node">Xml node with the required attribute.</param>
		/// <param name="name">Attribute name.</param>
		/// <param name="required">If true will throw an exception if the attribute does not exist.</param>
		/// <returns>The value of the attribute, parsed as a System.Drawing.Font object, or null if the attribute does not exist.</returns>
		public static Font GetAttributeFontValue(XmlNode node, string name, bool required) {
			// Unlike the other typed readers there is no default parameter; an absent optional
			// attribute returns null.
			var stringValue = GetAttributeStringValue(node, name, required);
			if (stringValue == null) return null;
			try {
				// The comma is the field separator, so the size cannot use a decimal comma:
				// "Arial, 8,5, Bold" gives four parts and fails, while "Arial, 8.5, Bold" works.
				var values = stringValue.Split(',');
				if (values.Length != 3) throw new Exception();
				var fontName = values[0];
				// For "Tahoma, 12, Bold|Italic" the parts are "Tahoma", " 12" (12 after parsing)
				// and " Bold|Italic".
				var fontSize = float.Parse(values[1], NumberStyles.Any, CultureInfo.InvariantCulture);
				var styleStrings = values[2].Split('|');
				// Regular has no flag bits, so starting from it and OR-ing each parsed style
				// builds the combination: "Bold|Italic" becomes Bold | Italic.
				var fontStyle = FontStyle.Regular;
				foreach (var styleString in styleStrings) {
					// Parsing ignores case, so "bold" is accepted. An unknown style name throws
					// and is reported as a parsing error for Font.
					var styleValue = (FontStyle) Enum.Parse(typeof(FontStyle), styleString, true);
					fontStyle = fontStyle | styleValue;
				}
				// The caller owns the returned Font and is responsible for disposing it.
				return new Font(fontName, fontSize, fontStyle);
			} catch {
				throw GetParsingErrorException(stringValue, name, node, typeof(Font));
			}
		}

		/// <summary>
		/// Find an Xml attribute and parse it into a Version value.
		/// </summary>
		/// <param name="node">Xml node with the required attribute.</param>
		/// <param name="name">Attribute name.</param>
		/// <param name="required">If true will throw an exception if the attribute does not exist.</param>
		/// <returns>The value of the attribute, or null if the attribute does not exist.</returns>
		public static Version GetAttributeVersionValue(XmlNode node, string name, bool required) {
			var stringValue = GetAttributeStringValue(node, name, required);
			if (stringValue == null) return null;
			try {
				return new Version(stringValue);
			} catch {
				throw GetParsingErrorException(stringValue, name, node, typeof(Version));
			}
		}

		/// <summary>
		/// Builds a readable location for error messages by walking ParentNode upwards from the
		/// given node. For example, an element item inside items inside root gives
		/// "root/items/item". A null node gives an empty string.
		/// </summary>
		public static string GetNodePath(XmlNode node) {
			var list = new List<string>();
			int n = 0;
			// The limit of 100 steps bounds the walk; in a deeper tree only the nearest 100 names
			// appear in the path.
			while (node != null && n < 100) {
				list.Add(node.Name);
				node = node.ParentNode;
				n++;
				// Stopping at the document node keeps its "#document" name out of the path.
				if (node == null || node.NodeType == XmlNodeType.Document) break;
			}
			// Names were collected from the child upwards, so reversing the list puts the root
			// first.
			list.Reverse();
			return string.Join("/", list.ToArray());
		}

		/// <summary>
		/// Returns the exception instead of throwing it, so each caller writes throw at the call
		/// site. The type appears by its short name, such as Int32 or Point.
		/// </summary>
		private static XmlException GetParsingErrorException(string stringValue, string attributeName, XmlNode xmlNode, Type requiredType) {
			return new XmlException("Value '" + stringValue + "' of attribute '" + attributeName + "' in xml node '" + GetNodePath(xmlNode) + "' cannot be parsed as " + requiredType.Name + ".");
		}
		
	}
}
