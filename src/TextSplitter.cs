using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Drawing;
using System;

namespace NorbeVel
{
    /// <summary>
    /// Provides functions for text splitting.
    /// </summary>
    public class TextSplitter
    {
        #region Private fields

        private static Lazy<Graphics> Graphics = Lazy.Create(() =>
         {
             _BitmapForGraphics = new Bitmap(1, 1);
             return System.Drawing.Graphics.FromImage(_BitmapForGraphics);
         });
        private static Bitmap _BitmapForGraphics;

        #endregion Private fields

        #region SplitRichText function and dependences

        private class StringBuilderEx
        {
            private StringBuilder sb;
            public string Text { get { return sb.ToString() ?? ""; } }
            public int Length { get { return sb.Length; } }
            public bool IsDirty { get; private set; }
            public StringBuilderEx(int capacity)
            {
                sb = new StringBuilder(capacity);
            }
            public StringBuilderEx() : this(128)
            {
            }
            public void Append(string text)
            {
                sb.Append(text);
                IsDirty = true;
            }
            public void Clear()
            {
                sb.Length = 0;
                IsDirty = false;
            }
            public override string ToString()
            {
                return Text;
            }
        }

        private class TextBlock
        {
            public static readonly TextBlock Empty = new TextBlock("", true);
            public string Text { get; private set; }
            public bool IsWhiteSpace { get; private set; }
            public int Length { get { return Text.Length; } }
            public TextBlock(string text, bool isWhiteSpace)
            {
                Text = text ?? "";
                IsWhiteSpace = isWhiteSpace;
            }
            public override string ToString()
            {
                return Text;
            }
        }

        /// <summary>
        /// This implementation enumerates substrings from string even if it's empty.
        /// </summary>
        private static IEnumerable<TextBlock> EnumerateTextBlocks(string text)
        {
            // IMPORTANT: we must output at least one substring even for empty string!

            if (text == null)
            {
                yield break;
            }

            if (text == "")
            {
                yield return TextBlock.Empty;
                yield break;
            }

            var matches = Regex.Matches(text, @"\S+");
            var spaceStartIndex = 0;
            foreach (Match match in matches)
            {
                if (match.Index > spaceStartIndex)
                {
                    yield return new TextBlock(text.Substring(spaceStartIndex, match.Index - spaceStartIndex), true);
                }
                yield return new TextBlock(match.Value, false);
                spaceStartIndex = match.Index + match.Length;
            }

            if (spaceStartIndex < text.Length)
            {
                yield return new TextBlock(text.Substring(spaceStartIndex, text.Length - spaceStartIndex), true);
            }
        }

        /// <summary>
        /// Splits text into text blocks with measured sizes.
        /// </summary>
        /// <exception cref="ArgumentNullException">Font is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">maxWidth is less than or equal to 0.</exception>
        public static SplittedText SplitRichText(string text, float maxWidth, Font font, Graphics graphics)
        {
            if (maxWidth <= 0)
            {
                throw new ArgumentOutOfRangeException("maxWidth");
            }
            if (font == null)
            {
                throw new ArgumentNullException("font");
            }
            if (text == null)
            {
                return SplittedText.Empty;
            }
            if (graphics == null)
            {
                graphics = Graphics.Value;
            }

            var emptyTextSize = Lazy.Create(() => new SizeF(0, graphics.MeasureString(" ", font).Height));
            Func<string, SizeF> measureString = (value) =>
            {
                if (value == null)
                {
                    return SizeF.Empty;
                }
                if (value == "")
                {
                    return emptyTextSize.Value;
                }
                return graphics.MeasureString(value, font);
            };

            var lines = Regex.Split(text, @"\r?\n");
            var result = new SplittedText(lines.Length * 2, false);
            foreach (var line in lines)
            {
                result.AddRange(SplitRichLine(line, maxWidth, measureString));
            }
            result.SetReadOnly();
            return result;
        }

        /// <summary>
        /// Splits text into text blocks with measured sizes
        /// (version with default graphics).
        /// </summary>
        /// <exception cref="ArgumentNullException">Font is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">maxWidth is less than or equal to 0.</exception>
        public static SplittedText SplitRichText(string text, float maxWidth, Font font)
        {
            return SplitRichText(text, maxWidth, font, null);
        }

