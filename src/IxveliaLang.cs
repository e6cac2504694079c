/*
 * Picks one of two resource sets by language and looks up localized strings in whichever set was
 * chosen last; both fields start on the Greek set.
 */
namespace NorbeVel
{
    using System;
    using System.Resources;
    using NorbeVel.Resources;

    public static class IxveliaLang
    {
        public enum Language
        {
            en_US = 1,
            el_GR = 2,
        }

        /// <summary>
        /// Assigning this field directly doesn't switch _ResourceManager; call SetLang so the two
        /// stay in step.
        /// </summary>
        public static Language ActiveLanguage = Language.el_GR;

        static ResourceManager _ResourceManager = IxveliaRetail_el_GR_resources.ResourceManager;

        static ResourceManager getResourceManager(Language ActiveLanguage)
        {
            ResourceManager resourceManager = null;

            switch (ActiveLanguage)
            {
                case Language.en_US:
                    resourceManager = IxveliaRetail_en_US_resources.ResourceManager;
                    break;
                case Language.el_GR:
                    resourceManager = IxveliaRetail_el_GR_resources.ResourceManager;
                    break;
                default:
                    throw new ApplicationException("IxveliaLang: Unsopported Lang " + ActiveLanguage);
            }

            return resourceManager;
        }

        public static void SetLang(Language ActiveLanguage)
        {
            // The manager is resolved before ActiveLanguage is updated, so an unsupported value
            // throws and leaves both fields unchanged.
            _ResourceManager = getResourceManager(ActiveLanguage);
            IxveliaLang.ActiveLanguage = ActiveLanguage;
        }

        public static string GetString(string Token)
        {
            // Returns null when the token has no entry in the active resource set.
            return _ResourceManager.GetString(Token);
        }
    }
}
