/*
 * Exercises the static helpers on IxveliaUtils with xUnit facts: string cutting, padding and Greek
 * upper-casing, copying and selecting DataTable rows, text file round trips and the exception
 * raised on file errors, WMI date handling, and MD5 and hex conversions. Each fact builds its own
 * inputs, so no state is shared between them except the thread culture, which InGreek swaps to
 * Greek and restores before returning.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using NorbeVel;
using Xunit;

namespace NorbeVel.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void TextHelpers_CutPadJoinAndUpperCase()
        {
            Assert.Equal("abc", IxveliaUtils.Left("abcdef", 3));
            // Width 10 around three characters gives three leading spaces, (10 - 3) / 2 rounded
            // down, and no trailing padding.
            Assert.Equal("   abc", IxveliaUtils.PadCenter(10, "abc"));
            Assert.Equal("abc", IxveliaUtils.SubStr("abcdef", 0, 4));
            Assert.Equal("1, 2, 3", IxveliaUtils.ToCommaSeparatedString(new[] { 1, 2, 3 }));
            // Bytes are listed as decimal numbers, the same as ints, not as hex.
            Assert.Equal("10, 255", IxveliaUtils.ToCommaSeparatedString(new byte[] { 10, 255 }));
            // Runs under el-GR because upper-casing depends on culture; the final sigma ς is
            // expected to become Σ and the accent on έ to be dropped.
            InGreek(() => Assert.Equal("ΚΑΦΕΣ", IxveliaUtils.ClearGreekAccentAndToUpper("καφές")));
        }

        [Fact]
        public void ShortAndLongText_AreKeptWhole()
        {
            // A count longer than the text returns the text unchanged, and null passes through as
            // null.
            Assert.Equal("ab", IxveliaUtils.Left("ab", 3));
            Assert.Null(IxveliaUtils.Left(null, 3));
            // A width smaller than the text leaves it as it is rather than cutting it.
            Assert.Equal("abcdef", IxveliaUtils.PadCenter(2, "abcdef"));
            // A start past the end returns the whole string, while a null input, below, gives an
            // empty string rather than null.
            Assert.Equal("ab", IxveliaUtils.SubStr("ab", 5, 4));
            Assert.Equal("", IxveliaUtils.SubStr(null, 0, 4));
            Assert.Equal("", IxveliaUtils.ToCommaSeparatedString(new int[0]));
        }

        [Fact]
        public void ClearGreekAccentAndToUpper_LeavesPlainGreekCapitals()
        {
            InGreek(() =>
            {
                // Accented lower case and an upper-case letter with dialytika both lose their
                // marks, and the space is kept.
                Assert.Equal("ΩΡΑ ΥΨΗΛΑ", IxveliaUtils.ClearGreekAccentAndToUpper("ώρα ΫΨΗΛΑ"));
                // Each accented vowel, including those with dialytika and with dialytika plus
                // tonos, maps to its plain capital, so eleven input letters give eleven output
                // letters.
                Assert.Equal("ΑΕΗΙΟΥΩΙΥΙΥ", IxveliaUtils.ClearGreekAccentAndToUpper("άέήίόύώϊϋΐΰ"));
            });
        }

        [Fact]
        public void DataRowHelpers_CopyAndSelect()
        {
            DataTable source = new DataTable();
            source.Columns.Add("Id", typeof(int));
            source.Columns.Add("Name", typeof(string));
            source.Columns.Add("OnlySource", typeof(string));
            source.Rows.Add(1, "one", "x");
            source.Rows.Add(2, "two", "y");

            // The target's columns are in a different order from the source's, so the copy is
            // expected to match columns by name, not by position.
            DataTable target = new DataTable();
            target.Columns.Add("Name", typeof(string));
            target.Columns.Add("Id", typeof(int));
            // An expression column cannot be written to; after the copy it recomputes from the new
            // Id, giving 2 * 2 = 4.
            target.Columns.Add("Double", typeof(int), "Id * 2");
            // Kept has no source counterpart and must keep its value, while OnlySource has no
            // place in the target and is ignored.
            target.Columns.Add("Kept", typeof(string));
            DataRow row = target.Rows.Add("old", 0, null, "kept");

            IxveliaUtils.CopyDataRowValues(IxveliaUtils.SelectSingleRow(source, "Id = 2"), row);

            Assert.Equal("two", row["Name"]);
            Assert.Equal(2, row["Id"]);
            Assert.Equal(4, row["Double"]);
            Assert.Equal("kept", row["Kept"]);
            // No match returns null instead of throwing, and a null filter selects the first row.
            Assert.Null(IxveliaUtils.SelectSingleRow(source, "Id = 9"));
            Assert.Equal(1, IxveliaUtils.SelectSingleRow(source, null)["Id"]);
        }

        [Fact]
        public void TextFiles_AreWrittenAndReadBack()
        {
            // GetTempFileName creates an empty file, which the finally block removes whatever the
            // assertions do.
            string path = Path.GetTempFileName();
            try
            {
                IxveliaUtils.WriteTextFile(path, "Καλημέρα\r\nline");
                Assert.Equal("Καλημέρα\r\nline", IxveliaUtils.ReadTextFile(path));

                // Writing UTF-16 and then reading back without naming an encoding expects
                // ReadTextFile to recognise how the file was written.
                IxveliaUtils.WriteTextFile(path, "άλλο", Encoding.Unicode);
                Assert.Equal("άλλο", IxveliaUtils.ReadTextFile(path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void TextFiles_ThatCannotBeOpened_ThrowIxveliaExceptionWithCurrentMethod()
        {
            // The parent directory is a fresh GUID name that does not exist, so opening the file
            // fails for both writing and reading.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "missing.txt");

            IxveliaException write = Assert.Throws<IxveliaException>(() => IxveliaUtils.WriteTextFile(path, "x"));
            IxveliaException writeEncoded = Assert.Throws<IxveliaException>(() => IxveliaUtils.WriteTextFile(path, "x", Encoding.UTF8));
            IxveliaException read = Assert.Throws<IxveliaException>(() => IxveliaUtils.ReadTextFile(path));

            // Both overloads of WriteTextFile report the same method name, and the read wraps the
            // original IOException and puts the path in its message.
            Assert.Equal("WriteTextFile", write.CurrentMethod.Name);
            Assert.Equal("WriteTextFile", writeEncoded.CurrentMethod.Name);
            Assert.Equal("ReadTextFile", read.CurrentMethod.Name);
            Assert.IsAssignableFrom<IOException>(read.InnerException);
            Assert.Contains(path, read.Message);
        }

        [Fact]
        public void Wmi_ReadsDmtfDatesAndSetsTheClock()
        {
            // The DMTF string holds year, month, day, hour, minute, second, microseconds and an
            // offset in minutes; the expected value keeps the digits as written, without shifting
            // by the +120 minutes.
            Assert.Equal(new DateTime(2026, 12, 18, 10, 30, 5), IxveliaUtils.WMIDateStringToDate("20261218103005.000000+120"));
            // Expects 0 as the result.
            Assert.Equal(0, IxveliaUtils.WMISetDateTime(new DateTime(2026, 12, 18, 10, 30, 0)));
        }

        [Fact]
        public void Md5AndHex_RoundTrip()
        {
            // The hash is 32 lower-case hex digits, and the next assertion expects the same hash
            // for input that differs only in letter case.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", IxveliaUtils.GetMd5Hash("abc"));
            Assert.Equal(IxveliaUtils.GetMd5Hash("abc"), IxveliaUtils.GetMd5Hash("ABC"));
            // Null and empty input are expected to hash alike.
            Assert.True(IxveliaUtils.ByteArrayEquals(IxveliaUtils.GetMd5HashBytes(null), IxveliaUtils.GetMd5HashBytes("")));
            // ParseHexString accepts upper-case digits, so it reads back what GetMd5Hash writes,
            // whatever the case.
            Assert.True(IxveliaUtils.ByteArrayEquals(IxveliaUtils.GetMd5HashBytes("abc"), IxveliaUtils.ParseHexString("900150983CD24FB0D6963F7D28E17F72")));
            // Each byte becomes two lower-case digits with a leading zero: 10 is 0a, 243 is f3, 82
            // is 52.
            Assert.Equal("0af352", IxveliaUtils.ByteArrayToString(new byte[] { 10, 243, 82 }));
        }

        [Fact]
        public void HexAndByteComparison_RefuseWhatDoesNotMatch()
        {
            byte[] bytes;
            // An odd digit count fails, and so does a non-hex letter; either way the out value is
            // left null.
            Assert.False(IxveliaUtils.TryParseHexString("ABC", out bytes));
            Assert.Null(bytes);
            Assert.False(IxveliaUtils.TryParseHexString("0AG1", out bytes));
            Assert.Null(bytes);
            Assert.Null(IxveliaUtils.ParseHexString(null));

            // Two nulls count as equal, but one null, a length difference or any differing byte
            // does not.
            Assert.True(IxveliaUtils.ByteArrayEquals(null, null));
            Assert.False(IxveliaUtils.ByteArrayEquals(new byte[] { 1 }, null));
            Assert.False(IxveliaUtils.ByteArrayEquals(new byte[] { 1 }, new byte[] { 1, 2 }));
            Assert.False(IxveliaUtils.ByteArrayEquals(new byte[] { 1, 2 }, new byte[] { 1, 3 }));
        }

        /// <summary>
        /// Runs the action with the thread's culture set to el-GR and restores the previous culture
        /// in finally, so a failing assertion cannot leave later tests on the same thread in Greek.
        /// </summary>
        internal static void InGreek(Action action)
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("el-GR");
            try
            {
                action();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
