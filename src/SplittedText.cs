using System.Collections.Generic;
using System;
using System.Drawing;

namespace NorbeVel
{
    /// <summary>
    /// Read-only collection of data lines built by the function <see cref="TextSplitter.SplitRichText(string, float, Font, Graphics)"/>.
    /// </summary>
    public class SplittedText : IEnumerable<SplittedTextLine>
    {
        /// <summary>
        /// Holds a read-only empty instance.
        /// </summary>
        public static readonly SplittedText Empty = new SplittedText(0, true);
        private List<SplittedTextLine> items;
        private bool statisticsOK;
        private float maxWidth;
        private float totalHeight;
        private int totalHeightInt32;

        /// <summary>
        /// Indicates whether to allow collection changes or not.
        /// </summary>
        public bool IsReadonly { get; private set; }

        /// <summary>
        /// Initializes instance with specified parameters.
        /// </summary>
        public SplittedText(int capacity, bool isReadonly)
        {
            IsReadonly = isReadonly;
            items = new List<SplittedTextLine>(capacity);
        }

        /// <summary>
        /// Gets the number of elements stored in the collection.
        /// </summary>
        public int Count { get { return items.Count; } }

        /// <summary>
        /// Adds the specified <see cref="SplittedTextLine"/> to this collection.
        /// </summary>
        public void Add(SplittedTextLine item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            if (IsReadonly)
            {
                throw GetReadOnlyException();
            }
            items.Add(item);
            statisticsOK = false;
        }

        /// <summary>
        /// Adds the specified text and size to this collection.
        /// </summary>
        public void Add(string text, SizeF size)
        {
            Add(new SplittedTextLine(text, size));
        }

        /// <summary>
        /// Adds a specified collection of <see cref="SplittedTextLine"/> objects to the collection.
        /// </summary>
        public void AddRange(IEnumerable<SplittedTextLine> collection)
        {
            if (IsReadonly)
            {
                throw GetReadOnlyException();
            }
            items.AddRange(collection);
            statisticsOK = false;
        }

        /// <summary>
        /// Gets value from the collection by index.
        /// </summary>
        public SplittedTextLine this[int index]
        {
            get
            {
                return items[index];
            }
        }

        /// <summary>
        /// Switches instance to readonly mode of operation.
        /// </summary>
        public void SetReadOnly()
        {
            IsReadonly = true;
            items.TrimExcess();
        }

        /// <summary>
        /// Gets the maximum width of text lines in the collection.
        /// </summary>
        public float MaxWidth
        {
            get
            {
                EnsureStatistics();
                return maxWidth;
            }
        }

        /// <summary>
        /// Gets the maximum width of text lines in the collection.
        /// </summary>
        public int MaxWidthInt32
        {
            get
            {
                EnsureStatistics();
                return (int)Math.Ceiling(maxWidth);
            }
        }

        /// <summary>
        /// Gets the total height of text lines in the collection.
        /// </summary>
        public float TotalHeight
        {
            get
            {
                EnsureStatistics();
                return totalHeight;
            }
        }

        /// <summary>
        /// Gets the total height of text lines in the collection.
        /// </summary>
        public int TotalHeightInt32
        {
            get
            {
                EnsureStatistics();
                return totalHeightInt32;
            }
        }

        /// <summary>
        /// Calculates statistics for rendering.
        /// </summary>
        private void EnsureStatistics()
        {
            if (!statisticsOK)
            {
                maxWidth = 0;
                totalHeight = 0;
                totalHeightInt32 = 0;
                foreach (SplittedTextLine item in items)
                {
                    var size = item.Size;
                    maxWidth = Math.Max(maxWidth, size.Width);
                    totalHeight += size.Height;
                    totalHeightInt32 += (int)Math.Ceiling(size.Height);
                }
                statisticsOK = true;
            }
        }

        /// <summary>
        /// Returns enumerator object.
        /// </summary>
        IEnumerator<SplittedTextLine> IEnumerable<SplittedTextLine>.GetEnumerator()
        {
            return items.GetEnumerator();
        }

        /// <summary>
        /// Returns enumerator object.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }

        /// <summary>
        /// Prepares exception for readonly mode violation.
        /// </summary>
        private Exception GetReadOnlyException()
        {
            return new NotSupportedException("Collection is read-only.");
        }
    }

    /// <summary>
    /// Container object for a single line of splitted text.
    /// </summary>
    public class SplittedTextLine
    {
        /// <summary>
        /// Gets text from the item.
        /// </summary>
        public string Text { get; private set; }
        /// <summary>
        /// Gets the measured size of the text from the item.
        /// </summary>
        public SizeF Size { get; private set; }
        /// <summary>
        /// Initializes instance with specified parameters.
        /// </summary>
        public SplittedTextLine(string text, SizeF size)
        {
            Text = text;
            Size = size;
        }
    }
}
