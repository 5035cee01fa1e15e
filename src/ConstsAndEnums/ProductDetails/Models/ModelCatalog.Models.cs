/*
 * Builds a fixed, in-memory catalog of device models once, when the type is initialized, and
 * stores it in ModelCatalog.Models. Each entry is a DeviceModel that sets a product category
 * string, a BrandType value, a display name, a SkuCode and usually a list of colors taken from
 * ProductColors constants. Entries are grouped by brand in regions (Apple, Google, Samsung,
 * Huawei, Xiaomi). The collection initializer adds them in the order written, so any ordered
 * listing keeps this source order. A few Apple entries also carry screen size, True Tone flags or
 * per-component refurbishment data.
 */
using EigenbelegToolAlpha.Consts.ProductDetails.Models;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.ConstsAndEnums.ProductDetails.Models
{
    public static partial class ModelCatalog
    {

        /// <summary>
        /// A static constructor runs exactly once per process, before the first access to any
        /// static member of ModelCatalog, and the runtime serializes that run across threads, so
        /// readers never see Models half-built. An exception thrown anywhere inside this
        /// initializer is wrapped in a TypeInitializationException. After that, every later access
        /// to ModelCatalog fails the same way for the rest of the process, so a bad entry here
        /// breaks the whole type, not just that model.
        /// </summary>
        static ModelCatalog()
        {
            // The target-typed new() with a collection initializer calls Add once per DeviceModel
            // in source order. SkuCode is compared here only as a string, never as a number. That
            // keeps Apple codes such as "12" and "12.0", "14" and "14.0", or "16" and "16.0" as
            // distinct models, whereas parsing them as numbers would merge each pair. SkuCode is
            // also not unique across brands: "N9", "M20", "M30" and "M40" each appear under both
            // Samsung and Huawei, so only Brand together with SkuCode tells those entries apart.
            // Entries that omit AvailableColors, ScreenSizeInInches or RefurbishmentInfo leave
            // those properties at the DeviceModel defaults.
            Models = new()
                {
                    #region "Smartphone - Apple"

                    // === SMARTPHONES - ÄLTERE MODELLE ===
                    
                    // iPhone SE (2016)
                    
                    new DeviceModel {
                        // ProductType is a free string, not an enum, and this catalog uses exactly
                        // three spellings: "Smartphone", "Tablet" and "Smartwatch". Anything that
                        // filters on it must match the spelling and case exactly. SupportsTrueTone
                        // is set explicitly, to false, only on iPhone SE (2016), 6S, 6S Plus, 7
                        // and 7 Plus. RefurbishmentInfo is filled only for iPhone X and iPhone 13
                        // mini, keyed by the component names "Display" and "Batterie". Both use
                        // 550 for the opening temperature, and the opening time differs only for
                        // the 13 mini display, which is 12 seconds instead of 10.
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone SE (2016)",
                        SkuCode = "5",
                        ScreenSizeInInches = 4.0,
                        SupportsTrueTone = false,
                        AvailableColors = new List<string> { ProductColors.Schwarz, ProductColors.Silber, ProductColors.Gold, ProductColors.Rosa}
                    },
                    
                    
                    // iPhone 6
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 6",
                        SkuCode = "5.1",
                        AvailableColors = new List<string> { ProductColors.Schwarz, ProductColors.Silber, ProductColors.Gold, ProductColors.Rosa }
                    },
                    
                    // iPhone 6S
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 6S",
                        SkuCode = "6",
                        ScreenSizeInInches = 4.7,
                        SupportsTrueTone = false,
                        AvailableColors = new List<string> { ProductColors.Schwarz, ProductColors.Silber, ProductColors.Gold, ProductColors.Rosa }
                    },

                    // iPhone 6S Plus
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 6S Plus",
                        SkuCode = "6.1",
                        ScreenSizeInInches = 5.5,
                        SupportsTrueTone = false,
                        AvailableColors = new List<string> { ProductColors.Schwarz, ProductColors.Silber, ProductColors.Gold, ProductColors.Rosa }
                    },
                    
                    // iPhone 7
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 7",
                        SkuCode = "7",
                        ScreenSizeInInches = 4.7,
                        SupportsTrueTone = false,
                        AvailableColors = new List<string> {ProductColors.Schwarz, ProductColors.Jetblack, ProductColors.Gold, ProductColors.Silber, ProductColors.Rosa, ProductColors.Rot }
                    },
                    
                    // iPhone 7 Plus
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 7 Plus",
                        SkuCode = "7.1",
                        ScreenSizeInInches = 5.5,
                        SupportsTrueTone = false,
                        AvailableColors = new List<string> {ProductColors.Schwarz, ProductColors.Jetblack, ProductColors.Gold, ProductColors.Silber, ProductColors.Rosa, ProductColors.Rot }
                    },
                    
                    // iPhone 8
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 8",
                        SkuCode = "8",
                        ScreenSizeInInches = 4.7,
                        AvailableColors = new List<string> {  ProductColors.Schwarz, ProductColors.Gold, ProductColors.Silber, ProductColors.Rot }
                    },
                    
                    // iPhone 8 Plus
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 8 Plus",
                        SkuCode = "8.1",
                        ScreenSizeInInches = 5.5,
                        AvailableColors = new List<string> {  ProductColors.Schwarz, ProductColors.Gold, ProductColors.Silber, ProductColors.Rot }
                    },
                    
                    // iPhone SE (2020)
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone SE (2020)",
                        SkuCode = "2",
                        ScreenSizeInInches = 4.7,
                        AvailableColors = new List<string> { ProductColors.Schwarz, ProductColors.Weiß, ProductColors.Rot }
                    },
                    
                    // iPhone SE (2022)
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone SE (2022)",
                        SkuCode = "2.1",
                        ScreenSizeInInches = 4.7,
                        AvailableColors = new List<string> {  ProductColors.Schwarz, ProductColors.Weiß, ProductColors.Rot }
                    },
                    
                    // iPhone SE (2023)
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone SE (2023)",
                        SkuCode = "2.2",
                        ScreenSizeInInches = 4.7,
                        AvailableColors = new List<string> { ProductColors.Schwarz, ProductColors.Weiß, ProductColors.Rot }
                    },
                    
                    // iPhone X
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone X",
                        SkuCode = "10",
                        ScreenSizeInInches = 5.8,
                        AvailableColors = new List<string> { ProductColors.Schwarz, ProductColors.Silber },
                        
                        #region "iPhone X - Refurbishment"

                        
                        RefurbishmentInfo = new()
                            {
                                    {"Display", new DeviceRefurbishmentInfo
                                    {
                                        OpeningTemperatureCelsius = 550,
                                        OpeningTimeSeconds = 10,
                                        OpeningNotes = "In \"U\" Form am Rahmen erhitzen (nicht am Frontflex)."
                                    }
                                    },
                                    {"Batterie", new DeviceRefurbishmentInfo
                                    {
                                        OpeningTemperatureCelsius = 550,
                                        OpeningTimeSeconds = 10,
                                        OpeningNotes = "Anwendung in kreisenden Bewegungen durchführen (nach Batterie-Muster).\r\n\r\nNach Erhitzung Isopropanol anbringen um die erhitzte Batterie. Gerät schräg halten, sodass kein Iso in die Kamera laufen kann."
                                    }
                                    }
                            }
                        #endregion
                    },
                    
                    // iPhone XR
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone XR",
                        SkuCode = "9",
                        ScreenSizeInInches = 6.1,
                        AvailableColors = new List<string> {  ProductColors.Schwarz, ProductColors.Weiß, ProductColors.Blau, ProductColors.Gelb, ProductColors.Orange, ProductColors.Rot }
                    },
                    
                    // iPhone XS
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone XS",
                        SkuCode = "10.1",
                        ScreenSizeInInches = 5.8,
                        AvailableColors = new List<string> {  ProductColors.Schwarz, ProductColors.Silber, ProductColors.Gold }
                    },
                    
                    // iPhone XS Max
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone XS Max",
                        SkuCode = "10.2",
                        ScreenSizeInInches = 6.5,
                        AvailableColors = new List<string> { ProductColors.Schwarz, ProductColors.Silber, ProductColors.Gold }
                    },
                    
                    // iPhone 11
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 11",
                        SkuCode = "11",
                        ScreenSizeInInches = 6.1,
                        AvailableColors = new List<string> { ProductColors.Schwarz, ProductColors.Weiß, ProductColors.Grün, ProductColors.Gelb, ProductColors.Violett, ProductColors.Rot }
                    },
                    
                    // iPhone 11 Pro
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 11 Pro",
                        SkuCode = "11.1",
                        ScreenSizeInInches = 5.8,
                        AvailableColors = new List<string> { ProductColors.Schwarz, ProductColors.Silber, ProductColors.Gold, ProductColors.Grün }
                    },
                    
                    // iPhone 11 Pro Max
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 11 Pro Max",
                        SkuCode = "11.2",
                        ScreenSizeInInches = 6.5,
                        AvailableColors = new List<string> { ProductColors.Schwarz, ProductColors.Silber, ProductColors.Gold, ProductColors.Grün }
                    },
                    
                    // iPhone 12 mini
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 12 mini",
                        SkuCode = "12.0",
                        ScreenSizeInInches = 5.4,
                        AvailableColors = new List<string> {  ProductColors.Schwarz, ProductColors.Weiß, ProductColors.Rot, ProductColors.Grün, ProductColors.Blau, ProductColors.Violett}
                    },
                    
                    // iPhone 12
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 12",
                        SkuCode = "12",
                        ScreenSizeInInches = 6.1,
                        AvailableColors = new List<string> { ProductColors.Schwarz, ProductColors.Weiß, ProductColors.Rot, ProductColors.Grün, ProductColors.Blau, ProductColors.Violett}
                    },
                    
                    // iPhone 12 Pro
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 12 Pro",
                        SkuCode = "12.1",
                        ScreenSizeInInches = 6.1,
                        AvailableColors = new List<string> { ProductColors.Schwarz, ProductColors.Silber, ProductColors.Gold, ProductColors.Blau}
                    },
                    
                    // iPhone 12 Pro Max
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 12 Pro Max",
                        SkuCode = "12.2",
                        ScreenSizeInInches = 6.7,
                        AvailableColors = new List<string> { ProductColors.Schwarz, ProductColors.Silber, ProductColors.Gold, ProductColors.Blau}
                    },
                    
                    // iPhone 13 mini
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 13 mini",
                        SkuCode = "13.0",
                        ScreenSizeInInches = 5.4,
                        AvailableColors = new List<string> { ProductColors.Schwarz, ProductColors.Weiß, ProductColors.Rot, ProductColors.Rosa, ProductColors.Blau, ProductColors.Grün }
                    ,
                    
                        #region "iPhone 13 mini - Refurbishment"

                        
                        RefurbishmentInfo = new()
                            {
                                    {"Display", new DeviceRefurbishmentInfo
                                    {
                                        OpeningTemperatureCelsius = 550,
                                        OpeningTimeSeconds = 12,
                                        OpeningNotes = "In \"U\" Form am Rahmen erhitzen (nicht am Frontflex)."
                                    }
                                    },
                                    {"Batterie", new DeviceRefurbishmentInfo
                                    {
                                        OpeningTemperatureCelsius = 550,
                                        OpeningTimeSeconds = 10,
                                        OpeningNotes = "Anwendung in kreisenden Bewegungen durchführen (nach Batterie-Muster).\r\n\r\nNach Erhitzung Isopropanol anbringen um die erhitzte Batterie. Gerät schräg halten, sodass kein Iso in die Kamera laufen kann."
                                    }
                                    }
                            }
                        #endregion
                    },
                    
                    // iPhone 13
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 13",
                        SkuCode = "13",
                        ScreenSizeInInches = 6.1,
                        AvailableColors = new List<string> {  ProductColors.Schwarz, ProductColors.Weiß, ProductColors.Rot, ProductColors.Rosa, ProductColors.Blau, ProductColors.Grün }
                    },
                    
                    // iPhone 13 Pro
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 13 Pro",
                        SkuCode = "13.1",
                        ScreenSizeInInches = 6.1,
                        AvailableColors = new List<string> { ProductColors.Schwarz, ProductColors.Silber, ProductColors.Gold, ProductColors.Blau, ProductColors.Grün }
                    },
                    
                    // iPhone 13 Pro Max
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 13 Pro Max",
                        SkuCode = "13.2",
                        ScreenSizeInInches = 6.7,
                        AvailableColors = new List<string> { ProductColors.Schwarz, ProductColors.Silber, ProductColors.Gold, ProductColors.Blau, ProductColors.Grün}
                    },
                    
                    // iPhone 14
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 14",
                        SkuCode = "14",
                        ScreenSizeInInches = 6.1,
                        AvailableColors = new List<string> { ProductColors.Schwarz, ProductColors.Weiß, ProductColors.Rot, ProductColors.Blau, ProductColors.Violett, ProductColors.Gelb }
                    },
                    
                    // iPhone 14 Plus
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 14 Plus",
                        SkuCode = "14.0",
                        ScreenSizeInInches = 6.7,
                        AvailableColors = new List<string> { ProductColors.Schwarz, ProductColors.Weiß, ProductColors.Rot, ProductColors.Blau, ProductColors.Violett, ProductColors.Gelb }
                    },
                    
                    // iPhone 14 Pro
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 14 Pro",
                        SkuCode = "14.1",
                        ScreenSizeInInches = 6.1,
                        AvailableColors = new List<string> { ProductColors.Schwarz, ProductColors.Silber, ProductColors.Gold, ProductColors.Violett }
                    },
                    
                    // iPhone 14 Pro Max
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 14 Pro Max",
                        SkuCode = "14.2",
                        ScreenSizeInInches = 6.7,
                        AvailableColors = new List<string> {  ProductColors.Schwarz, ProductColors.Silber, ProductColors.Gold, ProductColors.Violett }
                    },
                    
                    // iPhone 15
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 15",
                        SkuCode = "15",
                        ScreenSizeInInches = 6.1,
                        AvailableColors = new List<string> { ProductColors.Schwarz, ProductColors.Weiß, ProductColors.Blau, ProductColors.Gelb, ProductColors.Rosa  }
                    },
                    
                    // iPhone 15 Plus
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 15 Plus",
                        SkuCode = "15.0",
                        ScreenSizeInInches = 6.7,
                        AvailableColors = new List<string> {  ProductColors.Schwarz, ProductColors.Weiß, ProductColors.Blau, ProductColors.Gelb, ProductColors.Rosa }
                    },
                    
                    // iPhone 15 Pro
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 15 Pro",
                        SkuCode = "15.1",
                        ScreenSizeInInches = 6.1,
                        AvailableColors = new List<string> {   ProductColors.Schwarz,   ProductColors.Weiß,   ProductColors.Blau,   ProductColors.Gold }
                    },
                    
                    // iPhone 15 Pro Max
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 15 Pro Max",
                        SkuCode = "15.2",
                        ScreenSizeInInches = 6.7,
                        AvailableColors = new List<string> { ProductColors.Schwarz, ProductColors.Weiß, ProductColors.Blau, ProductColors.Gold }
                    },
                    
                    // iPhone 16
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 16",
                        SkuCode = "16",
                        ScreenSizeInInches = 6.1,
                        AvailableColors = new List<string> { ProductColors.Schwarz, ProductColors.Weiß, ProductColors.Blau, ProductColors.Gold  }
                    },
                    
                    // iPhone 16 Plus
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 16 Plus",
                        SkuCode = "16.0",
                        ScreenSizeInInches = 6.7
                    },
                    
                    // iPhone 16 Pro
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 16 Pro",
                        SkuCode = "16.1",
                        ScreenSizeInInches = 6.1
                    },
                    
                    // iPhone 16 Pro Max
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Apple,
                        Name = "iPhone 16 Pro Max",
                        SkuCode = "16.2",
                        ScreenSizeInInches = 6.7
                    },
                    
                    // === TABLETS ===
                    
                    // iPad 6
                    
                    new DeviceModel {
                        ProductType = "Tablet",
                        Brand = BrandType.Apple,
                        Name = "iPad 6",
                        SkuCode = "IPD6",
                        AvailableColors = new List<string> { ProductColors.Schwarz, ProductColors.Silber, ProductColors.Gold }
                    },
                    
                    // iPad 7
                    
                    new DeviceModel {
                        ProductType = "Tablet",
                        Brand = BrandType.Apple,
                        Name = "iPad 7",
                        SkuCode = "IPD7",
                        AvailableColors = new List<string> {   ProductColors.Schwarz, ProductColors.Silber, ProductColors.Gold }
                    },
                    
                    // iPad 8
                    
                    new DeviceModel {
                        ProductType = "Tablet",
                        Brand = BrandType.Apple,
                        Name = "iPad 8",
                        SkuCode = "IPD8",
                        AvailableColors = new List<string> {  ProductColors.Schwarz, ProductColors.Silber, ProductColors.Gold }
                    },
                    
                    // iPad 9
                    
                    new DeviceModel {
                        ProductType = "Tablet",
                        Brand = BrandType.Apple,
                        Name = "iPad 9",
                        SkuCode = "IPD9",
                        AvailableColors = new List<string> {  ProductColors.Schwarz, ProductColors.Silber }
                    },
                    
                    // iPad 10
                    
                    new DeviceModel {
                        ProductType = "Tablet",
                        Brand = BrandType.Apple,
                        Name = "iPad 10",
                        SkuCode = "IPD10",
                        AvailableColors = new List<string> { ProductColors.Rosa, ProductColors.Gelb, ProductColors.Blau, ProductColors.Silber }
                    },
                    
                    // iPad 11
                    
                    new DeviceModel {
                        ProductType = "Tablet",
                        Brand = BrandType.Apple,
                        Name = "iPad 11",
                        SkuCode = "IPD11",
                        AvailableColors = new List<string> { ProductColors.Rosa, ProductColors.Gelb, ProductColors.Blau, ProductColors.Silber }
                    },
                    
                    // iPad Air 3
                    
                    new DeviceModel {
                        ProductType = "Tablet",
                        Brand = BrandType.Apple,
                        Name = "iPad Air 3",
                        SkuCode = "IPA3",
                        AvailableColors = new List<string> { ProductColors.Schwarz, ProductColors.Silber, ProductColors.Gold }
                    },
                    
                    // iPad Air 4
                    
                    new DeviceModel {
                        ProductType = "Tablet",
                        Brand = BrandType.Apple,
                        Name = "iPad Air 4",
                        SkuCode = "IPA4",
                        AvailableColors = new List<string> { ProductColors.Grau, ProductColors.Blau, ProductColors.Grün, ProductColors.Silber, ProductColors.Rosa }
                    },
                    
                    // iPad Air 5
                    
                    new DeviceModel {
                        ProductType = "Tablet",
                        Brand = BrandType.Apple,
                        Name = "iPad Air 5",
                        SkuCode = "IPA5",
                        AvailableColors = new List<string> { ProductColors.Grau, ProductColors.Blau, ProductColors.Silber, ProductColors.Rosa, ProductColors.Violett }
                    },
                    
                    // iPad Mini 6
                    
                    new DeviceModel {
                        ProductType = "Tablet",
                        Brand = BrandType.Apple,
                        Name = "iPad Mini 6",
                        SkuCode = "IPDM6",
                        AvailableColors = new List<string> {   ProductColors.Rosa, ProductColors.Grau,  ProductColors.Violett,  ProductColors.Weiß }
                    },
                    
                    // iPad Pro 3. Gen
                    
                    new DeviceModel {
                        ProductType = "Tablet",
                        Brand = BrandType.Apple,
                        Name = "iPad Pro 3. Gen",
                        SkuCode = "IPDP3",
                        AvailableColors = new List<string> { ProductColors.Grau, ProductColors.Silber}
                    },
                    
                    // Samsung Galaxy Tab S6 Lite
                    
                    new DeviceModel {
                        ProductType = "Tablet",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy Tab S6 Lite",
                        SkuCode = "TBS6L",
                        AvailableColors = new List<string> { ProductColors.Schwarz, ProductColors.Blau }
                    },
                    
                    // === SMARTWATCHES ===
                    
                    
                    // Apple Watch SE 1
                    
                    new DeviceModel {
                        ProductType = "Smartwatch",
                        Brand = BrandType.Apple,
                        Name = "Watch SE 1",
                        SkuCode = "SE1",
                        AvailableColors = new List<string>  {   ProductColors.Schwarz}
                    },

                    #endregion

                    #region "Smartphone - Google"

                    // === SMARTPHONES - GOOGLE ===

                    // Google Pixel 6A

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Google,
                        Name = "Pixel 6A",
                        SkuCode = "GP6A",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Grün,

                        }
                    },

                    // Google Pixel 7
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Google,
                        Name = "Pixel 7",
                        SkuCode = "GP7",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Grün

                        }
                    },

                    // Google Pixel 8
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Google,
                        Name = "Pixel 8",
                        SkuCode = "GP8",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Grau,
                        ProductColors.Rosa,
                        ProductColors.Grün

                        }
                    },

                    #endregion

                    #region "Smartphone - Samsung"
                    
                    // Samsung Galaxy S1
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S",
                        SkuCode = "S",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Silber,
                        ProductColors.Gold,

                        }
                    },
                    // Samsung Galaxy S2
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S2",
                        SkuCode = "S2",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Silber,
                        ProductColors.Weiß

                        }
                    },
                    // Samsung Galaxy S3
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S3",
                        SkuCode = "S3",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Silber,

                        }
                    },
                    // Samsung Galaxy S4
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S4",
                        SkuCode = "S4",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rot,
                        ProductColors.Gold

                        }
                    },
                    // Samsung Galaxy S5
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S5",
                        SkuCode = "S5",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Gold,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy S6
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S6",
                        SkuCode = "S6",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Gold

                        }
                    },
                    // Samsung Galaxy S6 EDGE
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S6 Edge",
                        SkuCode = "S6E",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Gold

                        }
                    },
                    // Samsung Galaxy S7
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S7",
                        SkuCode = "S7",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Gold,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy S7 EDGE
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S7 Edge",
                        SkuCode = "S7E",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Gold,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy S8
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S8",
                        SkuCode = "S8",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Violett,
                        ProductColors.Gold
                        }
                    },
                    // Samsung Galaxy S8 +
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S8+",
                        SkuCode = "S8+",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Violett,
                        ProductColors.Gold
                        }
                    },
                    // Samsung Galaxy S9
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S9",
                        SkuCode = "S9",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Violett,
                        ProductColors.Gold
                        }
                    },
                    // Samsung Galaxy S9+
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S9+",
                        SkuCode = "S9+",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Violett,
                        ProductColors.Gold
                        }
                    },
                    // Samsung Galaxy S10
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S10",
                        SkuCode = "S10",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Grün,
                        ProductColors.Rosa,
                        ProductColors.Violett
                        }
                    },
                    // Samsung Galaxy S10e
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S10e",
                        SkuCode = "S10e",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Grün,
                        ProductColors.Violett
                        }
                    },
                    // Samsung Galaxy S10+
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S10+",
                        SkuCode = "S10+",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Grün,
                        ProductColors.Violett,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy S20

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S20",
                        SkuCode = "S20",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Blau,
                        ProductColors.Weiß,
                        ProductColors.Rosa,
                        ProductColors.Violett,
                        ProductColors.Rot,
                        ProductColors.Grau

                        }
                    },
                    // Samsung Galaxy S20 FE

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S20 FE",
                        SkuCode = "S20FE",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Blau,
                        ProductColors.Weiß,
                        ProductColors.Grün,
                        ProductColors.Rosa,
                        ProductColors.Violett
                        }
                    },
                    // Samsung Galaxy S20+

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S20+",
                        SkuCode = "S20+",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Blau,
                        ProductColors.Weiß,
                        ProductColors.Rosa,
                        ProductColors.Violett
                        }
                    },
                    // Samsung Galaxy S20 Ultra

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S20 Ultra",
                        SkuCode = "S20U",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß

                        }
                    },
                    // Samsung Galaxy S21

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S21",
                        SkuCode = "GS21",
                        AvailableColors = new List<string>  {
                        ProductColors.Grau,
                        ProductColors.Violett,
                        ProductColors.Rosa,
                        ProductColors.Weiß,
                        ProductColors.Schwarz,
                        ProductColors.Blau
                        }
                    },
                    // Samsung Galaxy S21+ 5G

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S21+ 5G",
                        SkuCode = "S21+_5G"
                    },
                    // Samsung Galaxy S21+

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S21+",
                        SkuCode = "S21+",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Violett,
                        ProductColors.Grün
                        }
                    },
                    // Samsung Galaxy S21 Ultra

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S21 Ultra",
                        SkuCode = "S21U",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Violett,
                        ProductColors.Grün
                        }
                    },
                    // Samsung Galaxy S22

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S22",
                        SkuCode = "S22",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Violett,
                        ProductColors.Rosa,
                        ProductColors.Grün
                        }
                    },
                    // Samsung Galaxy S22+

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S22+",
                        SkuCode = "S22+",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Violett
                        }
                    },
                    // Samsung Galaxy S22 Ultra

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S22 Ultra",
                        SkuCode = "S22U",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Violett
                        }
                    },
                    // Samsung Galaxy S23

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S23",
                        SkuCode = "S23",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy S23 FE

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S23 FE",
                        SkuCode = "S23FE",
                        AvailableColors = new List<string>  {
                        ProductColors.Orange,
                        ProductColors.Blau,
                        ProductColors.Weiß,
                        ProductColors.Grau,
                        ProductColors.Grün,
                        ProductColors.Violett
                        }
                    },
                    // Samsung Galaxy S23+

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S23+",
                        SkuCode = "S23+",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy S23 Ultra

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S23 Ultra",
                        SkuCode = "S23U",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Grau,
                        ProductColors.Violett,
                        ProductColors.Rot,
                        ProductColors.Gelb,
                        ProductColors.Blau,
                        ProductColors.Gelb
                        }
                    },
                    // Samsung Galaxy S24

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S24",
                        SkuCode = "S24",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy S24+

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S24+",
                        SkuCode = "S24+",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy S24 Ultra

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy S24 Ultra",
                        SkuCode = "S24U",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy A01

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy A01",
                        SkuCode = "A01",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy A02

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy A02",
                        SkuCode = "A02",
                        AvailableColors = new List<string>  {

                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy A03

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy A03",
                        SkuCode = "A03",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy A03s

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy A03s",
                        SkuCode = "A03s",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy A10

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy A10",
                        SkuCode = "A10",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy A10s

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy A10s",
                        SkuCode = "A10s",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy A12

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy A12",
                        SkuCode = "A12",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy A13

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy A13",
                        SkuCode = "A13",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy A20

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy A20",
                        SkuCode = "A20",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy A20e

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy A20e",
                        SkuCode = "A20e",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy A21

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy A21",
                        SkuCode = "A21",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy A21s

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy A21s",
                        SkuCode = "A21s",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy A30

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy A30",
                        SkuCode = "A30",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy A31

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy A31",
                        SkuCode = "A31",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy A32

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy A32",
                        SkuCode = "A32",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy A34

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy A34",
                        SkuCode = "A34",
                        AvailableColors = new List<string>  {
                        ProductColors.Gelb,
                        ProductColors.Grau,
                        ProductColors.Silber,
                        ProductColors.Violett
                        }
                    },
                    // Samsung Galaxy A40

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy A40",
                        SkuCode = "A40",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy A41

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy A41",
                        SkuCode = "A41",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau

                        }
                    },
                    // Samsung Galaxy A50

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy A50",
                        SkuCode = "A50",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy A51

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy A51",
                        SkuCode = "A51",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy A52

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy A52",
                        SkuCode = "A52",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy A53

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy A53",
                        SkuCode = "A53",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy A70

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy A70",
                        SkuCode = "A70",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy A71

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy A71",
                        SkuCode = "A71",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy A72

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy A72",
                        SkuCode = "A72",
                        AvailableColors = new List<string>  {

                        ProductColors.Schwarz,
                        ProductColors.Blau,
                        ProductColors.Violett,
                        ProductColors.Weiß
                        }
                    },
                    // Samsung Galaxy A80

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy A80",
                        SkuCode = "A80",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    // Samsung Galaxy A90

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy A90",
                        SkuCode = "A90",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Rosa
                        }
                    },
                    
                    // === NOTE ===
                    
                    // Samsung Galaxy Note 1

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy Note",
                        SkuCode = "N",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau
                        }
                    },
                    // Samsung Galaxy Note 2

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy Note 2",
                        SkuCode = "N2",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau
                        }
                    },
                    // Samsung Galaxy Note 3

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy Note 3",
                        SkuCode = "N3",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Gold
                        }
                    },
                    // Samsung Galaxy Note 4

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy Note 4",
                        SkuCode = "N4",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Gold

                        }
                    },
                    // Samsung Galaxy Note 5

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy Note 5",
                        SkuCode = "N5",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Gold
                        }
                    },
                    // Samsung Galaxy Note 7

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy Note 7",
                        SkuCode = "N7",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Gold
                        }
                    },
                    // Samsung Galaxy Note 8

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy Note 8",
                        SkuCode = "N8",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Gold
                        }
                    },
                    // Samsung Galaxy Note 9

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy Note 9",
                        SkuCode = "N9",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Gold
                        }
                    },
                    // Samsung Galaxy Note 10

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy Note 10",
                        SkuCode = "N10",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Gold
                        }
                    },
                    // Samsung Galaxy Note 10+

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy Note 10+",
                        SkuCode = "N10+",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Gold

                        }
                    },
                    // Samsung Galaxy Note 20

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy Note 20",
                        SkuCode = "N20",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Gold
                        }
                    },
                    // Samsung Galaxy Note 20 Ultra

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy Note 20 Ultra",
                        SkuCode = "N20U",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Weiß,
                        ProductColors.Blau,
                        ProductColors.Gold
                        }
                    },

                    // === Z-SERIE ===
                    
                    // Samsung Galaxy Z Fold 1

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy Z Fold",
                        SkuCode = "ZF",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Blau,
                        ProductColors.Gold
                        }
                    },
                    // Samsung Galaxy Z Fold 2

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy Z Fold 2",
                        SkuCode = "ZF2",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Blau,
                        ProductColors.Gold
                        }
                    },
                    // Samsung Galaxy Z Fold 3

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy Z Fold 3",
                        SkuCode = "ZF3",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Blau,
                        ProductColors.Gold
                        }
                    },
                    // Samsung Galaxy Z Fold 4

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy Z Fold 4",
                        SkuCode = "ZF4",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Blau,
                        ProductColors.Gold
                        }
                    },
                    // Samsung Galaxy Z Fold 5

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy Z Fold 5",
                        SkuCode = "ZF5",
                        AvailableColors = new List<string>
                        {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Gold
                        }
                    },
                    // Samsung Galaxy Z Flip 1

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy Z Flip",
                        SkuCode = "ZFL",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Blau,
                        ProductColors.Gold
                        }
                    },
                    // Samsung Galaxy Z Flip 3

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy Z Flip 3",
                        SkuCode = "ZFL3",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Blau,
                        ProductColors.Gold
                        }
                    },
                    // Samsung Galaxy Z Flip 4

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy Z Flip 4",
                        SkuCode = "ZFL4",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Blau,
                        ProductColors.Gold
                        }
                    },
                    // Samsung Galaxy Z Flip 5

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy Z Flip 5",
                        SkuCode = "ZFL5",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Blau,
                        ProductColors.Gold
                        }
                    },
                    
                    // === M-SERIE ===
                    
                    // Samsung Galaxy M10

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy M10",
                        SkuCode = "M10",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Blau,
                        ProductColors.Weiß,

                        }
                    },
                    // Samsung Galaxy M20

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy M20",
                        SkuCode = "M20",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Blau,
                        ProductColors.Weiß,

                        }
                    },
                    // Samsung Galaxy M30

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy M30",
                        SkuCode = "M30",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Blau,
                        ProductColors.Weiß,

                        }
                    },
                    // Samsung Galaxy M31

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy M31",
                        SkuCode = "M31",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Blau,
                        ProductColors.Weiß,

                        }
                    },
                    // Samsung Galaxy M32

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy M32",
                        SkuCode = "M32",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Blau,
                        ProductColors.Weiß

                        }
                    },
                    // Samsung Galaxy M40

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy M40",
                        SkuCode = "M40",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Blau,
                        ProductColors.Weiß

                        }
                    },
                    // Samsung Galaxy M50

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy M50",
                        SkuCode = "M50",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Blau,
                        ProductColors.Weiß

                        }
                    },
                    // Samsung Galaxy M51

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy M51",
                        SkuCode = "M51",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Blau,
                        ProductColors.Weiß

                        }
                    },
                    // Samsung Galaxy M52

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy M52",
                        SkuCode = "M52",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Blau,
                        ProductColors.Weiß

                        }
                    },
                    // Samsung Galaxy M53

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy M53",
                        SkuCode = "M53",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Blau,
                        ProductColors.Weiß

                        }
                    },
                    // Samsung Galaxy M62

                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy M62",
                        SkuCode = "M62",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Blau,
                        ProductColors.Weiß

                        }
                    },
                    
                    
                    // === XCOVER-SERIE ===
                    
                    // Samsung Galaxy Xcover 1
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy XCover",
                        SkuCode = "XC",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Blau
                        }
                    },
                    // Samsung Galaxy Xcover 2
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy XCover 2",
                        SkuCode = "XC2",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Blau
                        }
                    },
                    // Samsung Galaxy Xcover 3
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy XCover 3",
                        SkuCode = "XC3",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Blau
                        }
                    },
                    // Samsung Galaxy Xcover 4
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy XCover 4",
                        SkuCode = "XC4",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Blau
                        }
                    },
                    // Samsung Galaxy Xcover 5
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy XCover 5",
                        SkuCode = "XC5",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Blau
                        }
                    },
                    // Samsung Galaxy Xcover 6 Pro
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Samsung,
                        Name = "Galaxy XCover 6 Pro",
                        SkuCode = "XC6P",
                        AvailableColors = new List<string>  {
                        ProductColors.Schwarz,
                        ProductColors.Blau
                        }
                    },

                    #endregion

                    #region "Smartphone - Huawei"

                    #region "P-Serie"

                    // Huawei P30 Lite
                    
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "P30 Lite",
                        SkuCode = "P30L",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Violett,
                            ProductColors.Gold

                        }
                    },
                    // Huawei P50
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "P50",
                        SkuCode = "P50",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Violett,
                            ProductColors.Gold

                        }
                    },
                    // Huawei P50 Pro
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "P50 Pro",
                        SkuCode = "P50P",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Violett,
                            ProductColors.Gold

                        }
                    },

                    // Huawei P50 Pocket
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "P50 Pocket",
                        SkuCode = "P50PO",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Gold,
                            ProductColors.Violett

                        }
                    },
                    // Huawei P40
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "P40",
                        SkuCode = "P40",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Grün,
                            ProductColors.Gelb,
                            ProductColors.Gold

                        }
                    },
                    // Huawei P40 Pro
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "P40 Pro",
                        SkuCode = "P40P",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Grün,
                            ProductColors.Gelb,
                            ProductColors.Gold

                        }
                    },
                    // Huawei P40 Pro+
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "P40 Pro+",
                        SkuCode = "P40P+",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Grün,
                            ProductColors.Gelb,
                            ProductColors.Gold

                        }
                    },
                    // Huawei P30
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "P30",
                        SkuCode = "P30",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Grün,
                            ProductColors.Violett,
                            ProductColors.Rot

                        }
                    },
                    // Huawei P30 Pro
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "P30 Pro",
                        SkuCode = "P30P",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Grün,
                            ProductColors.Violett,
                            ProductColors.Rot

                        }
                    },
                    
                    // === MATE-SERIE ===
                    
                    // Huawei Mate 40
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Mate 40",
                        SkuCode = "M40",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Violett,
                            ProductColors.Gold,
                            ProductColors.Grün

                        }
                    },
                    // Huawei Mate 40 Pro
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Mate 40 Pro",
                        SkuCode = "M40P",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Violett,
                            ProductColors.Gold,
                            ProductColors.Grün
                        }
                    },
                    // Huawei Mate 40 Pro+
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Mate 40 Pro+",
                        SkuCode = "M40P+",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Violett,
                            ProductColors.Gold,
                            ProductColors.Grün
                        }
                    },

                    // Huawei Mate X2
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Mate X2",
                        SkuCode = "MX2",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Gold
                        }
                    },
                    // Huawei Mate Xs
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Mate Xs",
                        SkuCode = "MXs",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Gold
                        }
                    },
                    // Huawei Nova 9
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Nova 9",
                        SkuCode = "N9",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Violett,
                            ProductColors.Grün,
                            ProductColors.Gold
                        }
                    },
                    // Huawei Nova 9 Pro
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Nova 9 Pro",
                        SkuCode = "N9P",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Violett,
                            ProductColors.Grün,
                            ProductColors.Gold
                        }
                    },
                    // Huawei Nova 8i
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Nova 8i",
                        SkuCode = "N8i",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Weiß,
                            ProductColors.Violett
                        }
                    },
                    // Huawei Nova 8
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Nova 8",
                        SkuCode = "N8",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Weiß,
                            ProductColors.Violett
                        }
                    },
                    // Huawei Nova 8 SE
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Nova 8 SE",
                        SkuCode = "N8SE",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Weiß,
                            ProductColors.Violett
                        }
                    },
                    
                    // === Y-SERIE ===
                    
                    // Huawei Y9a
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Y9a",
                        SkuCode = "Y9a",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Weiß,
                            ProductColors.Silber
                        }
                    },
                    // Huawei Y7a
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Y7a",
                        SkuCode = "Y7a",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Weiß,
                            ProductColors.Silber
                        }
                    },
                    // Huawei Y6p
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Y6p",
                        SkuCode = "Y6p",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Weiß
                        }
                    },
                    // Huawei Y5p
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Y5p",
                        SkuCode = "Y5p",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Weiß
                        }
                    },

                    // === ENJOY-SERIE ===
                    
                    // Huawei Enjoy 20
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Enjoy 20",
                        SkuCode = "E20",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Weiß,
                            ProductColors.Grün
                        }
                    },
                    // Huawei Enjoy 20 Pro
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Enjoy 20 Pro",
                        SkuCode = "E20P",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Weiß,
                            ProductColors.Grün
                        }
                    },
                    // Huawei Enjoy 20 Plus
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Enjoy 20 Plus",
                        SkuCode = "E20+",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Weiß,
                            ProductColors.Grün
                        }
                    },
                    
                    // === MATE 20/30 ===
                    
                    // Huawei Mate 30
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Mate 30",
                        SkuCode = "M30",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Violett,
                            ProductColors.Grün
                        }
                    },
                    // Huawei Mate 30 Pro
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Mate 30 Pro",
                        SkuCode = "M30P",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Violett,
                            ProductColors.Grün
                        }
                    },
                    // Huawei Mate 20
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Mate 20",
                        SkuCode = "M20",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Violett,
                            ProductColors.Grün,
                            ProductColors.Gold
                        }
                    },
                    // Huawei Mate 20 Pro
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Mate 20 Pro",
                        SkuCode = "M20P",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Violett,
                            ProductColors.Grün,
                            ProductColors.Gold
                        }
                    },
                    // Huawei Mate 20 X
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Mate 20 X",
                        SkuCode = "M20X",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Violett,
                            ProductColors.Grün,
                            ProductColors.Gold
                        }
                    },

                    // === HONOR (Huawei-Sub-Brand) MODELLE ===

                    // P Smart 2021
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "P Smart 2021",
                        SkuCode = "PS2021",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Weiß
                        }
                    },
                    // P Smart Z
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "P Smart Z",
                        SkuCode = "PSZ",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Weiß
                        }
                    },
                    // Honor View 20
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Honor View 20",
                        SkuCode = "HV20",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Weiß,
                            ProductColors.Violett
                        }
                    },

                    // Honor 20
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Honor 20",
                        SkuCode = "H20",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Weiß,
                            ProductColors.Violett
                        }
                    },
                    // Honor 20 Pro
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Honor 20 Pro",
                        SkuCode = "H20P",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Weiß,
                            ProductColors.Violett
                        }
                    },
                    // Honor 9X
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Honor 9X",
                        SkuCode = "H9X",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Weiß
                        }
                    },
                    // Honor 9X Pro
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Honor 9X Pro",
                        SkuCode = "H9XP",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Weiß
                        }
                    },
                    // Y9 Prime (2019)
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Y9 Prime 2019",
                        SkuCode = "Y9P19",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Weiß
                        }
                    },

                    // Y9 (2019)
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Huawei,
                        Name = "Y9 2019",
                        SkuCode = "Y919",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Weiß
                        }
                    },
                    // MatePad Pro
                    new DeviceModel {
                        ProductType = "Tablet",
                        Brand = BrandType.Huawei,
                        Name = "MatePad Pro",
                        SkuCode = "MPPro",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Gold
                        }
                    },
                    // MatePad 11
                    new DeviceModel {
                        ProductType = "Tablet",
                        Brand = BrandType.Huawei,
                        Name = "MatePad 11",
                        SkuCode = "MP11",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Gold
                        }
                    },
                    // MediaPad M6
                    new DeviceModel {
                        ProductType = "Tablet",
                        Brand = BrandType.Huawei,
                        Name = "MediaPad M6",
                        SkuCode = "MPM6",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Weiß
                        }
                    },
                    #endregion

                    #endregion

                    #region "Smartphone - Xiaomi"

                    #region "Mi-Serie (Premium)"

                    // Xiaomi Mi 11
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Xiaomi Mi 11",
                        SkuCode = "Mi11",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Grün,
                            ProductColors.Violett
                        }
                    },
                    // Xiaomi Mi 11 Pro
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Xiaomi Mi 11 Pro",
                        SkuCode = "Mi11P",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Grün,
                            ProductColors.Blau
                        }
                    },
                    // Xiaomi Mi 11 Ultra
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Xiaomi Mi 11 Ultra",
                        SkuCode = "Mi11U",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau
                        }
                    },
                    // Xiaomi Mi 11 Lite
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Xiaomi Mi 11 Lite",
                        SkuCode = "Mi11L",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Grün,
                            ProductColors.Violett
                        }
                    },
                    // Xiaomi Mi 11X
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Xiaomi Mi 11X",
                        SkuCode = "Mi11X",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau
                        }
                    },

                    // Xiaomi Mi 10
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Xiaomi Mi 10",
                        SkuCode = "Mi10",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Grün
                        }
                    },
                    // Xiaomi Mi 10 Pro
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Xiaomi Mi 10 Pro",
                        SkuCode = "Mi10P",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Grün
                        }
                    },
                    // Xiaomi Mi 10 Ultra
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Xiaomi Mi 10 Ultra",
                        SkuCode = "Mi10U",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau
                        }
                    },
                    // Xiaomi Mi 10 Lite
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Xiaomi Mi 10 Lite",
                        SkuCode = "Mi10L",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Grün
                        }
                    },

                    // Xiaomi Mi 10T Serie
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Mi 10T",
                        SkuCode = "Mi10T",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Grün
                        }
                    },
                    // Xiaomi Mi 10T Pro
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Mi 10T Pro",
                        SkuCode = "Mi10TP",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Grün
                        }
                    },
                    // Xiaomi Mi 10T Lite
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Mi 10T Lite",
                        SkuCode = "Mi10TL",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau
                        }
                    },

                    // Xiaomi Mi 9
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Mi 9",
                        SkuCode = "Mi9",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Violett
                        }
                    },
                    // Xiaomi Mi 9 Pro
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Mi 9 Pro",
                        SkuCode = "Mi9P",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau
                        }
                    },
                    // Xiaomi Mi 9 SE
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Mi 9 SE",
                        SkuCode = "Mi9SE",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Rosa
                        }
                    },
                    // Xiaomi Mi 9T
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Mi 9T",
                        SkuCode = "Mi9T",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Rot
                        }
                    },
                    // Xiaomi Mi 9T Pro
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Mi 9T Pro",
                        SkuCode = "Mi9TP",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Rot
                        }
                    },

                    // === REDMI-SERIE (Mittelklasse) ===
                    
                    // Xiaomi Redmi Note 11
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Redmi Note 11",
                        SkuCode = "RN11",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Weiß,
                            ProductColors.Grün
                        }
                    },
                    // Xiaomi Redmi Note 11 Pro
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Redmi Note 11 Pro",
                        SkuCode = "RN11P",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Weiß,
                            ProductColors.Grün
                        }
                    },
                    // Xiaomi Redmi Note 11S
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Redmi Note 11S",
                        SkuCode = "RN11S",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Weiß,
                            ProductColors.Rosa
                        }
                    },
                    // Xiaomi Redmi Note 11T
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Redmi Note 11T",
                        SkuCode = "RN11T",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Weiß,
                            ProductColors.Grün
                        }
                    },

                    // Xiaomi Redmi 11T
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "11T",
                        SkuCode = "11T",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Grün
                        }
                    },
                    // Xiaomi Redmi 11T Pro
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "11T Pro",
                        SkuCode = "11TP",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Grün
                        }
                    },
                    // Redmi Note 10 Serie
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Redmi Note 10",
                        SkuCode = "RN10",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Grün
                        }
                    },
                    // Xiaomi Redmi Note 10 Pro
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Redmi Note 10 Pro",
                        SkuCode = "RN10P",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Grün
                        }
                    },
                    // Xiaomi Redmi Note 10S
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Redmi Note 10S",
                        SkuCode = "RN10S",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Grün
                        }
                    },
                    // Xiaomi Redmi Note 10 5G
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Redmi Note 10 5G",
                        SkuCode = "RN10_5G",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Grün
                        }
                    },
                    // Xiaomi Redmi 9
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Redmi 9",
                        SkuCode = "R9",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Grün
                        }
                    },
                    // Xiaomi Redmi 9T
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Redmi 9T",
                        SkuCode = "R9T",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Grün
                        }
                    },
                    // Xiaomi Redmi 9A
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Redmi 9A",
                        SkuCode = "R9A",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Grün
                        }
                    },
                    // Xiaomi Redmi 9C
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Redmi 9C",
                        SkuCode = "R9C",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Grün
                        }
                    },

                    // Xiaomi Redmi 8
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Redmi 8",
                        SkuCode = "R8",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Grün
                        }
                    },
                    // Xiaomi Redmi 8A
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Redmi 8A",
                        SkuCode = "R8A",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Grün
                        }
                    },

                    // Xiaomi Redmi 7
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Redmi 7",
                        SkuCode = "R7",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Grün
                        }
                    },
                    // Xiaomi Redmi 7A
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Redmi 7A",
                        SkuCode = "R7A",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Grün
                        }
                    },

                    // === POCO-SERIE (Performance) ===
                    
                    // Xiaomi POCO F3
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "POCO F3",
                        SkuCode = "PocoF3",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau
                        }
                    },
                    // Xiaomi POCO X3
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "POCO X3",
                        SkuCode = "PocoX3",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Gold
                        }
                    },
                    // Xiaomi POCO X3 Pro
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "POCO X3 Pro",
                        SkuCode = "PocoX3P",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Gold
                        }
                    },
                    // Xiaomi POCO X3 NFC
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "POCO X3 NFC",
                        SkuCode = "PocoX3N",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Gold
                        }
                    },
                    // Xiaomi POCO M4 Pro
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "POCO M4 Pro",
                        SkuCode = "PocoM4P",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Weiß,
                            ProductColors.Blau,
                            ProductColors.Grün
                        }
                    },
                    // Xiaomi POCO M3
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "POCO M3",
                        SkuCode = "PocoM3",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Gelb
                        }
                    },
                    // Xiaomi POCO M3 Pro
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "POCO M3 Pro",
                        SkuCode = "PocoM3P",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Gelb
                        }
                    },
                    // Xiaomi POCO C3
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "POCO C3",
                        SkuCode = "PocoC3",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Grün
                        }
                    },

                    // Xiaomi POCO C31
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "POCO C31",
                        SkuCode = "PocoC31",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Grün
                        }
                    },

                    // === BLACK SHARK (Gaming) ===
                    
                    // Xiaomi Black Shark 4
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Black Shark 4",
                        SkuCode = "BS4",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Grün
                        }
                    },
                    // Xiaomi Black Shark 4 Pro
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Black Shark 4 Pro",
                        SkuCode = "BS4P",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Grün
                        }
                    },
                    // Xiaomi Black Shark 3
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Black Shark 3",
                        SkuCode = "BS3",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Grün
                        }
                    },
                    // Xiaomi Black Shark 3 Pro
                    new DeviceModel {
                        ProductType = "Smartphone",
                        Brand = BrandType.Xiaomi,
                        Name = "Black Shark 3 Pro",
                        SkuCode = "BS3P",
                        AvailableColors = new List<string>  {
                            ProductColors.Schwarz,
                            ProductColors.Blau,
                            ProductColors.Grün
                        }
                    }
                    #endregion

                    #endregion
                };
        }
    }
}
