/*
 * Collects label and value pairs and renders them as an aligned two-column block, wrapping each
 * value to the width left after the widest label. Write does the layout and sends each piece with
 * its color to a caller-supplied callback, so the same output can go to colored text or, through
 * ToString, to a plain string.
 */
namespace NorbeVel
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Text;

    public class LabelValueList
    {
        List<Entry> list;

        public LabelValueList()
        {
            list = new List<Entry>();
        }

        public void Add(string label, string value, Color valueColor)
        {
            // A null label or value is stored as an empty string, so Write never sees null.
            list.Add(new Entry(label ?? string.Empty, value ?? string.Empty, valueColor));
        }

        public void Add(string label, string value)
        {
            Add(label, value, Color.Empty);
        }

        public void Write(int maxLength, Color baseColor, Action<string, Color> writeFragment)
        {
            if (maxLength < 0)
            {
                throw new ArgumentOutOfRangeException("maxLength");
            }

            if (writeFragment == null)
            {
                throw new ArgumentNullException("writeFragment");
            }

            int labelWidth = 0;

            foreach (Entry entry in list)
            {
                labelWidth = Math.Max(labelWidth, entry.Label.Length);
            }

            // The two extra columns hold the colon and at least one space. Example: labels Name
            // and Id give labelWidth 4 and indent 6, so Id is written as "Id:" followed by three
            // spaces.
            int indent = labelWidth + 2;
            // When maxLength is no wider than indent, valueWidth is zero or less, and only the
            // labels are written, through IxveliaUtils.Left with maxLength.
            int valueWidth = maxLength - indent;
            bool first = true;

            foreach (Entry entry in list)
            {
                if (!first)
                {
                    // Line breaks go only between entries, so the output has no trailing newline.
                    writeFragment("\r\n", baseColor);
                }

                Color valueColor = entry.ValueColor != Color.Empty ? entry.ValueColor : baseColor;

                if (valueWidth > 0)
                {
                    // An entry whose label and value are both a single space is written as one
                    // space, which acts as a spacer line.
                    if (entry.Label == " " && entry.Value == " ")
                    {
                        writeFragment(" ", baseColor);
                    }
                    else
                    {
                        string[] lines = TextSplitter.SplitPlainText(entry.Value, valueWidth);
                        string firstLine = lines.Length > 0 ? lines[0] : string.Empty;

                        writeFragment((entry.Label + ":").PadRight(indent), baseColor);
                        writeFragment(firstLine, valueColor);

                        for (int n = 1; n < lines.Length; ++n)
                        {
                            writeFragment("\r\n", baseColor);
                            // Continuation lines are prefixed with indent spaces so that they line
                            // up under the first line of the value.
                            writeFragment(new string(' ', indent) + lines[n], valueColor);
                        }
                    }
                }
                else
                {
                    writeFragment(IxveliaUtils.Left(entry.Label, maxLength), baseColor);
                }

                first = false;
            }
        }

        public string ToString(int maxLength)
        {
            StringBuilder sb = new StringBuilder();

            Write(maxLength, Color.Empty, (text, color) => sb.Append(text));

            return sb.ToString();
        }

        public override string ToString()
        {
            // With int.MaxValue as maxLength, valueWidth stays positive, so every value is written
            // beside its label.
            return ToString(int.MaxValue);
        }

        private class Entry
        {
            public string Label { get; private set; }
            public string Value { get; private set; }
            public Color ValueColor { get; private set; }

            public Entry(string label, string value, Color valueColor)
            {
                Label = label;
                Value = value;
                ValueColor = valueColor;
            }

            public Entry(string label, string value)
                : this(label, value, Color.Empty)
            {
            }
        }
    }
}