        /// <summary>
        /// Splits text into text blocks with measured sizes.
        /// </summary>
        /// <exception cref="ArgumentNullException">Font is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">maxWidth is less than or equal to 0.</exception>
        public static SplittedText SplitRichText(string text, int maxWidth, Font font, Graphics graphics)
        {
            return SplitRichText(text, (float)maxWidth, font, graphics);
        }

        /// <summary>
        /// Splits text into text blocks with measured sizes
        /// (version with default graphics).
        /// </summary>
        /// <exception cref="ArgumentNullException">Font is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">maxWidth is less than or equal to 0.</exception>
        public static SplittedText SplitRichText(string text, int maxWidth, Font font)
        {
            return SplitRichText(text, (float)maxWidth, font, null);
        }

        /// <summary>
        /// Splits line of text (no EOLN chars inside) into text blocks with measured sizes.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">maxWidth is less than or equal to 0 or measureString is null.</exception>
        private static SplittedText SplitRichLine(string text, float maxWidth, Func<string, SizeF> measureString)
        {
            if (maxWidth <= 0)
            {
                throw new ArgumentOutOfRangeException("maxWidth");
            }
            if (measureString == null)
            {
                throw new ArgumentOutOfRangeException("measureString");
            }
            if (text == null)
            {
                return SplittedText.Empty;
            }

            var result = new SplittedText(4, false);
            var builder = new StringBuilderEx();

            foreach (var block in EnumerateTextBlocks(text))
            {
                // white spaces is simple to handle:
                if (block.IsWhiteSpace)
                {
                    builder.Append(block.Text);
                    continue;
                }

                // check size (block can be added to the current line)
                var combinedText = builder.ToString() + block.Text;
                var combinedSize = measureString(combinedText);

                if (combinedSize.Width <= maxWidth)
                {
                    builder.Append(block.Text);
                    continue;
                }

                // SITUATION WHEN BLOCK CAN'T BE ADDED BUT WE HOPE THAT IT WILL BE ADDED TO NEXT LINE ONLY

                // flush the current line
                if (builder.IsDirty)
                {
                    var tempText = builder.Text.TrimEnd();
                    if (tempText.Length > 0)
                    {
                        result.Add(tempText, measureString(tempText));
                    }
                    builder.Clear();
                }

                // check size (block can fit the new line)
                var blockSize = measureString(block.Text);

                if (blockSize.Width <= maxWidth)
                {
                    builder.Append(block.Text);
                    continue;
                }

                // SITUATION WHEN BLOCK CAN'T BE ADDED TO A SINGLE LINE

                // we have to split solid block into substrings
                var splittedBlock = SplitRichSolidBlock(block.Text, maxWidth, measureString);
                if (splittedBlock.Count > 0)
                {
                    for (var i = 0; i < splittedBlock.Count - 1; i++)
                    {
                        result.Add(splittedBlock[i]);
                    }
                    builder.Append(splittedBlock[splittedBlock.Count - 1].Text);
                }
            }

            if (builder.IsDirty)
            {
                result.Add(builder.Text, measureString(builder.Text));
            }
            result.SetReadOnly();

            return result;
        }

        /// <summary>
        /// Splits solid (incompatible with white spaces) text token into text blocks with measured sizes.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">maxWidth is less than or equal to 0 or measureString is null.</exception>
        private static SplittedText SplitRichSolidBlock(string text, float maxWidth, Func<string, SizeF> measureString)
        {
            if (maxWidth <= 0)
            {
                throw new ArgumentOutOfRangeException("maxWidth");
            }
            if (measureString == null)
            {
                throw new ArgumentOutOfRangeException("measureString");
            }
            if (text == null)
            {
                return SplittedText.Empty;
            }

            var result = new SplittedText(2, false);

            var i = 0;
            SizeF currentBlockSize = SizeF.Empty;

            // binary search is used here
            do
            {
                var blockEnd = i;
                var notFound = text.Length;

                while (notFound - blockEnd > 1)
                {
                    var middleEnd = (notFound + blockEnd) / 2;
                    float currentMiddleWidth = measureString(text.Substring(i, middleEnd - i)).Width;
                    if (currentMiddleWidth < maxWidth)
                    {
                        blockEnd = middleEnd;
                    }
                    else if (currentMiddleWidth > maxWidth)
                    {
                        notFound = middleEnd;
                    }
                    else
                    {
                        blockEnd = middleEnd;
                        notFound = middleEnd;
                    }
                }

                var currentBlockLength = blockEnd - i;
                if (currentBlockLength <= 0 && i < text.Length)
                {
                    currentBlockLength = 1;
                }
                var currentBlock = text.Substring(i, currentBlockLength);
                result.Add(currentBlock, measureString(currentBlock));

                i += currentBlockLength;
                currentBlockSize = measureString(text.Substring(i));
            }
            while (currentBlockSize.Width > maxWidth && i < text.Length);

            if (i < text.Length)
            {
                result.Add(text.Substring(i, text.Length - i), currentBlockSize);
            }
            result.SetReadOnly();
            return result;
        }

