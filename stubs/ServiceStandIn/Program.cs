// Runs the stand-in server alone: dotnet run --project stubs/ServiceStandIn
ServiceStandIn.StandInServer.Start().WaitForShutdown();
