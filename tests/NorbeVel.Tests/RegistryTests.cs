/*
 * Tests IxveliaRegistry's typed settings. These cover each Set/Get pair for plain settings of the
 * current ApplicationName and for _Common settings outside it, getters falling back to their
 * default on missing or unreadable values, deletion, and GuidStorage, which packs several small
 * values into one Guid setting. ApplicationName is static, so the constructor sets it before every
 * test. Dispose removes the application's tree under HKEY_CURRENT_USER\SOFTWARE\Ixvelia, then each
 * common setting one by one under the same prefixed names the tests use.
 */
using System;
using Microsoft.Win32;
using NorbeVel;
using Xunit;

namespace NorbeVel.Tests
{
    public class RegistryTests : IDisposable
    {
        const string Application = "NorbeVel.Tests";
        const string CommonPrefix = "NorbeVel.Tests.";
        /// <summary>
        /// Every suffix that a common setting is written under; a common setting whose suffix is
        /// missing here would stay behind after the tests.
        /// </summary>
        static readonly string[] CommonNames = { "S", "I", "D", "G", "B", "T", "V", "Y", "O", "E", "A" };

        public RegistryTests()
        {
            IxveliaRegistry.ApplicationName = Application;
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Ixvelia\" + Application, false);
            foreach (string name in CommonNames)
            {
                IxveliaRegistry.DeleteKey_Common(CommonPrefix + name);
            }
        }

