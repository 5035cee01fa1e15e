/*
 * Plain data holders for an organization and its bank accounts, filled by Newtonsoft.Json from the
 * "organization" object with a snake_case resolver, so LegalName matches legal_name.
 */
using System;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Objects.QontoAPI
{
    public class QontoOrganization
    {
        public string Id { get; set; }
        public string Slug { get; set; }
        public string LegalName { get; set; }
        public string LegalNumber { get; set; }
        public string LegalSector { get; set; }
        /// <summary>
        /// Nullable, so a JSON null stays null here, while a null for ContractSignedAt would fail
        /// deserialization.
        /// </summary>
        public DateTime? LegalRegistrationDate { get; set; }
        public string LegalAddress { get; set; }
        public string LegalForm { get; set; }
        public string LegalCountry { get; set; }
        public decimal LegalShareCapital { get; set; }
        public string Locale { get; set; }
        public DateTime ContractSignedAt { get; set; }
        /// <summary>
        /// GetAllTransactions loops over this list, so a null list there throws.
        /// </summary>
        public List<QontoBankAccount> BankAccounts { get; set; }
    }


    public class QontoBankAccount
    {
        public string Slug { get; set; }
        /// <summary>
        /// Each account's IBAN becomes the iban query value for its transaction pages.
        /// </summary>
        public string Iban { get; set; }
        public string Bic { get; set; }
        public string Currency { get; set; }
        public decimal Balance { get; set; }
        public decimal AuthorizedBalance { get; set; }
        public string Name { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string Status { get; set; }
        public bool Main { get; set; }
    }
}
