/*
 * Picks a label printer by the name in the first command-line argument and hands it the remaining
 * arguments as its texts; each label takes a fixed number of texts by position.
 */
using System;
using System.Linq;

namespace EigenbelegToolAlpha.Services.Printing.Labels
{
    /// <summary>
    /// Start of the label prints from the command line (job Etikett): the label's name, then its texts.
    /// </summary>
    public static class LabelJob
    {
        public static void Print(string[] args)
        {
            // A missing argument at any position the chosen label needs raises
            // IndexOutOfRangeException.
            switch (args[0])
            {
                case "AwaitingSparePart": LabelAwaitingSparePart.Print(args[1]); break;
                case "B2BSparePartReturn": LabelB2BSparePartReturn.Print(args[1]); break;
                case "BackcoverAwaitingFurtherFix": LabelBackcoverAwaitingFurtherFix.Print(args[1], args[2]); break;
                case "DisplayTemplate": LabelDisplayTemplate.Print(args[1]); break;
                // The optional fourth argument is parsed as a bool ("true" or "false", case
                // ignored); when absent, false is passed.
                case "GoodsAssignment": LabelGoodsAssignment.Print(args[1], args[2], args.Length > 3 && bool.Parse(args[3])); break;
                case "ArrivalScanNotFound": LabelWorkflowArrivalScanNotFound.Print(args[1]); break;
                // Loads every return and takes the one whose Id equals the second argument; an
                // unknown id makes First throw.
                case "Return": LabelReturn.Print(new ReturnService(new DBManager()).GetAllReturnsAsList(null, null).First(r => r.Id == int.Parse(args[1]))); break;
                // Unknown names throw, listing the accepted ones in the message.
                default: throw new ArgumentException("Unbekanntes Etikett: " + args[0] + ". Etiketten: AwaitingSparePart, B2BSparePartReturn, BackcoverAwaitingFurtherFix, DisplayTemplate, GoodsAssignment, ArrivalScanNotFound, Return");
            }
        }
    }
}
