// Example: starts the stand-in in-process, sends a guest card for signing and reads a DTS balance.
using System;
using System.Collections.Generic;
using System.Linq;
using ServiceStandIn;
using TorteLin.External.Services.Dts;
using TorteLin.External.Services.SignDoc.Sign;

// Start returns once the server listens on localhost:8003, so the calls below reach it at once;
// leaving the using block disposes the app and stops the server.
using (var standIn = StandInServer.Start())
{
    // Resevation is a table: the first row gives six column headings and each later row gives one
    // reservation, with a value per heading. Lang 1 is not LangKind.Rtl, which is 0.
    var card = new DocumentContainer
    {
        Header = new DocumentHeader { Business = "Spa Hotel", Address = "1 Sea Road", Tels = new List<string> { "03-1234567" }, TelsDesc = "Tel" },
        Client = new DocumentClient
        {
            Lang = 1,
            Details = new List<NameValues>
            {
                new NameValues { Name = "Guest", Values = new List<string> { "Dana Levi" } },
                new NameValues { Name = "Phone", Values = new List<string> { "050-1234567" } }
            }
        },
        Re = "Guest registration card",
        Terms = new List<NameValues> { new NameValues { Name = "Check-out", Values = new List<string> { "Rooms are vacated by 11:00." } } },
        Details = "Reservation",
        Resevation = new List<List<string>>
        {
            new List<string> { "Room", "Nights", "Adults", "Kids", "Board", "Dates" },
            new List<string> { "Suite 12", "2", "2", "0", "HB", "01/03-03/03" }
        }
    };
    var header = new SignatureHeader
    {
        Account = new Account { User = "desk@spa.example", Pass = "Spa-2027" },
        To = new To { Name = "Dana Levi", Emails = new List<string> { "dana@guest.example" }, Phones = new List<string>() }
    };
    var result = new Ez2Sign("http://localhost:8003/sign/").SendDocumentForSigning(card, header);
    Console.WriteLine($"Send result: {result.Code} ({result.Message})");

    var task = SignDocStandIn.Tasks.Last();
    Console.WriteLine($"Signing task {task["TaskGuid"]} '{task["TaskSubject"]}': APIResponse {task["APIResponse"].ToJsonString()}");
    foreach (var position in task["SignaturePositions"].AsArray())
    {
        Console.WriteLine($"  position type {position["SignaturePositionTypeId"]} on page {position["Page"]} at X {position["X"]}, Y {position["Y"]}");
    }

    // DtsCoupon appends the action name to Url, so the base must end with a slash; SearchString
    // 1001 is a seeded member, so Customer and Items come back filled.
    var balance = new HttpDtsGetBalance
    {
        Url = "http://localhost:8003/dts/",
        Request = new DtsGetBalanceRequest { Request = new Request { ForeignTerminal = "T1", SearchString = "1001" } }
    }.Post();
    Console.WriteLine($"DTS balance of {balance.Customer.FirstName} {balance.Customer.LastName}: ResultCode {balance.Result.ResultCode}");
    foreach (var item in balance.Items)
    {
        Console.WriteLine($"  {item.Name} ({item.FullBarCode}): {item.Quantity}");
    }
}
