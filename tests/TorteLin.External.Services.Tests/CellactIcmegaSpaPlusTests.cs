using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using ServiceStandIn;
using TorteLin.External.Services.Cellact;
using TorteLin.External.Services.Icmega;
using TorteLin.External.Services.SpaPlus;
using Xunit;

namespace TorteLin.External.Services.Tests
{
    [Collection("StandIn")]
    public class CellactIcmegaSpaPlusTests
    {
        private static CellactSms Sms(params string[] Phones)
        {
            // The text holds <, > and &, so matching it verbatim below shows it survives escaping
            // on the way to the gateway.
            return new CellactSms { Url = "http://localhost:8003/mewsext/wssend.asmx", Phones = new Phones { List = Phones.ToList() }, Text = "Room <12> & spa", Callback = "SpaHotel" };
        }

        [Fact]
        public void SmsReachesTheGatewayForEachPhone()
        {
            Assert.True(Sms("0501111111", "0522222222").Post());
            lock (CellactStandIn.Sent)
            {
                // Each phone is its own entry, so both numbers are checked.
                Assert.Contains(("0501111111", "Room <12> & spa", "SpaHotel"), CellactStandIn.Sent);
                Assert.Contains(("0522222222", "Room <12> & spa", "SpaHotel"), CellactStandIn.Sent);
            }
        }

        [Fact]
        public void SmsWithNoPhoneFails()
        {
            Assert.False(Sms().Post());
        }

        private static IcmegaRequest Coupon(string Barcode)
        {
            // ServiceUrl is static, so this one setting reaches every Icmega request in the
            // process.
            Icmega.Icmega.ServiceUrl = "http://localhost:8003/api/v2/kod";
            return new IcmegaRequest { sapak_id = "77", barcode = Barcode };
        }

        [Fact]
        public void CouponCheckGivesTitleAndQuantity()
        {
            var response = new HttpIcmegaCheck { Request = Coupon("1111") }.Post();
            Assert.Equal("200", response.statusCode);
            Assert.Equal("Spa day for two", response.title);
            Assert.Equal("2", response.q);
        }

        [Fact]
        public void CouponUseIsRefusedTheSecondTime()
        {
            // Barcode 2222 is used by no other test here, so the first use succeeds and the second
            // is refused.
            Assert.Equal("200", new HttpIcmegaUse { Request = Coupon("2222") }.Post().statusCode);
            var second = new HttpIcmegaUse { Request = Coupon("2222") }.Post();
            Assert.NotEqual("200", second.statusCode);
            Assert.False(string.IsNullOrEmpty(second.errCode));
        }

        [Fact]
        public void UnknownBarcodeGetsTheErrorStatus()
        {
            Assert.NotEqual("200", new HttpIcmegaCheck { Request = Coupon("9999") }.Post().statusCode);
        }

        [Fact]
        public void PricePushReachesThePartner()
        {
            // The prices are read back under "yyyy-MM-dd" keys, so this day gives "2027-03-01" and
            // the next "2027-03-02".
            var day = new DateTime(2027, 3, 1);
            var push = new SpaPlus_Price_Push
            {
                Prices = new List<Daily_Price>
                {
                    new Daily_Price { ItemId = 7, SubItemId = 2, Date = day, Price_ILS = 950.5m, MinStay = 2 },
                    new Daily_Price { ItemId = 7, SubItemId = 2, Date = day.AddDays(1), Price_ILS = 1100m, Close = true }
                },
                Boards = new Item_Boards { ItemId = 7, Add_BB_0 = 60, Add_HB_WE_0 = 180 }
            };
            new SpaPlusPricePusher { Url = "http://localhost:8003/api/partner/prices.php" }.Send(push);
            lock (SpaPlusStandIn.Prices)
            {
                Assert.Equal(950.5m, (decimal)SpaPlusStandIn.Prices[(7, 2, "2027-03-01")]["Price_ILS"]);
                Assert.True((bool)SpaPlusStandIn.Prices[(7, 2, "2027-03-02")]["Close"]);
                Assert.Equal(180, (int)SpaPlusStandIn.Boards[7]["Add_HB_WE_0"]);
            }
            // A push that the partner answers with an error status fails.
            Assert.Throws<HttpRequestException>(() => new SpaPlusPricePusher { Url = "http://localhost:8003/api/partner/no-such.php" }.Send(push));
        }
    }
}
