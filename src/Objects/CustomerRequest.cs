/*
 * Holds one customer request: contact details, the requested service, a PIN and its creation time.
 * All are plain settable properties with no checks.
 */
using System;

namespace EigenbelegToolAlpha.Objects
{
    public class CustomerRequest
    {
        public string Name { get; set; }
        public string Street { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string EMail { get; set; }
        public string Phone { get; set; }
        public string Service { get; set; }
        public string PIN { get; set; }
        public DateTime DateCreated { get; set; }
    }
}
