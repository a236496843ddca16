using System.Collections.Generic;
using System.Linq;
using TorteLin.External.Services.Dts;
using Xunit;

namespace TorteLin.External.Services.Tests
{
    [Collection("StandIn")]
    public class DtsTests
    {
        private const string Url = "http://localhost:8003/dts/";

        private static DtsGetBalanceResult Balance(string MemberId)
        {
            return new HttpDtsGetBalance { Url = Url, Request = new DtsGetBalanceRequest { Request = new Request { ForeignTerminal = "T1", SearchString = MemberId } } }.Post();
        }

        private static string Massages()
        {
            // Single throws unless member 1001 has exactly one benefit named Massage, as the seed
            // gives it.
            return Balance("1001").Items.Single(i => i.Name == "Massage").Quantity;
        }

        private static UseBenefitsResult UseMassages(short Quantity)
        {
            var item = new UseBenefitsItemRequest { OrganizationId = "500", FullBarCode = "7290000000011", PosBarcode = "11", Quantity = Quantity, Name = "Massage" };
            return new HttpDtsUseBenefits
            {
                Url = Url,
                Request = new DtsUseBenefitsRequest
                {
                    Request = new UseBenefitsRequest { ForeignTerminal = "T1", TerminalNumber = "1" },
                    Customer = new Customer { MemberId = "1001" },
                    Items = new List<UseBenefitsItemRequest> { item }
                }
            }.Post();
        }

        private static DtsCancelResult Cancel(string Confirmation)
        {
            return new HttpDtsCancel { Url = Url, Request = new DtsCancelRequest { Request = new CancelRequest { ForeignTerminal = "T1" }, DtsConfirmationNumber = Confirmation, ConfirmationOrganizationId = "500" } }.Post();
        }

        [Fact]
        public void GetBalanceReadsASeededMember()
        {
            var result = Balance("1002");
            Assert.Equal("0", result.Result.ResultCode);
            Assert.Equal("Avi", result.Customer.FirstName);
            Assert.Equal("2", result.Items.Single().Quantity);
        }

        [Fact]
        public void UseBenefitsLowersTheBalance()
        {
            var before = int.Parse(Massages());
            var result = UseMassages(1);
            Assert.Equal("0", result.Result.ResultCode);
            Assert.False(string.IsNullOrEmpty(result.DtsConfirmationNumber));
            Assert.Equal("1001", result.Items.Single().MemberId);
            Assert.Equal((before - 1).ToString(), Massages());
        }

        [Fact]
        public void CancelRestoresTheBalanceOnce()
        {
            var before = Massages();
            var use = UseMassages(1);
            var result = Cancel(use.DtsConfirmationNumber);
            Assert.Equal("0", result.Result.ResultCode);
            Assert.Equal(before, Massages());
            // Cancelling marks the use cancelled, so a second cancel of the same number gets
            // result code 3 and adds nothing back.
            Assert.NotEqual("0", Cancel(use.DtsConfirmationNumber).Result.ResultCode);
        }

        [Fact]
        public void ErrorPaths()
        {
            var unknown = Balance("9999");
            Assert.NotEqual("0", unknown.Result.ResultCode);
            Assert.Null(unknown.Items);

            var before = Massages();
            Assert.NotEqual("0", UseMassages(100).Result.ResultCode);
            Assert.Equal(before, Massages());
        }
    }
}
