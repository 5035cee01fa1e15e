/*
 * Declares the shipping carrier choices that OrderShipment.Shipper holds.
 */
using System.IO;
using System.Net.Http;
using ClosedXML.Excel;
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OfficeOpenXml;
using OfficeOpenXml.Drawing;
using MySql.Data.MySqlClient;
using File = System.IO.File;

namespace EigenbelegToolAlpha.APIHandler.DHL

{
    /// <summary>
    /// Underlying values follow declaration order, starting at zero.
    /// </summary>
    public enum ShippingCompany { DHL, DHL_EXPRESS_BACKSHIP,DP }

}