        #endregion SplitRichText functions and dependences

        #region SplitPlainText function

        /// <summary>
        /// Splits text into substrings based on specified limitation on substring length.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="maxCharLength"/> is less than or equal to 0.</exception>
        public static string[] SplitPlainText(string text, int maxCharLength)
        {
            if (maxCharLength <= 0)
            {
                throw new ArgumentOutOfRangeException("maxCharLength");
            }

            if (text == null)
            {
                return new string[] { };
            }

            var lines = Regex.Split(text, @"\r?\n");
            var result = new List<string>(lines.Length * 2);
            foreach (var line in lines)
            {
                if (line.Length <= maxCharLength)
                {
                    result.Add(line);
                }
                else
                {
                    result.AddRange(SplitPlainLine(line, maxCharLength));
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Splits line (no EOLNs inside) of text based on specified limitation on string length.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="maxCharLength"/> is less than or equal to 0.</exception>
        private static string[] SplitPlainLine(string text, int maxCharLength)
        {
            if (maxCharLength <= 0)
            {
                throw new ArgumentOutOfRangeException("maxCharLength");
            }

            if (text == null)
            {
                return new string[] { };
            }

            var result = new List<string>();

            var builder = new StringBuilderEx(maxCharLength);

            foreach (var block in EnumerateTextBlocks(text))
            {
                // the block should entirely fit into current line
                if (builder.Length + block.Length <= maxCharLength)
                {
                    builder.Append(block.Text);
                    continue;
                }

                // white space means start of a new line
                if (block.IsWhiteSpace)
                {
                    result.Add(builder.ToString());
                    builder.Clear();
                    continue;
                }

                // the word doesn't fit into the current line, so it starts from a new line
                if (builder.IsDirty)
                {
                    var tempText = builder.Text.TrimEnd();
                    if (tempText.Length > 0)
                    {
                        result.Add(tempText);
                    }
                    builder.Clear();
                }

                // handle lonely solid block
                if (block.Length <= maxCharLength)
                {
                    builder.Append(block.Text);
                }
                else
                {
                    // we have to split solid block into substrings
                    var splittedBlock = SplitPlainSolidBlock(block.Text, maxCharLength);
                    if (splittedBlock.Length > 0)
                    {
                        for (var i = 0; i < splittedBlock.Length - 1; i++)
                        {
                            result.Add(splittedBlock[i]);
                        }
                        builder.Append(splittedBlock[splittedBlock.Length - 1]);
                    }
                }
            }

            // append last line
            if (builder.IsDirty)
            {
                result.Add(builder.ToString());
            }
            return result.ToArray();
        }

        /// <summary>
        /// Splits solid (incompatible with white spaces) text token based on specified limitation on string length.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="maxCharLength"/> is less than or equal to 0.</exception>
        private static string[] SplitPlainSolidBlock(string text, int maxCharLength)
        {
            if (maxCharLength <= 0)
            {
                throw new ArgumentOutOfRangeException("maxCharLength");
            }

            if (text == null)
            {
                return new string[] { };
            }

            var result = new List<string>();
            var i = 0;
            while (text.Length - i >= maxCharLength)
            {
                result.Add(text.Substring(i, maxCharLength));
                i += maxCharLength;
            }
            if (i < text.Length || (result.Count == 0 && i == 0))
            {
                result.Add(text.Substring(i, text.Length - i));
            }
            return result.ToArray();
        }

        #endregion SplitPlainText function
    }
}
