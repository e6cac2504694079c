/*
 * A station program's use of the library: the language from the first argument (el_GR when none),
 * the translated admin title, a setting read and written back in the registry, and a label/value
 * list written to the width given as the second argument.
 */
using System;
using NorbeVel;

static class Program
{
    static void Main(string[] args)
    {
        IxveliaLang.Language language = args.Length > 0
            ? (IxveliaLang.Language)Enum.Parse(typeof(IxveliaLang.Language), args[0])
            : IxveliaLang.Language.el_GR;
        IxveliaLang.SetLang(language);
        Console.WriteLine(IxveliaLang.GetString("IXVELIA_RETAIL_ADMIN"));

        int runs = IxveliaRegistry.GetInt32("Runs", 0) + 1;
        IxveliaRegistry.SetInt32("Runs", runs);

        LabelValueList list = new LabelValueList();
        list.Add("Language", IxveliaLang.ActiveLanguage.ToString());
        list.Add("Application", IxveliaRegistry.ApplicationName);
        list.Add("Runs", runs.ToString());
        list.Add("Sync error", IxveliaLang.GetString("TABLE_SYNC_ERROR"));
        list.Add("Ask", IxveliaLang.GetString("ASK_POST"));
        Console.WriteLine(list.ToString(args.Length > 1 ? int.Parse(args[1]) : 40));
    }
}
