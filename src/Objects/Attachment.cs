/*
 * A named attachment link together with a date.
 */
using System;

namespace EigenbelegToolAlpha.Objects
{
    public class Attachment
    {
        public string Name { get; set; }
        public string Link { get; set; }
        public DateTime Date { get; set; }
    }
}
