/*
 * Tests TextSplitter and LabelValueList. TextSplitter wraps text to a width in characters
 * (SplitPlainText) or in units measured with a font (SplitRichText). LabelValueList writes labels
 * and values in aligned columns. The rich-text tests measure with DejaVu Sans at size 10.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using NorbeVel;
using Xunit;

namespace NorbeVel.Tests
{
    public class TextTests
    {
        [Fact]
        public void SplitPlainText_WrapsAtWordsWithinTheWidth()
        {
            // "one two" is exactly 7 characters, so "three" starts the next line.
            Assert.Equal(new[] { "one two", "three" }, TextSplitter.SplitPlainText("one two three", 7));
        }

        [Fact]
        public void SplitPlainText_CutsLongWordsAndKeepsEmptyLines()
        {
            Assert.Equal(new[] { "abcd", "efgh", "ij" }, TextSplitter.SplitPlainText("abcdefghij", 4));
            Assert.Equal(new[] { "a", "", "b" }, TextSplitter.SplitPlainText("a\r\n\r\nb", 4));
            // A word too long for any line begins a new line and is cut there. "abcdef" doesn't
            // fill the rest of the "ab" line but gives "abcd" and "ef".
            Assert.Equal(new[] { "ab", "abcd", "ef" }, TextSplitter.SplitPlainText("ab abcdef", 4));
            Assert.Empty(TextSplitter.SplitPlainText(null, 4));
            Assert.Throws<ArgumentOutOfRangeException>(() => TextSplitter.SplitPlainText("a", 0));
        }

        [Fact]
        public void SplitRichText_FitsEachLineToTheMeasuredWidth()
        {
            const string text = "The quick brown fox jumps over the lazy dog\nSupercalifragilisticexpialidocious";
            using (Font font = new Font("DejaVu Sans", 10))
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                SplittedText splitted = TextSplitter.SplitRichText(text, 100f, font);
                List<SplittedTextLine> lines = splitted.ToList();

                Assert.True(lines.Count > 3);
                // With spaces and the newline dropped, the joined lines give back the text, so
                // cutting the long word loses no character.
                Assert.Equal(text.Replace("\n", "").Replace(" ", ""), string.Concat(lines.Select(l => l.Text)).Replace(" ", ""));
                Assert.All(lines, l => Assert.True(l.Size.Width <= 100f, l.Text));
                Assert.Equal(lines.Max(l => l.Size.Width), splitted.MaxWidth);
                // TotalHeight is the sum of the line heights, compared to three decimals because
                // it is a float sum.
                Assert.Equal(lines.Sum(l => l.Size.Height), splitted.TotalHeight, 3);

                string[] expected = lines.Select(l => l.Text).ToArray();
                // The int-width and Graphics overloads must split the text the same way as the
                // float one.
                Assert.Equal(expected, TextSplitter.SplitRichText(text, 100, font).Select(l => l.Text));
                Assert.Equal(expected, TextSplitter.SplitRichText(text, 100, font, graphics).Select(l => l.Text));
                Assert.Equal(expected, TextSplitter.SplitRichText(text, 100f, font, graphics).Select(l => l.Text));
            }
        }

        [Fact]
        public void SplitRichText_RefusesBadArgumentsAndKeepsEmptyLines()
        {
            using (Font font = new Font("DejaVu Sans", 10))
            {
                SplittedText splitted = TextSplitter.SplitRichText("a\n\nb", 100, font);

                Assert.Equal(new[] { "a", "", "b" }, splitted.Select(l => l.Text));
                // An empty line still takes a line's height.
                Assert.True(splitted[1].Size.Height > 0);
                // The result is read-only, so Add throws.
                Assert.Throws<NotSupportedException>(() => splitted.Add("c", SizeF.Empty));
                Assert.Equal(0, TextSplitter.SplitRichText(null, 100, font).Count);
                Assert.Throws<ArgumentOutOfRangeException>(() => TextSplitter.SplitRichText("a", 0, font));
                Assert.Throws<ArgumentNullException>(() => TextSplitter.SplitRichText("a", 100, null));
            }
        }

        [Fact]
        public void LabelValueList_AlignsValuesAfterTheLongestLabel()
        {
            LabelValueList list = new LabelValueList();
            list.Add("Id", "7");
            list.Add("Name", "Bob");

            // "Name:" is the longest label, so each value starts after it and one space, and "Id:"
            // gets three spaces.
            Assert.Equal("Id:   7\r\nName: Bob", list.ToString());
        }

        [Fact]
        public void LabelValueList_WrapsUnderTheIndent_OrWritesLabelsAlone()
        {
            LabelValueList list = new LabelValueList();
            list.Add("Id", "7");
            list.Add(" ", " ");
            list.Add("Name", "one two three");

            // At width 12, values get 6 columns, so "one two three" wraps one word per line under
            // a 6-space indent. A blank label and value give a line of one space.
            Assert.Equal("Id:   7\r\n \r\nName: one\r\n      two\r\n      three", list.ToString(12));
            // Width 3 can't hold the label column and a value, so only labels are written, without
            // colons and cut to 3: "Name" becomes "Nam".
            Assert.Equal("Id\r\n \r\nNam", list.ToString(3));
        }

        [Fact]
        public void LabelValueList_WritesValuesInTheirColour()
        {
            LabelValueList list = new LabelValueList();
            list.Add("Plain", "a");
            list.Add("Red", "b", Color.Red);
            List<KeyValuePair<string, Color>> fragments = new List<KeyValuePair<string, Color>>();

            // Write passes each text fragment with its colour to the callback. Labels, and values
            // added without a colour, take the default given, here black.
            list.Write(40, Color.Black, (text, color) => fragments.Add(new KeyValuePair<string, Color>(text, color)));

            Assert.Equal(Color.Black, fragments.Single(f => f.Key == "a").Value);
            Assert.Equal(Color.Red, fragments.Single(f => f.Key == "b").Value);
            Assert.All(fragments.Where(f => f.Key != "b"), f => Assert.Equal(Color.Black, f.Value));
            Assert.Throws<ArgumentOutOfRangeException>(() => list.Write(-1, Color.Black, (text, color) => { }));
            Assert.Throws<ArgumentNullException>(() => list.Write(40, Color.Black, null));
        }
    }
}
