/*
 * A flat list of model names served through the brand/model lookup for the smartphone product
 * type.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums.ProductDetails.Models
{
    public class HuaweiPhoneCatalog
    {
        /// <summary>
        /// The inline group comments are not part of the data; callers get one ungrouped array in
        /// listed order. It is the same shared instance each time, so editing an element changes it
        /// for every caller.
        /// </summary>
        public static string[] possibleValues = new string[] 
        {
            //Flaggschiffe
            "Huawei P50",
            "Huawei P50 Pro",
            "Huawei P50 Pocket",
            "Huawei P40",
            "Huawei P40 Pro",
            "Huawei P40 Pro+",
            "Huawei P30",
            "Huawei P30 Pro",
            "Huawei Mate 40",
            "Huawei Mate 40 Pro",
            "Huawei Mate 40 Pro+",
            "Huawei Mate X2",
            "Huawei Mate Xs",
            
            //Nova Serie (Mittelklasse & Technikfokus)
            "Huawei Nova 9",
            "Huawei Nova 9 Pro",
            "Huawei Nova 8i",
            "Huawei Nova 8",
            "Huawei Nova 8 SE",
            
            //Low Budget & Alltag
            "Huawei Y9a",
            "Huawei Y7a",
            "Huawei Y6p",
            "Huawei Y5p",
            "Huawei Enjoy 20",
            "Huawei Enjoy 20 Pro",
            "Huawei Enjoy 20 Plus",
            
            //Weitere gängige Huawei-Modelle
            "Huawei Mate 30",
            "Huawei Mate 30 Pro",
            "Huawei Mate 20",
            "Huawei Mate 20 Pro",
            "Huawei Mate 20 X",
            "Huawei P Smart 2021",
            "Huawei P Smart Z",
            
            //Honor, Tablets & Spezialmodelle
            "Huawei Honor View 20",
            "Huawei Honor 20",
            "Huawei Honor 20 Pro",
            "Huawei Honor 9X",
            "Huawei Honor 9X Pro",
            "Huawei Y9 Prime 2019",
            "Huawei Y9 2019",
            "Huawei MatePad Pro",
            "Huawei MatePad 11",
            "Huawei MediaPad M6",
        };
    }
}
