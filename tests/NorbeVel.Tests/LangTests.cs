/*
 * Tests IxveliaLang's single active language, which is static: it is Greek (el_GR) until SetLang
 * picks another, and GetString looks keys up in the active language.
 */
using NorbeVel;
using Xunit;

namespace NorbeVel.Tests
{
    public class LangTests
    {
        [Fact]
        public void GetString_IsGreekByDefault_AndEnglishAfterSetLang()
        {
            try
            {
                Assert.Equal(IxveliaLang.Language.el_GR, IxveliaLang.ActiveLanguage);
                Assert.Equal("Ixvelia Retail - Διαχειρηστής", IxveliaLang.GetString("IXVELIA_RETAIL_ADMIN"));

                IxveliaLang.SetLang(IxveliaLang.Language.en_US);
                Assert.Equal(IxveliaLang.Language.en_US, IxveliaLang.ActiveLanguage);
                Assert.Equal("Ixvelia Retail - Administrator", IxveliaLang.GetString("IXVELIA_RETAIL_ADMIN"));
                Assert.Equal("The field {0} has no value", IxveliaLang.GetString("NULL_VALUE_ERROR"));

                IxveliaLang.SetLang(IxveliaLang.Language.el_GR);
                Assert.Equal(IxveliaLang.Language.el_GR, IxveliaLang.ActiveLanguage);
                Assert.Equal("Αποτυχία συγχρονισμού", IxveliaLang.GetString("TABLE_SYNC_ERROR"));
            }
            finally
            {
                // Restores Greek even when an assertion fails, since every later test shares the
                // language.
                IxveliaLang.SetLang(IxveliaLang.Language.el_GR);
            }
        }

        [Fact]
        public void SetLang_RefusesAnUnknownLanguage()
        {
            // 9 is no named member of the enum, so SetLang must throw and leave the language as it
            // was.
            Assert.Throws<System.ApplicationException>(() => IxveliaLang.SetLang((IxveliaLang.Language)9));
            Assert.Equal(IxveliaLang.Language.el_GR, IxveliaLang.ActiveLanguage);
        }
    }
}
