/*
 * Checks only that EzGoPms.TestService returns a non-null response for an empty request.
 */
using EzModel.Data.Request;
using TorteLin.External.Services.Pms;
using Xunit;

namespace TorteLin.External.Services.Tests
{
    [Collection("StandIn")]
    public class PmsTests
    {
        [Fact]
        public void TestServiceAnswersWithAResponse()
        {
            Assert.NotNull(new EzGoPms().TestService(new EzServiceRequest()));
        }
    }
}
