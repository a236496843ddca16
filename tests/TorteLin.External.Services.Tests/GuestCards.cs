/*
 * Builds the sample guest-card container that the PDF and signing tests share. Callers vary only
 * the terms text and the number of reservation rows, so each test can trace a layout change back
 * to one input.
 */
using System.Collections.Generic;
using TorteLin.External.Services.SignDoc.Sign;

namespace TorteLin.External.Services.Tests
{
    /// <summary>
    /// Guest-card contents as a caller fills them, left to right.
    /// </summary>
    internal static class GuestCards
    {
        /// <summary>
        /// Term becomes the only value of the only Terms entry. Rows counts the data rows added
        /// under the column-name row, so Rows 0 still gives a one-row reservation holding just the
        /// names.
        /// </summary>
        public static DocumentContainer Sample(string Term = "Check-out by 11:00.", int Rows = 2)
        {
            var reservation = new List<List<string>> { new List<string> { "Room", "Nights", "Adults", "Kids", "Board", "Dates" } };
            for (var i = 0; i < Rows; i++)
            {
                // Each data row has six cells to match the six column names, and only the room
                // name changes with i; for example, Rows 2 adds "Suite 0" and "Suite 1".
                reservation.Add(new List<string> { "Suite " + i, "2", "2", "0", "HB", "01/03-03/03" });
            }
            // Tels has an empty middle entry, so PdfTests can check that empty numbers are left
            // out of the joined line. Phones holds two values under one detail name.
            return new DocumentContainer
            {
                Header = new DocumentHeader { Business = "Spa Hotel", Address = "1 Sea Road", Tels = new List<string> { "03-1", "", "03-2" }, TelsDesc = "Tel", EMail = "desk@spa.example" },
                Client = new DocumentClient { Lang = 1, Details = new List<NameValues> { new NameValues { Name = "Guest", Values = new List<string> { "Dana Levi" } }, new NameValues { Name = "Phones", Values = new List<string> { "050-1", "052-2" } } } },
                Re = "Guest registration card",
                Terms = new List<NameValues> { new NameValues { Name = "Terms", Values = new List<string> { Term } } },
                Details = "Reservation",
                Resevation = reservation
            };
        }
    }
}
