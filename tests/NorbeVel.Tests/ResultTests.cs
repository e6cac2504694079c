/*
 * Tests the static InstanceToString of the online service result types, which turns a result into
 * the key shown for it. Also tests the Viva fee, which is parsed from text.
 */
using System;
using System.Globalization;
using NorbeVel;
using Xunit;

namespace NorbeVel.Tests
{
    public class ResultTests
    {
        [Fact]
        public void InstanceToString_GivesEachResultsTransactionKey()
        {
            // BillCollectResult's key comes from its last argument, so 15 gives "t-15". The other
            // types put "t-" before their transaction or reference text, such as "R1".
            Assert.Equal("t-15", BillCollectResult.InstanceToString(new BillCollectResult("b1", "b2", "pc", 10m, "name", "phone", "supply", 9m, 1m, 0.24m, 10.24m, "user", "2026-12-18", "10:30", 15)));
            Assert.Null(BillCollectResult.InstanceToString(null));
            Assert.Equal("t-R1", Cash2CodeOnlineResult.InstanceToString(new Cash2CodeOnlineResult(0, "", "5.00", "c", "m", "TR1", "R1", "d", "t", "p", "1")));
            Assert.Equal("t-F1", FunangaOnlineResult.InstanceToString(new FunangaOnlineResult(0, "", "pay", "voucher", "pin", "sale", "F1", "biz", "dev", "5", "EUR", "d", "t", "p", "e", "1", "GR")));
            Assert.Equal("t-O1", OktoOnlineResult.InstanceToString(new OktoOnlineResult(0, "", "5", "c", "f", "mf", "oc", "d", "t", "pr", "ref", "O1", "ok", "type", "rd", "1")));
            Assert.Equal("t-Q1", OktoQrOnlineResult.InstanceToString(new OktoQrOnlineResult(0, "", "m", "c", "op", "5", "0", "EUR", "Q1", new BeneficiaryInfo(), new Other())));
            // ParkAgrinio is the one type here without the prefix: its number 33 gives just "33".
            Assert.Equal("33", ParkAgrinioOnlineResult.InstanceToString(new ParkAgrinioOnlineResult("p", "ABC1234", "1", "s", "e", "park", 33, 0, "", "", "d", "t", "1", "2", "id")));
            Assert.Null(ParkAgrinioOnlineResult.InstanceToString(null));
            Assert.Equal("t-P1", ParknetOnlineResult.InstanceToString(new ParknetOnlineResult(0, "", "id", "dep", "z", "ABC1234", 60, "end", "1", "car", "d", "t", "P1", "1")));
            Assert.Equal("t-T1", Ticket365OnlineResult.InstanceToString(new Ticket365OnlineResult(0, "", "res", "event", "sale", "T1", "auth", "1", "5", "venue", "ed", "xd", "1", "d", "t", "0", "5", "f", "l", 0, 1, new Ticket365ticket[0])));
            // The ACS and topup results are set through properties, and their TopupTrnId becomes
            // the key.
            Assert.Equal("t-21", IxveliaRetailACSResult.InstanceToString(new IxveliaRetailACSResult { TopupTrnId = 21 }));
            Assert.Equal("t-22", IxveliaRetailTopup.InstanceToString(new IxveliaRetailTopup { TopupTrnId = 22 }));

        }

        [Fact]
        public void VivaFee_IsParsedAndShownInvariantly()
        {
            // Inside UtilsTests.InGreek, the text "1.5" still gives 1.5m and shows as "1.50" with
            // a point, so neither step follows the current culture.
            UtilsTests.InGreek(() =>
            {
                VivaGetFeesResult result = new VivaGetFeesResult(0, "OK", "1.5", "2026-12-18T10:30:00");

                Assert.Equal(1.5m, result.Fee);
                Assert.Equal("1.50", VivaGetFeesResult.InstanceToString(result));
            });
            Assert.Null(VivaGetFeesResult.InstanceToString(null));
        }

        [Fact]
        public void VivaFee_ThatIsNotANumber_Throws()
        {
            // The fee passes through ParsingUtils.ParseDecimal, whose message holds the field name
            // and the text. Null text throws as well.
            IxveliaException error = Assert.Throws<IxveliaException>(() => new VivaGetFeesResult(0, "OK", "one euro", "ts"));

            Assert.Contains("fee", error.Message);
            Assert.Contains("one euro", error.Message);
            Assert.Throws<IxveliaException>(() => new VivaGetFeesResult(0, "OK", null, "ts"));
        }
    }
}