        [Fact]
        public void EachKind_IsReadBackAsWritten_PlainAndCommon()
        {
            // The 250 milliseconds check that the stored date keeps fractions of a second.
            DateTime date = new DateTime(2026, 12, 18, 10, 30, 15, 250);
            Guid guid = Guid.NewGuid();
            byte[] bytes = { 1, 2, 255 };

            IxveliaRegistry.SetString("S", "text");
            IxveliaRegistry.SetInt32("I", -42);
            IxveliaRegistry.SetDecimal("D", 12.75m);
            IxveliaRegistry.SetGuid("G", guid);
            IxveliaRegistry.SetBoolean("B", true);
            IxveliaRegistry.SetDateTime("T", date);
            IxveliaRegistry.SetDateTimeNullable("N", date);
            IxveliaRegistry.SetVersion("V", new Version(1, 2, 3));
            IxveliaRegistry.SetByteArray("Y", bytes);
            // SetObject and GetObject store any type as text through the given converters, here
            // Uri to string and back.
            IxveliaRegistry.SetObject("O", new Uri("http://localhost/a"), u => u.ToString());
            IxveliaRegistry.SetEnumAsInt32("E", DayOfWeek.Friday);
            IxveliaRegistry.SetInt32Array("A", new[] { 3, 1, 2 });

            Assert.Equal("text", IxveliaRegistry.GetString("S", null));
            Assert.Equal(-42, IxveliaRegistry.GetInt32("I", 0));
            Assert.Equal(12.75m, IxveliaRegistry.GetDecimal("D", 0));
            Assert.Equal(guid, IxveliaRegistry.GetGuid("G", Guid.Empty));
            Assert.True(IxveliaRegistry.GetBoolean("B", false));
            Assert.Equal(date, IxveliaRegistry.GetDateTime("T", DateTime.MinValue));
            Assert.Equal(date, IxveliaRegistry.GetDateTimeNullable("N"));
            Assert.Equal(new Version(1, 2, 3), IxveliaRegistry.GetVersion("V", null));
            Assert.Equal(bytes, IxveliaRegistry.GetByteArray("Y", null));
            Assert.Equal(new Uri("http://localhost/a"), IxveliaRegistry.GetObject("O", s => new Uri(s)));
            Assert.Equal(DayOfWeek.Friday, IxveliaRegistry.GetEnumAsInt32("E", DayOfWeek.Monday));
            Assert.Equal(new[] { 3, 1, 2 }, IxveliaRegistry.GetInt32Array("A", null));

            IxveliaRegistry.SetString_Common(CommonPrefix + "S", "common");
            IxveliaRegistry.SetInt32_Common(CommonPrefix + "I", 7);
            IxveliaRegistry.SetDecimal_Common(CommonPrefix + "D", -0.5m);
            IxveliaRegistry.SetGuid_Common(CommonPrefix + "G", guid);
            IxveliaRegistry.SetBoolean_Common(CommonPrefix + "B", true);
            IxveliaRegistry.SetDateTime_Common(CommonPrefix + "T", date);
            IxveliaRegistry.SetVersion_Common(CommonPrefix + "V", new Version(4, 5));
            IxveliaRegistry.SetByteArray_Common(CommonPrefix + "Y", bytes);
            IxveliaRegistry.SetObject_Common(CommonPrefix + "O", 9L, l => l.ToString());
            IxveliaRegistry.SetEnumAsInt32_Common(CommonPrefix + "E", DayOfWeek.Sunday);
            IxveliaRegistry.SetInt32Array_Common(CommonPrefix + "A", new[] { 5 });

            Assert.Equal("common", IxveliaRegistry.GetString_Common(CommonPrefix + "S", null));
            // The same name read as a plain setting gives the default, so common settings are kept
            // apart from the application's.
            Assert.Null(IxveliaRegistry.GetString(CommonPrefix + "S", null));
            Assert.Equal(7, IxveliaRegistry.GetInt32_Common(CommonPrefix + "I", 0));
            Assert.Equal(-0.5m, IxveliaRegistry.GetDecimal_Common(CommonPrefix + "D", 0));
            Assert.Equal(guid, IxveliaRegistry.GetGuid_Common(CommonPrefix + "G", Guid.Empty));
            Assert.True(IxveliaRegistry.GetBoolean_Common(CommonPrefix + "B", false));
            Assert.Equal(date, IxveliaRegistry.GetDateTime_Common(CommonPrefix + "T", DateTime.MinValue));
            // The nullable getter reads the value that SetDateTime_Common wrote, so both store
            // dates alike.
            Assert.Equal(date, IxveliaRegistry.GetDateTimeNullable_Common(CommonPrefix + "T"));
            Assert.Equal(new Version(4, 5), IxveliaRegistry.GetVersion_Common(CommonPrefix + "V", null));
            Assert.Equal(bytes, IxveliaRegistry.GetByteArray_Common(CommonPrefix + "Y", null));
            Assert.Equal(9L, IxveliaRegistry.GetObject_Common(CommonPrefix + "O", long.Parse));
            Assert.Equal(DayOfWeek.Sunday, IxveliaRegistry.GetEnumAsInt32_Common(CommonPrefix + "E", DayOfWeek.Monday));
            Assert.Equal(new[] { 5 }, IxveliaRegistry.GetInt32Array_Common(CommonPrefix + "A", null));
        }

        [Fact]
        public void StoredTextThatDoesNotParse_GivesTheDefault()
        {
            foreach (string name in new[] { "I", "D", "G", "B", "T", "V", "A" })
            {
                // Text stored under names that the typed getters read makes each of their parses
                // fail.
                IxveliaRegistry.SetString(name, "not a value");
            }
            // 99 is no DayOfWeek member, so GetEnumAsInt32 is expected to give the default,
            // Monday.
            IxveliaRegistry.SetInt32("E", 99);
            IxveliaRegistry.SetInt32Array("Empty", new int[0]);
            DateTime date = new DateTime(2000, 1, 1);
            Guid guid = Guid.NewGuid();

            Assert.Equal(5, IxveliaRegistry.GetInt32("I", 5));
            Assert.Equal(5m, IxveliaRegistry.GetDecimal("D", 5m));
            Assert.Equal(guid, IxveliaRegistry.GetGuid("G", guid));
            Assert.True(IxveliaRegistry.GetBoolean("B", true));
            Assert.Equal(date, IxveliaRegistry.GetDateTime("T", date));
            // An unreadable date gives null from the nullable getter, the same as a missing one.
            Assert.Null(IxveliaRegistry.GetDateTimeNullable("T"));
            Assert.Equal(new Version(1, 0), IxveliaRegistry.GetVersion("V", new Version(1, 0)));
            Assert.Equal(new[] { 8 }, IxveliaRegistry.GetInt32Array("A", new[] { 8 }));
            // An empty stored array also gives the default, not an empty array.
            Assert.Equal(new[] { 8 }, IxveliaRegistry.GetInt32Array("Empty", new[] { 8 }));
            Assert.Equal(DayOfWeek.Monday, IxveliaRegistry.GetEnumAsInt32("E", DayOfWeek.Monday));
            Assert.Equal(6, IxveliaRegistry.GetInt32("Missing", 6));
            Assert.Null(IxveliaRegistry.GetDateTimeNullable("Missing"));
        }

