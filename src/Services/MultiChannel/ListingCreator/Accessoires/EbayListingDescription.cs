/*
 * Builds the HTML description for an eBay accessory listing from a stored template.
 * GetListingDescription stores the product and inventory in fields, loads the template, and fills
 * its placeholders with the price, title, both descriptions and an image gallery.
 * ReplaceListingDescription reads those fields, so it only works after they are set.
 */
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services.ModelServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace EigenbelegToolAlpha.Services.MultiChannel.ListingCreator.Accessoires
{
    public class EbayListingDescription
    {

        private Product _product;
        private Inventory _inventory;

        private DBManager _dbManager;
        private ProductImageService _productImageService;
        private EbayHtmlTemplateService _htmlTemplateService;


        public EbayListingDescription()
        {
            this._dbManager = new DBManager();
            this._productImageService = new ProductImageService(this._dbManager);
            this._htmlTemplateService = new EbayHtmlTemplateService(this._dbManager);
        }

        public string GetListingDescription(Product product, Inventory inventory)
        {

            this._product = product;
            this._inventory = inventory;

            string htmlTemplate = this.GetTemplate();

            string accessoriesDescription = this.ReplaceListingDescription(htmlTemplate);

            return accessoriesDescription;

        }

        public string GetTemplate()
        {
            // Always loads the template with id 2, and a null result makes reading HtmlContent
            // throw.
            return this._htmlTemplateService.GetTemplateById(2).HtmlContent;

        }

        private string ReplaceListingDescription(string htmlContent)
        {

            // Only images with a hosting link are used, sorted by Position, so that field sets the
            // gallery order.
            List<Models.Products.ProductImage> images = this._productImageService.GetImagesByProductId(this._product.Id)
            .Where(img => !string.IsNullOrWhiteSpace(img.HostingLink))
            .OrderBy(img => img.Position)
            .ToList();

            StringBuilder galleryHtml = new StringBuilder();

            galleryHtml.Append("<div class='col-12 col-md-6'>");
            galleryHtml.Append("<div class='pro_gallery'>");

            // Dynamische Bilder generieren
            for (int i = 0; i < images.Count; i++)
            {
                // Each image gets a radio input, a thumbnail label and a big image, and only the
                // first input is checked. With three images, the ids run from gallery_image_1 to
                // gallery_image_3.
                string inputId = $"gallery_image_{i + 1}";
                string imageUrl = images[i].HostingLink;

                galleryHtml.Append($@"
                <input name='pro_gallery_switch' id='{inputId}' type='radio' {(i == 0 ? "checked" : "")}>
                <label for='{inputId}'>
                    <div class='pro_gallery_thumbnail'>
                        <img src='{imageUrl}' style='display: inline;'>
                    </div>
                </label>
                <div class='pro_gallery_big_image'>
                    <img src='{imageUrl}' style='display: inline;'>
                </div>");
            }

            galleryHtml.Append("</div></div>");

            // Each Replace hits every occurrence of its token, and a token missing from the
            // template is simply left out.
            return htmlContent
                .Replace("{price}", $"{this._inventory.Price}")
                .Replace("{title}", this._product.Title)
                .Replace("{description}", this.FormatDescription(this._product.ProductDescription))
                .Replace("{shortDescription}", this.FormatDescription(this._product.ProductDescriptionShort))
                .Replace("<!-- DYNAMISCHE_BILDER -->", galleryHtml.ToString());
        }

        private string FormatDescription(string input)
        {
            // Windows line ends are converted first, because replacing \n alone first would leave
            // a stray \r before each <br>. A null description throws here.
            return input.Replace("\r\n", "<br>").Replace("\n", "<br>");
        }

        public string AdaptDirectPurchaseButton(string htmlContent, string offerId)
        {
            // Swaps a fixed item number written in the template for the given offer id, and
            // changes nothing unless that exact text is present.
            return htmlContent.Replace("item=186943822606", $"item={offerId}");
        }
    }
}
