/*
 * Describes the JSON body of a shipment order. A ShipmentOrder carries a profile and a list of
 * ShipmentOrderDetail entries, and each entry nests a Shipper, a Consignee and a ShipmentDetails
 * with Dimensions and Weight. Each property is mapped by a Newtonsoft JsonProperty attribute to a
 * camelCase key. The C# names can therefore change without changing the JSON, but the attribute
 * strings must keep matching the keys the receiving side reads.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EigenbelegToolAlpha.APIHandler
{
    public class ShipmentOrder
    {
        [JsonProperty("profile")]
        public string Profile { get; set; }
        /// <summary>
        /// One order can hold several shipments. Under default Newtonsoft settings a null list is
        /// written as JSON null, not as an empty array.
        /// </summary>
        [JsonProperty("shipments")]
        public List<ShipmentOrderDetail> Shipments { get; set; }
    }

    public class ShipmentOrderDetail
    {
        [JsonProperty("product")]
        public string Product { get; set; }
        [JsonProperty("billingNumber")]
        public string BillingNumber { get; set; }
        [JsonProperty("refNo")]
        public string RefNo { get; set; }
        [JsonProperty("shipper")]
        public Shipper Shipper { get; set; }
        [JsonProperty("consignee")]
        public Consignee Consignee { get; set; }
        [JsonProperty("details")]
        public ShipmentDetails Details { get; set; }
    }

    public class Shipper
    {
        [JsonProperty("name1")]
        public string Name1 { get; set; }
        [JsonProperty("addressStreet")]
        public string AddressStreet { get; set; }
        [JsonProperty("additionalAddressInformation1")]
        public string AdditionalAddressInformation1 { get; set; }
        [JsonProperty("postalCode")]
        public string PostalCode { get; set; }
        [JsonProperty("city")]
        public string City { get; set; }
        [JsonProperty("country")]
        public string Country { get; set; }
        [JsonProperty("email")]
        public string Email { get; set; }
        [JsonProperty("phone")]
        public string Phone { get; set; }
    }

    public class Consignee
    {
        [JsonProperty("name1")]
        public string Name1 { get; set; }
        [JsonProperty("name2")]
        public string Name2 { get; set; }
        /// <summary>
        /// The C# name drops the trailing 1, but the JSON key keeps it, so it is the same key as on
        /// Shipper.
        /// </summary>
        [JsonProperty("additionalAddressInformation1")]
        public string AdditionalAddressInformation { get; set; }
        [JsonProperty("addressStreet")]
        public string AddressStreet { get; set; }
        [JsonProperty("postalCode")]
        public string PostalCode { get; set; }
        [JsonProperty("city")]
        public string City { get; set; }
        [JsonProperty("country")]
        public string Country { get; set; }
        [JsonProperty("email")]
        public string Email { get; set; }
        [JsonProperty("phone")]
        public string Phone { get; set; }
    }

    public class ShipmentDetails
    {
        [JsonProperty("dim")]
        public Dimensions Dimensions { get; set; }
        [JsonProperty("weight")]
        public Weight Weight { get; set; }
    }

    public class Dimensions
    {
        /// <summary>
        /// All three measurements are ints in the unit named by Uom, so only whole numbers can be
        /// sent, and a fractional size must be rounded before it is assigned.
        /// </summary>
        [JsonProperty("uom")]
        public string Uom { get; set; }
        [JsonProperty("height")]
        public int Height { get; set; }
        [JsonProperty("length")]
        public int Length { get; set; }
        [JsonProperty("width")]
        public int Width { get; set; }
    }

    public class Weight
    {
        [JsonProperty("uom")]
        public string Uom { get; set; }
        /// <summary>
        /// Like the dimensions, this is an int in its Uom. A value such as 2.5 cannot be stored and
        /// has to be rounded first.
        /// </summary>
        [JsonProperty("value")]
        public int Value { get; set; }
    }


}