        [Fact]
        public void DeleteKey_RemovesTheValue()
        {
            IxveliaRegistry.SetInt32("Gone", 1);
            IxveliaRegistry.DeleteKey("Gone");
            // Deleting a name that was never written must not throw.
            IxveliaRegistry.DeleteKey("NeverWritten");

            Assert.Equal(-1, IxveliaRegistry.GetInt32("Gone", -1));
        }

        [Fact]
        public void GuidStorage_KeepsItemsApartInOneMaskedSetting()
        {
            Guid mask = new Guid("0f1e2d3c-4b5a-6978-8796-a5b4c3d2e1f0");
            DateTime date = new DateTime(2026, 12, 18, 10, 30, 0);
            // Count takes bytes 0 to 3, When bytes 4 to 11 and Spare bytes 12 to 15, which fills
            // all 16 bytes of the Guid (see NewStorage).
            IxveliaRegistry.GuidStorage storage = NewStorage(mask);

            Assert.Equal(-1, storage.GetInt32("Count", -1));
            storage.SetInt32("Count", 42);
            storage.SetDateTime("When", date);

            // A second storage with the same name and mask reads what the first one wrote, so the
            // values come back from the setting and not from the first object.
            IxveliaRegistry.GuidStorage reread = NewStorage(mask);
            Assert.Equal(42, reread.GetInt32("Count", -1));
            Assert.Equal(date, reread.GetDateTime("When", DateTime.MinValue));
            // Spare was never written and still gives its default.
            Assert.Equal(-1, reread.GetInt32("Spare", -1));

            byte[] stored = IxveliaRegistry.GetGuid("Packed", Guid.Empty).ToByteArray();
            // With false as its second argument, the storage writes a plain setting that GetGuid
            // can read. Read that way, the first four bytes aren't the little-endian bytes of 42,
            // so the mask changes what is stored.
            Assert.NotEqual(BitConverter.GetBytes(42), new[] { stored[0], stored[1], stored[2], stored[3] });
        }

        [Fact]
        public void GuidStorage_RefusesBadRangesAndUnknownKeys()
        {
            IxveliaRegistry.GuidStorage storage = new IxveliaRegistry.GuidStorage("Packed", false, Guid.Empty);
            // Eight bytes from index 8 end exactly at byte 16, so this range is accepted.
            storage.Add("Wide", 8, 8);

            // 10 + 8 goes past the 16 bytes, so the count is refused. Index 16 lies outside the
            // Guid.
            Assert.Throws<ArgumentOutOfRangeException>("bytesCount", () => storage.Add("Past", 10, 8));
            Assert.Throws<ArgumentOutOfRangeException>("byteIndex", () => storage.Add("Outside", 16, 1));
            Assert.Throws<ArgumentException>(() => storage.GetInt32("Unknown", 0));
            // Reading an unknown key throws, and so does writing a 4-byte Int32 into the 8-byte
            // Wide range.
            Assert.Throws<ArgumentException>(() => storage.SetInt32("Wide", 1));
        }

        static IxveliaRegistry.GuidStorage NewStorage(Guid mask)
        {
            IxveliaRegistry.GuidStorage storage = new IxveliaRegistry.GuidStorage("Packed", false, mask);
            storage.Add("Count", 0, 4);
            storage.Add("When", 4, 8);
            storage.Add("Spare", 12, 4);
            return storage;
        }
    }
}
