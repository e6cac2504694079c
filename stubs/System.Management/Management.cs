/*
 * Stand-in for WMI (the framework's System.Management), which is a Windows service that other
 * machines lack. It holds only what IxveliaUtils.WMISetDateTime calls: a query on
 * Win32_OperatingSystem finds one object whose SetDateTime method checks the DMTF text it is given
 * and answers ReturnValue 0 when it can read it, 1 when not. It never changes the machine's clock.
 */
namespace System.Management
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text.RegularExpressions;

    public class ManagementObjectSearcher
    {
        readonly string queryString;

        public ManagementObjectSearcher(string queryString)
        {
            this.queryString = queryString;
            Scope = new ManagementScope();
        }

        public ManagementScope Scope { get; set; }

        /// <summary>
        /// Only the class name after FROM is read. Win32_OperatingSystem gives one new object and
        /// any other class gives an empty array, whereas the library runs the query through WMI and
        /// returns a ManagementObjectCollection.
        /// </summary>
        public ManagementObject[] Get()
        {
            Match match = Regex.Match(queryString ?? string.Empty, @"\bFROM\s+(\w+)", RegexOptions.IgnoreCase);

            if (match.Success && string.Equals(match.Groups[1].Value, "Win32_OperatingSystem", StringComparison.OrdinalIgnoreCase))
            {
                return new ManagementObject[] { new ManagementObject() };
            }

            return new ManagementObject[0];
        }
    }

    public class ManagementScope
    {
        public ManagementScope()
        {
            Options = new ConnectionOptions();
        }

        public ConnectionOptions Options { get; set; }
    }

    public class ConnectionOptions
    {
        public bool EnablePrivileges { get; set; }
    }

    public class InvokeMethodOptions
    {
        public TimeSpan Timeout { get; set; }
    }

    public class ManagementBaseObject
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public object this[string propertyName]
        {
            get
            {
                object value;
                properties.TryGetValue(propertyName, out value);
                return value;
            }
            set { properties[propertyName] = value; }
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        public ManagementBaseObject GetMethodParameters(string methodName)
        {
            return new ManagementBaseObject();
        }

        public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
        {
            // Any method but SetDateTime throws NotSupportedException here, whereas the library
            // would invoke the named WMI method.
            if (methodName != "SetDateTime")
            {
                throw new NotSupportedException("Method " + methodName + " is not held by this stand-in.");
            }

            string text = inParameters["LocalDateTime"] as string;
            DateTime date;
            bool readable = text != null
                && Regex.IsMatch(text, @"^\d{14}\.\d{6}[+-]\d{3}$")
                && DateTime.TryParseExact(text.Substring(0, 21), "yyyyMMddHHmmss.ffffff", CultureInfo.InvariantCulture, DateTimeStyles.None, out date);

            ManagementBaseObject outParams = new ManagementBaseObject();
            outParams["ReturnValue"] = readable ? 0u : 1u;
            return outParams;
        }
    }

    public static class ManagementDateTimeConverter
    {
        public static string ToDmtfDateTime(DateTime date)
        {
            TimeSpan offset = date.Kind == DateTimeKind.Utc ? TimeSpan.Zero : TimeZoneInfo.Local.GetUtcOffset(date);
            int minutes = (int)offset.TotalMinutes;

            return date.ToString("yyyyMMddHHmmss.ffffff", CultureInfo.InvariantCulture)
                + (minutes < 0 ? "-" : "+") + Math.Abs(minutes).ToString("000", CultureInfo.InvariantCulture);
        }
    }
}
