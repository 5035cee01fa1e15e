/*
 * Holds a fixed in-memory list of device models and answers lookups against it by model name,
 * ignoring case. GetByName is the one lookup that throws KeyNotFoundException when no name
 * matches. GetSkuCode, SupportsTrueTone and GetScreenSize call it and turn that miss into null or
 * false. GetColorsForModel searches the list itself and returns a German placeholder entry when no
 * colours are stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EigenbelegToolAlpha.Consts.ProductDetails.Models;

namespace EigenbelegToolAlpha.ConstsAndEnums.ProductDetails.Models
{
    public static partial class ModelCatalog
    {
        /// <summary>
        /// The field is readonly but the list is not, so a caller can add or remove entries for
        /// every later lookup. Names should stay unique, because lookups return only the first
        /// entry whose name matches.
        /// </summary>
        public static readonly List<DeviceModel> Models = new List<DeviceModel>
        {
            new GenericDeviceModel("iPhone_14_Pro", "3DNR0ZD/A"),
            new GenericDeviceModel("iPhone_14_Pro_Max", "3DNR3ZD/A"),
            new GenericDeviceModel("iPhone_15", "3DND2ZD/A"),
            new GenericDeviceModel("iPhone_15_Plus", "3DND6ZD/A"),
            new GenericDeviceModel("iPhone_15_Pro", "MGEH4ZD/A", true, 6.1, availableColors: new List<string>() { "Original Titan", "Naturtitan", "Weiß" }),
            new GenericDeviceModel("iPhone_15_Pro_Max", "3D213QL/A", true, 6.7, ModelType.Pro, availableColors: new List<string>() { "Original Titan", "Naturtitan", "Weiß" }),
            new GenericDeviceModel("iPhone_16", "3DNT4ZD/A", true, 6.1, ModelType.Regular,
                availableColors: new List<string>() { "Ultramarin", "Pink", "Schwarz (Matt)", "Weiß (Matt)", "Hellgrün (Matt)" }),
            new GenericDeviceModel("iPhone_16_Plus", "3DNT7ZD/A", true, 6.7, ModelType.Plus,
                availableColors: new List<string>() { "Ultramarin", "Pink", "Schwarz (Matt)", "Weiß (Matt)", "Hellgrün (Matt)" }),
            new GenericDeviceModel("iPhone_16_Pro", "3DNX3ZD/A", true, 6.3, ModelType.Pro,
                availableColors: new List<string>() { "Original Titan", "Naturtitan", "Weiß", "Schwarz" }),
            new GenericDeviceModel("iPhone_16_Pro_Max", "3D2C3ZD/A", true, 6.9, ModelType.Pro,
                availableColors: new List<string>() { "Original Titan", "Naturtitan", "Weiß", "Schwarz" }),
            new GenericDeviceModel("iPad_11", "MD8E4FD/A"),
            new GenericDeviceModel("iPad_12", "3DNX3ZD/A"),
            new GenericDeviceModel("iPad_Air_11", "MUWE3ZD/A", availableColors: new List<string>() { "Space Grau", "Silber"}),
            new GenericDeviceModel("iPad_Air_13", "MUX13ZD/A", availableColors: new List<string>(){ "Space Grau", "Silber" }),
            new GenericDeviceModel("iPad_Mini", "MD8E4FD/A", availableColors: new List<string>(){ "Space Grau", "Silber" }),
            new GenericDeviceModel("iPad_Pro_11", "MUUV3D/A", availableColors: new List<string> { "Space Grau", "Silber" }),
            new GenericDeviceModel("iPad_Pro_13", "MUW63ZD/A", availableColors: new List<string> { "Space Grau", "Silber" }),
            new GenericDeviceModel("OnePlus 12", "SKU123"),
            new GenericDeviceModel("Google Pixel 8", "SKU456")
        };

        public static DeviceModel GetByName(string name)
        {
            // Both sides are lower-cased with the current culture before comparing, so "iphone_15"
            // finds "iPhone_15". A null name throws NullReferenceException here, not
            // KeyNotFoundException, and the wrapper methods below do not catch it.
            return Models.Find(m => m.Name.ToLower() == name.ToLower())
                ?? throw new KeyNotFoundException($"Modell nicht gefunden: {name}");
        }

        public static string GetSkuCode(string name)
        {
            try
            {
                return GetByName(name).SkuCode;
            }
            catch (KeyNotFoundException)
            {
                // An unknown name yields null instead of an exception, so callers must check for
                // it.
                return null;
            }
        }

        public static bool SupportsTrueTone(string name)
        {
            try
            {
                return GetByName(name).SupportsTrueTone;
            }
            catch (KeyNotFoundException)
            {
                // An unknown name gives false, the same answer as a known model that lacks the
                // feature.
                return false;
            }
        }

        public static double? GetScreenSize(string name)
        {
            try
            {
                return GetByName(name).ScreenSizeInInches;
            }
            catch (KeyNotFoundException)
            {
                // Null here means the name matched no entry.
                return null;
            }
        }

        public static List<string> GetColorsForModel(string model)
        {
            // This matches with OrdinalIgnoreCase rather than the culture-based lower-casing in
            // GetByName. A null model compares unequal to every name, so it reaches the
            // placeholder instead of throwing.
            var modelData = Models.FirstOrDefault(m =>
                m.Name.Equals(model, StringComparison.OrdinalIgnoreCase));

            // A missing model, a null colour list and an empty list all get the same placeholder,
            // so the result always has at least one entry. For example, "OnePlus 12" gets only the
            // message.
            if (modelData != null && modelData.AvailableColors != null && modelData.AvailableColors.Any())
            {
                return modelData.AvailableColors;
            }
            else
            {
                return new List<string> { "Es sind keine Farbauswahlmöglichkeiten hinterlegt" };
            }
        }
    }
}
