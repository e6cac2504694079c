/*
 * Checks how XmlUtils reads typed attributes from an XmlNode: parsing that ignores the current
 * culture, defaults when an optional attribute is absent, and XmlException messages that name the
 * attribute, the node path and the target type when an attribute is missing or cannot be parsed.
 * Each fact gets its node from Item, which wraps the given attribute text in a fresh
 * root/items/item document.
 */
using System;
using System.Drawing;
using System.Xml;
using NorbeVel;
using Xunit;

namespace NorbeVel.Tests
{
    public class XmlUtilsTests
    {
        /// <summary>
        /// The attribute text is pasted into the markup unescaped, so it must already be valid XML;
        /// an empty string yields an item with no attributes.
        /// </summary>
        static XmlNode Item(string attributes)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml("<root><items><item " + attributes + " /></items></root>");
            return document.SelectSingleNode("/root/items/item");
        }

        [Fact]
        public void TypedAttributes_AreParsedInvariantly()
        {
            Guid guid = Guid.NewGuid();
            // The values use a comma as thousands separator and a point for decimals, a padded
            // name, and a font written as family, size and styles joined by |.
            XmlNode node = Item("name=' abc ' count='1,234' on='True' price='1,234.50' id='" + guid + "' at='10, 20' font='DejaVu Sans, 12.5, Bold|italic' version='1.2.3'");

            // The last argument marks the attribute as required, and surrounding spaces are
            // expected to be trimmed.
            Assert.Equal("abc", XmlUtils.GetAttributeStringValue(node, "name", true));
            Assert.Equal(1234, XmlUtils.GetAttributeInt32Value(node, "count", true));
            Assert.True(XmlUtils.GetAttributeBooleanValue(node, "on", false, true));
            Assert.Equal(1234.50m, XmlUtils.GetAttributeDecimalValue(node, "price", true));
            Assert.Equal(guid, XmlUtils.GetAttributeGuidValue(node, "id", true));
            Assert.Equal(new Point(10, 20), XmlUtils.GetAttributePointValue(node, "at", true));
            Assert.Equal(new Version(1, 2, 3), XmlUtils.GetAttributeVersionValue(node, "version", true));
            // Font holds unmanaged resources, so it is disposed; style names are expected to match
            // without regard to case, so Bold and italic both apply.
            using (Font font = XmlUtils.GetAttributeFontValue(node, "font", true))
            {
                Assert.Equal(12.5f, font.Size);
                Assert.Equal(FontStyle.Bold | FontStyle.Italic, font.Style);
            }
            // The path joins element names with / from the root, with no leading slash.
            Assert.Equal("root/items/item", XmlUtils.GetNodePath(node));
        }

        [Fact]
        public void AbsentOptionalAttributes_GiveTheDefault()
        {
            XmlNode node = Item("other='1'");

            Assert.Equal("none", XmlUtils.GetAttributeStringValue(node, "name", "none", false));
            Assert.Equal(5, XmlUtils.GetAttributeInt32Value(node, "count", 5, false));
            // Overloads without a default fall back to the type's default: 0, Guid.Empty, and null
            // for Font and Version.
            Assert.Equal(0, XmlUtils.GetAttributeInt32Value(node, "count", false));
            Assert.True(XmlUtils.GetAttributeBooleanValue(node, "on", true, false));
            Assert.Equal(2m, XmlUtils.GetAttributeDecimalValue(node, "price", 2m, false));
            Assert.Equal(Guid.Empty, XmlUtils.GetAttributeGuidValue(node, "id", false));
            Assert.Equal(new Point(1, 1), XmlUtils.GetAttributePointValue(node, "at", new Point(1, 1), false));
            Assert.Null(XmlUtils.GetAttributeFontValue(node, "font", false));
            Assert.Null(XmlUtils.GetAttributeVersionValue(node, "version", false));
            // A null node gives an empty path rather than throwing.
            Assert.Equal("", XmlUtils.GetNodePath(null));
        }

        [Fact]
        public void MissingRequiredAttribute_ThrowsNamingTheNodePath()
        {
            // A default value does not rescue a required attribute; the call still throws.
            XmlException error = Assert.Throws<XmlException>(() => XmlUtils.GetAttributeInt32Value(Item(""), "count", 5, true));

            Assert.Contains("'count'", error.Message);
            Assert.Contains("root/items/item", error.Message);
            // A null node throws ArgumentNullException even when the attribute is optional.
            Assert.Throws<ArgumentNullException>(() => XmlUtils.GetAttributeStringValue(null, "name", false));
        }

        [Fact]
        public void ValueThatDoesNotParse_ThrowsNamingTheNodePathAndType()
        {
            // Each value fails its type: i is Int32.MaxValue + 1, b is not True or False, d is
            // empty, g is too short for a Guid, p has three parts instead of two, f has an unknown
            // style, and v has only one component.
            XmlNode node = Item("i='2147483648' b='yes' d='' g='1234' p='1,2,3' f='DejaVu Sans, 12, Shiny' v='1'");

            AssertParsingError("Int32", () => XmlUtils.GetAttributeInt32Value(node, "i", true));
            AssertParsingError("Boolean", () => XmlUtils.GetAttributeBooleanValue(node, "b", false, true));
            AssertParsingError("Decimal", () => XmlUtils.GetAttributeDecimalValue(node, "d", true));
            AssertParsingError("Guid", () => XmlUtils.GetAttributeGuidValue(node, "g", true));
            AssertParsingError("Point", () => XmlUtils.GetAttributePointValue(node, "p", true));
            AssertParsingError("Font", () => XmlUtils.GetAttributeFontValue(node, "f", true));
            AssertParsingError("Version", () => XmlUtils.GetAttributeVersionValue(node, "v", true));
        }

        /// <summary>
        /// Requires the message to include the node path and to end with the short type name, so a
        /// change to that wording in XmlUtils breaks these facts.
        /// </summary>
        static void AssertParsingError(string type, Action read)
        {
            XmlException error = Assert.Throws<XmlException>(read);

            Assert.Contains("root/items/item", error.Message);
            Assert.EndsWith("cannot be parsed as " + type + ".", error.Message);
        }
    }
}
