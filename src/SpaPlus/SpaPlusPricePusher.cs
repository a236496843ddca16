/*
 * Pushes prices and board settings to a partner endpoint. The caller fills a SpaPlus_Price_Push
 * with a list of Daily_Price rows and one Item_Boards, then Send posts it as JSON to Url. Send
 * blocks until the reply arrives and throws on a non-success status. Property names are serialized
 * exactly as written, so renaming one changes the JSON the partner receives.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace TorteLin.External.Services.SpaPlus
{
    public class SpaPlusPricePusher
    {
        /// <summary>
        /// Writable, so a caller can point a single pusher at another endpoint without affecting
        /// other instances.
        /// </summary>
        public string Url { get; set; } = "https://www.price-partner.example/api/partner/prices.php";

        public void Send(SpaPlus_Price_Push Push)
        {
            using (var httpClient = new HttpClient())
            {
                // A rejected push throws, so the caller does not take it for an accepted one.
                var response = httpClient.PostAsJsonAsync(Url, Push).Result;
                var responseAsString = response.Content.ReadAsStringAsync().Result;
                response.EnsureSuccessStatusCode();
            }
        }
    }

    public class SpaPlus_Price_Push
    {
        public List<Daily_Price> Prices { get; set; }
        public Item_Boards Boards { get; set; }
    }

    /// <summary>
    /// One row holds a Date with its prices, minimum stay and flags. The close flags come in three
    /// parallel sets, unsuffixed, _2 and _3, each set with its own changed flag.
    /// </summary>
    public class Daily_Price
    {
        /// <summary>
        /// A short here and in Item_Boards, so item ids above 32767 cannot be sent.
        /// </summary>
        public short ItemId { get; set; }
        public byte ChnlMgrRoomType { get; set; }
        public int SubItemId { get; set; }
        public DateTime Date { get; set; }
        public decimal Price_ILS { get; set; }
        public decimal SinglePrice_ILS { get; set; }
        public bool PriceChanged { get; set; }
        /// <summary>
        /// A byte, so the minimum stay is limited to 0 through 255.
        /// </summary>
        public byte MinStay { get; set; }
        public bool MinStayChanged { get; set; }
        public bool Close { get; set; }
        public bool OpenForWebSite { get; set; }
        public bool CloseCheckIn { get; set; }
        public bool CloseCheckOut { get; set; }
        public bool CloseFlagChanged { get; set; }
        public bool Close_2 { get; set; }
        public bool OpenForWebSite_2 { get; set; }
        public bool CloseCheckIn_2 { get; set; }
        public bool CloseCheckOut_2 { get; set; }
        public bool CloseFlagChanged_2 { get; set; }
        public bool Close_3 { get; set; }
        public bool OpenForWebSite_3 { get; set; }
        public bool CloseCheckIn_3 { get; set; }
        public bool CloseCheckOut_3 { get; set; }
        public bool CloseFlagChanged_3 { get; set; }
        public byte AdultsIncInPrice_ILS { get; set; }
        public decimal ExtraAdult_ILS { get; set; }
        public decimal ExtraChild_ILS { get; set; }
        public decimal Infant_ILS { get; set; }
    }

    /// <summary>
    /// Board settings for one item: a Base_BaseBoard byte, eight short Add_ values and four
    /// RestrictionPlan_ bytes. Each Add_ value must fit in a short, from -32768 to 32767.
    /// </summary>
    public class Item_Boards
    {
        public short ItemId { get; set; }
        public byte Base_BaseBoard { get; set; }
        public short Add_RO_0 { get; set; }
        public short Add_BB_0 { get; set; }
        public short Add_HB_0 { get; set; }
        public short Add_FB_0 { get; set; }
        public short Add_RO_WE_0 { get; set; }
        public short Add_BB_WE_0 { get; set; }
        public short Add_HB_WE_0 { get; set; }
        public short Add_FB_WE_0 { get; set; }
        public int WeekEndDays { get; set; }
        public byte RestrictionPlan_RO { get; set; }
        public byte RestrictionPlan_BB { get; set; }
        public byte RestrictionPlan_HB { get; set; }
        public byte RestrictionPlan_FB { get; set; }
    }
}
