/*
 * Envelope types for Kaufland API replies, which wrap their payload in a data key. Single-object
 * replies hold one order, one ticket detail or one unit. List replies for tickets, orders and
 * order units add a pagination block that tells how many records exist beyond the returned slice.
 */
using EigenbelegToolAlpha.APIHandler.Kaufland.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace EigenbelegToolAlpha.APIHandler.Kaufland.Responses
{
    public class KauflandSingleOrderResponse
    {
        [JsonProperty("data")]
        public KauflandOrder Data { get; set; }
    }
    public class KauflandTicketDetailResponse
    {
        [JsonProperty("data")]
        public KauflandTicketDetail Data { get; set; }
    }
    public class KauflandTicketResponse
    {
        [JsonProperty("data")]
        public List<KauflandTicket> Data { get; set; }

        [JsonProperty("pagination")]
        public Pagination Pagination { get; set; }
    }

    public class KauflandOrderResponse
    {
        [JsonProperty("data")]
        public List<KauflandOrder> Data { get; set; }

        [JsonProperty("pagination")]
        public Pagination Pagination { get; set; }
    }
    public class KauflandOrderUnitResponse
    {
        [JsonProperty("data")]
        public List<KauflandOrderUnit> Data { get; set; }

        [JsonProperty("pagination")]
        public Pagination Pagination { get; set; }
    }

    /// <summary>
    /// Read offset, limit and total as start index, page size and record count. More pages remain
    /// while offset plus limit is below total: for example, offset 60, limit 30 and total 75 give
    /// 90, so that page is the last.
    /// </summary>
    public class Pagination
    {
        [JsonProperty("offset")]
        public int Offset { get; set; }

        [JsonProperty("limit")]
        public int Limit { get; set; }

        [JsonProperty("total")]
        public int Total { get; set; }
    }
    /// <summary>
    /// Single-unit reply whose data is one object rather than a list, with no pagination.
    /// </summary>
    public class KauflandUnitResponse
    {
        [JsonProperty("data")]
        public KauflandUnitResponseData Data { get; set; }
    }

    /// <summary>
    /// Unit data as returned, with 64-bit ids, and with insert and change times parsed to DateTime
    /// while reading, unlike the int ids in KauflandUnit.
    /// </summary>
    public class KauflandUnitResponseData
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("currency")]
        public string Currency { get; set; }

        [JsonProperty("id_unit")]
        public long IdUnit { get; set; }

        [JsonProperty("note")]
        public string Note { get; set; }

        [JsonProperty("condition")]
        public string Condition { get; set; }

        [JsonProperty("listing_price")]
        public decimal ListingPrice { get; set; }

        [JsonProperty("minimum_price")]
        public decimal MinimumPrice { get; set; }

        /// <summary>
        /// price, listing_price and minimum_price are kept apart, and nothing here derives one from
        /// another.
        /// </summary>
        [JsonProperty("price")]
        public decimal Price { get; set; }

        [JsonProperty("id_offer")]
        public string IdOffer { get; set; }

        [JsonProperty("id_product")]
        public long IdProduct { get; set; }

        [JsonProperty("id_shipping_group")]
        public long IdShippingGroup { get; set; }

        [JsonProperty("id_warehouse")]
        public long IdWarehouse { get; set; }

        [JsonProperty("amount")]
        public int Amount { get; set; }

        [JsonProperty("date_inserted_iso")]
        public DateTime DateInsertedIso { get; set; }

        [JsonProperty("date_lastchange_iso")]
        public DateTime DateLastChangeIso { get; set; }

        [JsonProperty("handling_time")]
        public int HandlingTime { get; set; }

        [JsonProperty("shipping_rate")]
        public decimal ShippingRate { get; set; }

        [JsonProperty("storefront")]
        public string Storefront { get; set; }

        /// <summary>
        /// Transport time range in whole numbers, and both values read 0 when their keys are
        /// absent.
        /// </summary>
        [JsonProperty("transport_time_min")]
        public int TransportTimeMin { get; set; }

        [JsonProperty("transport_time_max")]
        public int TransportTimeMax { get; set; }

        [JsonProperty("fulfillment_type")]
        public string FulfillmentType { get; set; }

        [JsonProperty("vat_indicator")]
        public string VatIndicator { get; set; }
    }
}
