/*
 * Fills the bestseller area of a product's eBay offer description with up to four randomly chosen
 * other products from the same category. Execute stores the product in _product, and
 * SetBestsellerProducts picks the companions into bestsellerProducts. EbayAction then reads the
 * current offer by EAN, rebuilds its description through ReplaceBestsellerSection and writes it
 * back with UpdateOffer. Both fields are shared state between these steps, so the private methods
 * depend on Execute calling them in this order.
 */
using EigenbelegToolAlpha.APIHandler.Ebay;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services.ModelServices;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

namespace EigenbelegToolAlpha.Services.MultiChannel.ListingCreator.Accessoires
{
    internal class EbayBestsellerAdaptions
    {
        private DBManager _dbManager;
        private InventoryService _inventoryService;
        private ProductImageService _productImageService;
        private ProductService _productService;
        private EbayApiHandler _ebayApiHandler;

        private List<Product> bestsellerProducts;
        private Product _product;

        public EbayBestsellerAdaptions()
        {
            this._dbManager = new DBManager();
            this._inventoryService = new InventoryService(this._dbManager);
            this._productService = new ProductService(this._dbManager);
            this._productImageService = new ProductImageService(this._dbManager);
            this._ebayApiHandler = new EbayApiHandler();
        }

        /// <summary>
        /// Runs Execute once per stored product, and each run reloads the whole product list and
        /// makes its own eBay calls.
        /// </summary>
        public void AdaptAllAccessoires()
        {
            List<Product> products = this._productService.GetProductList();

            foreach (Product product in products)
            {
                this.Execute(product);
            }
        }
        public void Execute(Product product)
        {
            this._product = product;

            this.SetBestsellerProducts();

            this.EbayAction();
        }

        private void EbayAction()
        {
            // The product's EAN serves as the eBay SKU, and a product without an offer is skipped
            // without changes.
            EbayOffer currentOffer = this._ebayApiHandler.GetOfferBySKU(this._product.EAN).Data;
            if (currentOffer == null)
            {
                return;
            }
            string original = currentOffer.listingDescription;

            string modifiedA = ReplaceBestsellerSection(original);
            // The offer is written back even when the description lacks the placeholder, in which
            // case Replace returns the text unchanged.
            this._ebayApiHandler.UpdateOffer(this._product.EAN, modifiedA);
        }
        private void SetBestsellerProducts()
        {
            // Lade alle Produkte
            var allProducts = this._productService.GetProductList();

            // Filtere Produkte, die nicht `this._product` sind
            var filteredProducts = allProducts.Where(p => p.Category == _product.Category && p.Id != this._product.Id);

            // Zufällig sortieren und die ersten 4 auswählen
            var randomProducts = filteredProducts.OrderBy(x => Guid.NewGuid()).Take(4).ToList();

            // Sorting by Guid.NewGuid shuffles the candidates, so each call draws a fresh set. A
            // category with fewer than four other products yields all of them, and an empty one
            // yields none.
            this.bestsellerProducts = randomProducts;
        }

        private string ReplaceBestsellerSection(string htmlContent)
        {
            StringBuilder bestsellerHtml = new StringBuilder();

            // Candidates without inventory, or whose eBay offer or listing is missing, are left
            // out, so fewer than four blocks can appear.
            foreach (var product in bestsellerProducts)
            {
                Inventory inventory = this._inventoryService.GetInventoryBySKU(product.EAN);

                if (inventory != null) {

                    EbayOffer offer = this._ebayApiHandler.GetOfferBySKU(product.EAN).Data;
                    if (offer == null || offer.Listing == null)
                    {
                        continue;
                    }

                    string offerLink = @"https://www.ebay.de/itm/" + offer.Listing.listingId;

                    // The thumbnail is the hosted image with the lowest Position, with a fixed
                    // placeholder image as the fallback when no image has a link.
                    string img1Url = this._productImageService.GetImagesByProductId(product.Id)
                    .Where(img => !string.IsNullOrWhiteSpace(img.HostingLink))
                    .OrderBy(img => img.Position)
                    .ToList()
                    .FirstOrDefault()?.HostingLink ?? "https://via.placeholder.com/250";

                    bestsellerHtml.Append($@"
            <div class='col-12 col-md-3'>
                <div class='bestseller_block'>
                    <h4 class='_name' style='color: #000000'>{product.Title}</h4>
                    <p style='text-align:center;'>
                        <a href='{offerLink}' target='_blank'>
                            <img alt='' src='{img1Url}' style='height: 250px; width: 250px; display: inline;' />
                        </a>
                    </p>
                    <p style='text-align:center; color: #000000; font-family: lucida sans unicode, lucida grande, sans-serif;'>
                        {inventory.Price}€ inkl. MwSt.
                    </p>
                </div>
            </div>");
                }
            }

            // Only the exact marker comment is replaced, and every occurrence of it gets the same
            // block list.
            return htmlContent.Replace("<!-- DYNAMISCHE_BESTSELLER -->", bestsellerHtml.ToString());
        }

    }
}
