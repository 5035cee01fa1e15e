/*
 * Reconciles stock for products identified by SKU against BackMarket orders. ReadStockBackMarket
 * asks the user for an Excel file and builds a product list from its listings, with target stock
 * taken from each listing's quantity and actual stock starting at zero. GetBackMarketOrders
 * fetches orders through the API handler. AdjustStockBasedOnOrders subtracts each order line's
 * quantity from the product with the matching SKU and returns the same list.
 */
namespace EigenbelegToolAlpha.Services.Rest
{
    using System;
    using EigenbelegToolAlpha.APIHandler;
    using System.Windows.Forms;
    using EigenbelegToolAlpha.Objects;
    using System.Collections.Generic;
    using System.Linq;
    using EigenbelegToolAlpha.Objects.BackMarketAPI;

    public class InventoryControllingLogic
    {
        /// <summary>
        /// One handler instance, created with this object, serves every order fetch.
        /// </summary>
        BackMarketAPIHandler BackMarketAPIHandlerNew = new BackMarketAPIHandler();
        /// <summary>
        /// The form is only used here for its Excel-reading method; it is created but never shown
        /// by this class.
        /// </summary>
        DoNotDeleteOldListingManagementForm listing = new DoNotDeleteOldListingManagementForm();
        /// <summary>
        /// GetsBackMarket orders.
        /// </summary>
        public List<BackMarketOrder> GetBackMarketOrders()
        {
            // The state value 1 is passed to the handler unchanged, and its list is returned as
            // is.
            return this.BackMarketAPIHandlerNew.GetAllOrdersByState(1);
        }

        /// <summary>
        /// Adjusts the stock of the inventory products based on the given list of BackMarket orders.
        /// </summary>
        /// <param name="orders">The list of BackMarket orders.</param>
        /// <param name="inventoryProducts">The list of inventory products.</param>
        public List<InventoryProduct> AdjustStockBasedOnOrders(List<BackMarketOrder> orders, List<InventoryProduct> inventoryProducts)
        {
            foreach (var order in orders)
            {
                foreach (var orderLine in order.Orderlines)
                {
                    // Only the first product with a matching SKU is changed, so if two entries
                    // share a SKU the second is never decremented.
                    var product = inventoryProducts.FirstOrDefault(p => p.SKU == orderLine.SKU);
                    if (product != null)
                    {
                        // Nothing stops the value going below zero: starting from 0, lines of 2
                        // and 1 for the same SKU leave -3.
                        product.ActualStock -= orderLine.Quantity;
                        Console.WriteLine($"Bestand für {product.SKU} angepasst: {product.ActualStock}");
                    }
                    else
                    {
                        // An unknown SKU shows a blocking message per order line and processing
                        // continues with the next line; no product is added.
                        MessageBox.Show($"Produkt mit SKU {orderLine.SKU} nicht im Inventar gefunden.");
                    }
                }
            }
            // This is the caller's list, modified in place, not a copy.
            return inventoryProducts;
        }

        /// <summary>
        /// Builds the product list from a file the user picks; the dialog must run on a UI thread.
        /// </summary>
        public List<InventoryProduct> ReadStockBackMarket()
        {
            List<InventoryProduct> inventoryProducts = new List<InventoryProduct>();
            OpenFileDialog FileOpenanden = new OpenFileDialog();
            FileOpenanden.Title = "BackMarket Datei";
            // Cancelling the dialog returns an empty list rather than null.
            if (FileOpenanden.ShowDialog() != DialogResult.OK)
            {
                return inventoryProducts;
            }
            var existingListings = this.listing.ReadExistingListingsFromExcel(FileOpenanden.FileName);

            foreach (var item in existingListings)
            {
                // Actual stock starts at 0, so after adjustment it holds only the negated ordered
                // quantities.
                inventoryProducts.Add(new InventoryProduct
                {
                    SKU = item.SKU,
                    TargetStock = item.Quantity,
                    ActualStock = 0
                });
            }
            return inventoryProducts;
        }

    }
}
