using System;
using Microsoft.AspNetCore.Builder;
using ServiceStandIn;
using Xunit;

namespace TorteLin.External.Services.Tests
{
    /// <summary>
    /// Starts the stand-in server once for all tests.
    /// </summary>
    public class StandInFixture : IDisposable
    {
        private readonly WebApplication _App = StandInServer.Start();

        public void Dispose()
        {
            _App.StopAsync().Wait();
        }
    }

    /// <summary>
    /// Test classes join by carrying a Collection attribute with this exact name.
    /// </summary>
    [CollectionDefinition("StandIn")]
    public class StandInCollection : ICollectionFixture<StandInFixture>
    {
    }
}
