/*
 * Stores per-user settings as named values under HKEY_CURRENT_USER, either in a key named after
 * the entry assembly or in a shared Common key. Each typed Get/Set pair has an application variant
 * and a _Common variant, and both pass the matching path to a private _Base method. Typed getters
 * read through GetString_Base and GetRegistryValue_Base, and fall back to the caller's default
 * when the key, the value or the parse is missing or fails. Values are written as text, except
 * byte arrays, which are stored as binary. The nested GuidStorage packs several small fields into
 * masked slices of one GUID value.
 */
namespace NorbeVel
{
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Globalization;

    public static class IxveliaRegistry
    {
        /// <summary>
        /// The last segment of the per-application path, taken from the entry assembly's name when
        /// the class is first used.
        /// </summary>
        public static string ApplicationName = Assembly.GetEntryAssembly().GetName().Name;
        public static readonly string IsTransactional = Convert.ToString('\x79');

        /// <summary>
        /// Rebuilt on each access, so assigning ApplicationName redirects every later read and
        /// write that doesn't use the Common path.
        /// </summary>
        static string RegistryPath { get { return @"SOFTWARE\Ixvelia\" + ApplicationName; } }
        static readonly string RegistryPath_Common = @"SOFTWARE\Ixvelia\" + "Common";

        /// <summary>
        /// Used both to write and to parse dates, so stored text must match it exactly; precision
        /// stops at milliseconds.
        /// </summary>
        const string DateTimeFormat = "yyyy/MM/dd HH:mm:ss.fff";

        #region Implementation

        /// <summary>
        /// Returns defaultValue when the key or value is absent or the registry throws. Expandable
        /// strings come back with their %VAR% references left unexpanded.
        /// </summary>
        static object GetRegistryValue_Base(string path, string key, object defaultValue)
        {
            try
            {
                using (RegistryKey subKey = Registry.CurrentUser.OpenSubKey(path))
                {
                    if (subKey == null)
                    {
                        return defaultValue;
                    }

                    return subKey.GetValue(key, defaultValue, RegistryValueOptions.DoNotExpandEnvironmentNames);
                }
            }

            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Creates the key on demand and swallows any failure, so callers get no signal that a
        /// write was lost.
        /// </summary>
        static void SetRegistryValue_Base(string path, string key, object value, RegistryValueKind valueKind)
        {
            try
            {
                using (RegistryKey subKey = Registry.CurrentUser.CreateSubKey(path))
                {
                    if (subKey != null)
                    {
                        subKey.SetValue(key, value, valueKind);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A stored value that isn't a string, such as a DWORD or binary value, yields null rather
        /// than defaultValue, because the as cast runs after the lookup has succeeded.
        /// </summary>
        static string GetString_Base(string path, string key, string defaultValue)
        {
            return GetRegistryValue_Base(path, key, defaultValue) as string;
        }

        public static string GetString(string key, string defaultValue)
        {
            return GetString_Base(RegistryPath, key, defaultValue);
        }

        public static string GetString_Common(string key, string defaultValue)
        {
            return GetString_Base(RegistryPath_Common, key, defaultValue);
        }

        static void SetString_Base(string path, string key, string value)
        {
            // Null is written as an empty string, so the value exists afterwards; most typed
            // readers then fail to parse it and return their default.
            SetRegistryValue_Base(path, key, value ?? string.Empty, RegistryValueKind.String);
        }

        public static void SetString(string key, string value)
        {
            SetString_Base(RegistryPath, key, value);
        }

        public static void SetString_Common(string key, string value)
        {
            SetString_Base(RegistryPath_Common, key, value);
        }


        /// <summary>
        /// Reading with a null default lets a missing value skip parsing; text that doesn't parse,
        /// such as 12a, also yields defaultValue.
        /// </summary>
        static int GetInt32_Base(string path, string key, int defaultValue)
        {
            string value = GetString_Base(path, key, null);
            int intValue;

            if ((value != null) && int.TryParse(value, out intValue))
            {
                return intValue;
            }

            return defaultValue;
        }


        public static int GetInt32(string key, int defaultValue)
        {
            return GetInt32_Base(RegistryPath, key, defaultValue);
        }

        public static int GetInt32_Common(string key, int defaultValue)
        {
            return GetInt32_Base(RegistryPath_Common, key, defaultValue);
        }


        static void SetInt32_Base(string path, string key, int value)
        {
            SetString_Base(path, key, value.ToString());
        }

        public static void SetInt32(string key, int value)
        {
            SetInt32_Base(RegistryPath, key, value);
        }

        public static void SetInt32_Common(string key, int value)
        {
            SetInt32_Base(RegistryPath_Common, key, value);
        }


        /// <summary>
        /// Parsing here and ToString in SetDecimal_Base both use the current culture, so text
        /// written under one decimal separator may fail to parse under another, and then
        /// defaultValue is returned.
        /// </summary>
        static decimal GetDecimal_Base(string path, string key, decimal defaultValue)
        {
            string value = GetString_Base(path, key, null);
            decimal decimalValue;

            if ((value != null) && decimal.TryParse(value, out decimalValue))
            {
                return decimalValue;
            }

            return defaultValue;
        }

        public static decimal GetDecimal(string key, decimal defaultValue)
        {
            return GetDecimal_Base(RegistryPath, key, defaultValue);
        }

        public static decimal GetDecimal_Common(string key, decimal defaultValue)
        {
            return GetDecimal_Base(RegistryPath_Common, key, defaultValue);
        }


        static void SetDecimal_Base(string path, string key, decimal value)
        {
            SetString_Base(path, key, value.ToString());
        }

        public static void SetDecimal(string key, decimal value)
        {
            SetDecimal_Base(RegistryPath, key, value);
        }

        public static void SetDecimal_Common(string key, decimal value)
        {
            SetDecimal_Base(RegistryPath_Common, key, value);
        }


        static Guid GetGuid_Base(string path, string key, Guid defaultValue)
        {
            string value = GetString_Base(path, key, null);

            // Empty text, which is what a write of null leaves behind, is treated like a missing
            // value.
            if (string.IsNullOrEmpty(value))
            {
                return defaultValue;
            }

            try
            {
                // The Guid constructor throws on malformed text, and the catch turns that into
                // defaultValue.
                return new Guid(value);
            }
            catch
            {
                return defaultValue;
            }
        }

        public static Guid GetGuid(string key, Guid defaultValue)
        {
            return GetGuid_Base(RegistryPath, key, defaultValue);
        }

        public static Guid GetGuid_Common(string key, Guid defaultValue)
        {
            return GetGuid_Base(RegistryPath_Common, key, defaultValue);
        }


        static void SetGuid_Base(string path, string key, Guid value)
        {
            SetString_Base(path, key, value.ToString());
        }

        public static void SetGuid(string key, Guid value)
        {
            SetGuid_Base(RegistryPath, key, value);
        }

        public static void SetGuid_Common(string key, Guid value)
        {
            SetGuid_Base(RegistryPath_Common, key, value);
        }


        /// <summary>
        /// bool.TryParse accepts True and False in any letter case, which covers what bool.ToString
        /// writes in SetBoolean_Base.
        /// </summary>
        static bool GetBoolean_Base(string path, string key, bool defaultValue)
        {
            string value = GetString_Base(path, key, null);
            bool boolValue;

            if ((value != null) && bool.TryParse(value, out boolValue))
            {
                return boolValue;
            }

            return defaultValue;
        }

        public static bool GetBoolean(string key, bool defaultValue)
        {
            return GetBoolean_Base(RegistryPath, key, defaultValue);
        }

        public static bool GetBoolean_Common(string key, bool defaultValue)
        {
            return GetBoolean_Base(RegistryPath_Common, key, defaultValue);
        }


        static void SetBoolean_Base(string path, string key, bool value)
        {
            SetString_Base(path, key, value.ToString());
        }

        public static void SetBoolean(string key, bool value)
        {
            SetBoolean_Base(RegistryPath, key, value);
        }

        public static void SetBoolean_Common(string key, bool value)
        {
            SetBoolean_Base(RegistryPath_Common, key, value);
        }


        /// <summary>
        /// Returns null for a missing value and for any text that doesn't match DateTimeFormat
        /// exactly, including the empty string that is stored for null.
        /// </summary>
        static DateTime? GetDateTimeNullable_Base(string path, string key)
        {
            string value = GetString_Base(path, key, null);

            if (value == null)
            {
                return null;
            }

            try
            {
                return DateTime.ParseExact(value, DateTimeFormat, CultureInfo.CurrentCulture);
            }
            catch
            {
                return null;
            }
        }

        public static DateTime? GetDateTimeNullable(string key)
        {
            return GetDateTimeNullable_Base(RegistryPath, key);
        }

        public static DateTime? GetDateTimeNullable_Common(string key)
        {
            return GetDateTimeNullable_Base(RegistryPath_Common, key);
        }


        /// <summary>
        /// Null is stored as an empty string rather than deleting the value; DeleteKey is the way
        /// to remove it.
        /// </summary>
        static void SetDateTimeNullable_Base(string path, string key, DateTime? value)
        {
            if (value.HasValue)
            {
                SetDateTime_Base(path, key, value.Value);
            }
            else
            {
                SetString_Base(path, key, null);
            }
        }

        public static void SetDateTimeNullable(string key, DateTime? value)
        {
            SetDateTimeNullable_Base(RegistryPath, key, value);
        }

        public static void SetDateTimeNullable_Common(string key, DateTime? value)
        {
            SetDateTimeNullable_Base(RegistryPath_Common, key, value);
        }


        /// <summary>
        /// Delegates to the nullable reader, so both share one format and one way of handling
        /// failure.
        /// </summary>
        static DateTime GetDateTime_Base(string path, string key, DateTime defaultValue)
        {
            DateTime? value = GetDateTimeNullable_Base(path, key);

            if (!value.HasValue)
            {
                return defaultValue;
            }

            return value.Value;
        }

        public static DateTime GetDateTime(string key, DateTime defaultValue)
        {
            return GetDateTime_Base(RegistryPath, key, defaultValue);
        }

        public static DateTime GetDateTime_Common(string key, DateTime defaultValue)
        {
            return GetDateTime_Base(RegistryPath_Common, key, defaultValue);
        }

        static void SetDateTime_Base(string path, string key, DateTime value)
        {
            // The fixed format keeps milliseconds and drops finer ticks, so a value read back can
            // differ from the one written by under a millisecond.
            SetString_Base(path, key, value.ToString(DateTimeFormat));
        }

        public static void SetDateTime(string key, DateTime value)
        {
            SetDateTime_Base(RegistryPath, key, value);
        }

        public static void SetDateTime_Common(string key, DateTime value)
        {
            SetDateTime_Base(RegistryPath_Common, key, value);
        }


        /// <summary>
        /// new Version needs two to four numeric components. Any other text, including the empty
        /// string stored for a null Version, returns defaultValue.
        /// </summary>
        static Version GetVersion_Base(string path, string key, Version defaultValue)
        {
            string value = GetString_Base(path, key, null);

            if (value == null)
            {
                return defaultValue;
            }

            try
            {
                return new Version(value);
            }
            catch
            {
                return defaultValue;
            }
        }

        public static Version GetVersion(string key, Version defaultValue)
        {
            return GetVersion_Base(RegistryPath, key, defaultValue);
        }
        
        public static Version GetVersion_Common(string key, Version defaultValue)
        {
            return GetVersion_Base(RegistryPath_Common, key, defaultValue);
        }

        static void SetVersion_Base(string path, string key, Version value)
        {
            SetString_Base(path, key, value != null ? value.ToString() : null);
        }

        public static void SetVersion(string key, Version value)
        {
            SetVersion_Base(RegistryPath, key, value);
        }
        
        public static void SetVersion_Common(string key, Version value)
        {
            SetVersion_Base(RegistryPath_Common, key, value);
        }


        /// <summary>
        /// Returns null when the value exists but isn't binary, since the as cast fails.
        /// </summary>
        static byte[] GetByteArray_Base(string path, string key, byte[] defaultValue)
        {
            return GetRegistryValue_Base(path, key, defaultValue) as byte[];
        }

        public static byte[] GetByteArray(string key, byte[] defaultValue)
        {
            return GetByteArray_Base(RegistryPath, key, defaultValue);
        }

        public static byte[] GetByteArray_Common(string key, byte[] defaultValue)
        {
            return GetByteArray_Base(RegistryPath_Common, key, defaultValue);
        }

        static void SetByteArray_Base(string path, string key, byte[] value)
        {
            // A null array is written as a zero-length binary value, which reads back as an empty
            // array rather than defaultValue.
            SetRegistryValue_Base(path, key, value ?? new byte[0], RegistryValueKind.Binary);
        }

        public static void SetByteArray(string key, byte[] value)
        {
            SetByteArray_Base(RegistryPath, key, value);
        }

        public static void SetByteArray_Common(string key, byte[] value)
        {
            SetByteArray_Base(RegistryPath_Common, key, value);
        }


        /// <summary>
        /// parseValue receives null when the value is missing or isn't a string, so it has to
        /// handle null; exceptions it throws propagate to the caller.
        /// </summary>
        static T GetObject_Base<T>(string path, string key, Func<string, T> parseValue)
        {
            string value = GetString_Base(path, key, null);

            return parseValue(value);
        }

        public static T GetObject<T>(string key, Func<string, T> parseValue)
        {
            return GetObject_Base<T>(RegistryPath, key, parseValue);
        }

        public static T GetObject_Common<T>(string key, Func<string, T> parseValue)
        {
            return GetObject_Base<T>(RegistryPath_Common, key, parseValue);
        }


        /// <summary>
        /// Whatever toString returns is passed on to SetString_Base, where null becomes an empty
        /// string.
        /// </summary>
        static void SetObject_Base<T>(string path, string key, T value, Func<T, string> toString)
        {
            SetString_Base(path, key, toString(value));
        }

        public static void SetObject<T>(string key, T value, Func<T, string> toString)
        {
            SetObject_Base(RegistryPath, key, value, toString);
        }

        public static void SetObject_Common<T>(string key, T value, Func<T, string> toString)
        {
            SetObject_Base(RegistryPath_Common, key, value, toString);
        }


        /// <summary>
        /// The casts through object need an enum whose underlying type is int; for any other T the
        /// cast throws and defaultValue is returned. A stored number that names no member of T,
        /// such as 7 for an enum numbered 0 to 2, also yields defaultValue.
        /// </summary>
        static T GetEnumAsInt32_Base<T>(string path, string key, T defaultValue)
            where T : struct
        {
            try
            {
                int intValue = GetInt32_Base(path, key, (int)(object)defaultValue);

                return Enum.IsDefined(typeof(T), intValue) ? (T)(object)intValue : defaultValue;
            }
            catch
            {
                return defaultValue;
            }
        }

        public static T GetEnumAsInt32<T>(string key, T defaultValue)
            where T : struct
        {
            return GetEnumAsInt32_Base(RegistryPath, key, defaultValue);
        }

        public static T GetEnumAsInt32_Common<T>(string key, T defaultValue)
            where T : struct
        {
            return GetEnumAsInt32_Base(RegistryPath_Common, key, defaultValue);
        }


        static void SetEnumAsInt32_Base<T>(string path, string key, T value)
            where T : struct
        {
            try
            {
                // For an enum not backed by int, this cast throws and the write is skipped without
                // notice.
                SetInt32_Base(path, key, (int)(object)value);
            }
            catch
            {
            }
        }

        public static void SetEnumAsInt32<T>(string key, T value)
            where T : struct
        {
            SetEnumAsInt32_Base(RegistryPath, key, value);
        }

        public static void SetEnumAsInt32_Common<T>(string key, T value)
            where T : struct
        {
            SetEnumAsInt32_Base(RegistryPath_Common, key, value);
        }


        /// <summary>
        /// Stored as pipe-separated decimal text, for example 3|10|42. If any element fails to
        /// parse, the whole array falls back to defaultValue rather than being returned in part.
        /// </summary>
        static int[] GetInt32Array_Base(string path, string key, int[] defaultValue)
        {
            string value = GetString_Base(path, key, null);

            if (value == null)
            {
                return defaultValue;
            }

            string[] values = value.Split('|');

            try
            {
                return ArrayConvert(values, s => int.Parse(s));
            }
            catch
            {
            }

            return defaultValue;
        }

        public static int[] GetInt32Array(string key, int[] defaultValue)
        {
            return GetInt32Array_Base(RegistryPath, key, defaultValue);
        }

        public static int[] GetInt32Array_Common(string key, int[] defaultValue)
        {
            return GetInt32Array_Base(RegistryPath_Common, key, defaultValue);
        }


        static void SetInt32Array_Base(string path, string key, int[] value)
        {
            string str;

            // Null and empty arrays are both written as an empty string, which reads back as
            // defaultValue: splitting it gives one empty element, and int.Parse rejects it.
            if (value == null || value.Length == 0)
            {
                str = null;
            }
            else
            {
                str = string.Join("|", ArrayConvert(value, i => i.ToString()));
            }

            SetString_Base(path, key, str);
        }

        public static void SetInt32Array(string key, int[] value)
        {
            SetInt32Array_Base(RegistryPath, key, value);
        }

        public static void SetInt32Array_Common(string key, int[] value)
        {
            SetInt32Array_Base(RegistryPath_Common, key, value);
        }


        /// <summary>
        /// Removes one named value, not a registry key. The key is opened writable, and a missing
        /// key or value is ignored.
        /// </summary>
        static void DeleteKey_Base(string path, string key)
        {
            try
            {
                using (RegistryKey subKey = Registry.CurrentUser.OpenSubKey(path, true))
                {
                    if (subKey == null)
                    {
                        return;
                    }

                    subKey.DeleteValue(key, false);
                }
            }
            catch
            {
            }
        }

        public static void DeleteKey(string key)
        {
            DeleteKey_Base(RegistryPath, key);
        }

        public static void DeleteKey_Common(string key)
        {
            DeleteKey_Base(RegistryPath_Common, key);
        }

        /// <summary>
        /// Null input gives null output, but a null conversion throws before the array is checked.
        /// </summary>
        static TResult[] ArrayConvert<TSource, TResult>(TSource[] array, Func<TSource, TResult> conversion)
        {
            if (conversion == null)
            {
                throw new ArgumentNullException("conversion");
            }

            if (array == null)
            {
                return null;
            }

            TResult[] retArray = new TResult[array.Length];

            for (int i = 0; i < array.Length; ++i)
            {
                retArray[i] = conversion(array[i]);
            }

            return retArray;
        }

        #endregion


        /// <summary>
        /// Packs several small fields into fixed byte slices of one GUID stored under MasterKey,
        /// and each slice is XORed with the same slice of Mask. Fields are registered with Add
        /// before use. Reads and writes go through GetBytes and SetBytes, which lock the instance
        /// so that one field's read-modify-write of the shared GUID can't interleave with
        /// another's.
        /// </summary>
        public class GuidStorage
        {
            public string MasterKey { get; private set; }
            public bool IsCommon { get; private set; }
            public Guid Mask { get; private set; }
            /// <summary>
            /// The stored form of "no value": sixteen 0xFF bytes XORed with Mask, so that every
            /// slice decodes back to all 0xFF.
            /// </summary>
            public Guid Empty { get; private set; }

            Dictionary<string, Item> items = new Dictionary<string, Item>();
            /// <summary>
            /// Chooses the per-application path or the Common path of the outer class on each call.
            /// </summary>
            string RegistryPath { get { return IsCommon ? RegistryPath_Common : IxveliaRegistry.RegistryPath; } }

            public GuidStorage(string masterKey, bool isCommon, Guid mask)
            {
                MasterKey = masterKey;
                IsCommon = isCommon;
                Mask = mask;

                byte[] emptyBytes = GetNullBytes(16);
                XorBytes(emptyBytes, mask.ToByteArray(), 0, 16);
                Empty = new Guid(emptyBytes);
            }

            /// <summary>
            /// A slot must lie within the 16 GUID bytes: byteIndex from 0 to 15, and byteIndex plus
            /// bytesCount at most 16. A duplicate key makes Dictionary.Add throw.
            /// </summary>
            public void Add(string key, int byteIndex, int bytesCount)
            {
                if (byteIndex < 0 || byteIndex >= 16)
                {
                    throw new ArgumentOutOfRangeException("byteIndex");
                }

                if (byteIndex + bytesCount > 16)
                {
                    throw new ArgumentOutOfRangeException("bytesCount");
                }

                items.Add(key, new Item(key, byteIndex, bytesCount));
            }

            /// <summary>
            /// The slot must be exactly 4 bytes for SetInt32 to accept it. An unset slot decodes to
            /// all 0xFF and gives defaultValue, so writing -1, whose bytes are also all 0xFF, reads
            /// back as defaultValue as well.
            /// </summary>
            public int GetInt32(string key, int defaultValue)
            {
                byte[] bytes = GetBytes(key);

                return bytes != null ? BitConverter.ToInt32(bytes, 0) : defaultValue;
            }

            public void SetInt32(string key, int value)
            {
                byte[] bytes = BitConverter.GetBytes(value);

                SetBytes(key, bytes);
            }

            /// <summary>
            /// Ticks take 8 bytes, so the slot must be exactly 8 bytes; Kind isn't stored and reads
            /// back as Unspecified.
            /// </summary>
            public DateTime GetDateTime(string key, DateTime defaultValue)
            {
                byte[] bytes = GetBytes(key);

                return bytes != null ? new DateTime(BitConverter.ToInt64(bytes, 0)) : defaultValue;
            }

            public void SetDateTime(string key, DateTime value)
            {
                byte[] bytes = BitConverter.GetBytes(value.Ticks);

                SetBytes(key, bytes);
            }

            /// <summary>
            /// An unregistered key throws ArgumentException naming both the key and MasterKey.
            /// </summary>
            Item GetItem(string key)
            {
                Item item;
                if (!items.TryGetValue(key, out item))
                {
                    throw new ArgumentException("Key " + key + " not found in storage " + MasterKey);
                }

                return item;
            }

            /// <summary>
            /// A missing or unreadable GUID falls back to Empty, which decodes to all 0xFF and so
            /// returns null. Only this item's slice is unmasked and copied out.
            /// </summary>
            byte[] GetBytes(string key)
            {
                lock (this)
                {
                    Item item = GetItem(key);
                    Guid registryGuid = IxveliaRegistry.GetGuid_Base(RegistryPath, MasterKey, Empty);
                    // A stored GUID equal to Mask is treated as holding no value, and null is
                    // returned before any slice is decoded.
                    if (registryGuid == Mask)
                    {
                        return null;
                    }

                    byte[] bytes = registryGuid.ToByteArray();
                    XorBytes(bytes, Mask.ToByteArray(), item.ByteIndex, item.BytesCount);
                    byte[] retBytes = new byte[item.BytesCount];
                    Array.Copy(bytes, item.ByteIndex, retBytes, 0, item.BytesCount);

                    // A slice that decodes to all 0xFF is the unset marker and maps to null.
                    return IsNullBytes(retBytes) ? null : retBytes;
                }
            }

            /// <summary>
            /// Reads the current GUID, overwrites only this item's slice and writes the whole GUID
            /// back, so the other slices keep their values. Passing null resets the slice to the
            /// unset marker.
            /// </summary>
            void SetBytes(string key, byte[] bytes)
            {
                lock (this)
                {
                    Item item = GetItem(key);

                    if (bytes == null)
                    {
                        bytes = GetNullBytes(item.BytesCount);
                    }
                    else if (bytes.Length != item.BytesCount)
                    {
                        // The length must match the slot exactly, for example 4 from SetInt32 or 8
                        // from SetDateTime.
                        throw new ArgumentException("Bytes length is " + bytes.Length.ToString("#,0") + ", expected " + item.BytesCount.ToString("#,0") + "(" + MasterKey + "." + key + ")");
                    }

                    Guid registryGuid = IxveliaRegistry.GetGuid_Base(RegistryPath, MasterKey, Empty);
                    byte[] registryBytes = registryGuid.ToByteArray();

                    // The plain bytes are copied in first and then masked over the same range, so
                    // the stored byte is value XOR mask; GetBytes applies the same XOR to recover
                    // it. Example: value byte 0x05 with mask byte 0x30 is stored as 0x35.
                    Array.Copy(bytes, 0, registryBytes, item.ByteIndex, item.BytesCount);
                    XorBytes(registryBytes, Mask.ToByteArray(), item.ByteIndex, item.BytesCount);

                    registryGuid = new Guid(registryBytes);
                    IxveliaRegistry.SetGuid_Base(RegistryPath, MasterKey, registryGuid);
                }
            }

            /// <summary>
            /// All 0xFF marks an unset slot, and a null array also counts as unset.
            /// </summary>
            static bool IsNullBytes(byte[] bytes)
            {
                if (bytes == null)
                {
                    return true;
                }

                foreach (byte b in bytes)
                {
                    if (b != 255)
                    {
                        return false;
                    }
                }

                return true;
            }

            static byte[] GetNullBytes(int length)
            {
                byte[] emptyBytes = new byte[length];
                for (int n = 0; n < emptyBytes.Length; ++n)
                {
                    emptyBytes[n] = 255;
                }

                return emptyBytes;
            }

            /// <summary>
            /// Uses the mask byte at the same absolute index as the target byte, so both arrays
            /// need at least startIndex plus length elements.
            /// </summary>
            static void XorBytes(byte[] bytes, byte[] bytesMask, int startIndex, int length)
            {
                for (int n = startIndex; n < startIndex + length; ++n)
                {
                    bytes[n] ^= bytesMask[n];
                }
            }

            private class Item
            {
                public string Key { get; private set; }
                public int ByteIndex { get; private set; }
                public int BytesCount { get; private set; }

                public Item(string key, int byteIndex, int bytesCount)
                {
                    Key = key;
                    ByteIndex = byteIndex;
                    BytesCount = bytesCount;
                }
            }
        }
    }
}
