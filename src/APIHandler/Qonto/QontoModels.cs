/*
 * Holds Qonto banking data read from JSON with Newtonsoft. A QontoOrganization contains its list
 * of QontoBankAccount, and a QontoTransaction carries amounts, dates, attachment and label ids,
 * plus a list of QontoLabel objects. Properties with a JsonProperty attribute bind to snake_case
 * keys. Under default settings the rest bind only to keys that equal their C# name, ignoring case.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.APIHandler.Qonto
{
    public class QontoTransaction
    {
        /// <summary>
        /// Sits above the block of Qonto fields. When the JSON has no OwnId key it stays 0 after
        /// deserialization, so any value has to be set by the program.
        /// </summary>
        public int OwnId { get; set; }
        // Actual Qonto Transaction Callable fields
        [JsonProperty("transaction_id")]
        public string TransactionId { get; set; }
        /// <summary>
        /// Amounts come in two forms. A float rounds, because 0.1 has no exact float value, while
        /// the Cents integers are exact whole cents: 12.34 is 1234 in AmountCents.
        /// </summary>
        public float Amount { get; set; }
        public int AmountCents { get; set; }
        /// <summary>
        /// Initializers run before deserialization, so "EUR" stays only when the JSON has no
        /// currency key. A key that is present with null overwrites it with null.
        /// </summary>
        public string Currency { get; set; } = "EUR";
        public float? SettledBalance { get; set; }
        /// <summary>
        /// Unlike the other nullable amounts this one starts at 0. A missing key therefore gives 0,
        /// while an explicit JSON null gives null.
        /// </summary>
        public int? SettledBalanceCents { get; set; } = 0;
        public List<string> AttachmentIds { get; set; }
        public float? LocalAmount { get; set; }
        public int? LocalAmountCents { get; set; }
        public string Side { get; set; }
        public string OperationType { get; set; }
        public string LocalCurrency { get; set; }
        public string Label { get; set; }
        /// <summary>
        /// These DateTime fields are not nullable. A missing key leaves DateTime.MinValue, and a
        /// JSON null makes Newtonsoft throw instead of setting a value.
        /// </summary>
        [JsonProperty("settled_at")]
        public DateTime SettledAt { get; set; }
        [JsonProperty("emitted_at")]
        public DateTime EmittedAt { get; set; }
        [JsonProperty("updated_at")]
        public DateTime UpdatedAt { get; set; }
        public string Status { get; set; }
        public string Note { get; set; }
        public string Reference { get; set; }
        public float? VatAmount { get; set; }
        public int? VatAmountCents { get; set; }
        public float? VatRate { get; set; }
        public string InitiatorId { get; set; }
        public List<string> LabelIds { get; set; }
        public bool AttachmentLost { get; set; }
        public bool AttachmentRequired { get; set; }
        public string CardLastDigits { get; set; }
        public string Category { get; set; }
        public string SubjectType { get; set; }
        public string BankAccountId { get; set; }
        public bool IsExternalTransaction { get; set; }
        /// <summary>
        /// Each QontoLabel in this list has its own QontoTransactionId field, which can tie it back
        /// to this TransactionId when labels are handled apart from their transaction.
        /// </summary>
        public List<QontoLabel> Labels { get; set; }
    }

    public class QontoLabel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string ParentId { get; set; }
        public string QontoTransactionId { get; set; }
    }

    public class QontoBankAccount
    {
        public string Slug { get; set; }
        public string Iban { get; set; }
        public string Bic { get; set; }
        public string Currency { get; set; }
        /// <summary>
        /// Balances are decimal, so unlike the float transaction amounts they keep cents exactly.
        /// Their cents counterparts are uint and cannot hold a negative balance.
        /// </summary>
        public decimal Balance { get; set; }
        [JsonProperty("balance_cents")]
        public uint BalanceCents { get; set; }
        [JsonProperty("authorized_balance")]
        public decimal AuthorizedBalance { get; set; }
        [JsonProperty("authorized_balance_cents")]
        public uint AuthorizedBalanceCents { get; set; }
        public string Name { get; set; }
        [JsonProperty("updated_at")]
        public DateTime UpdatedAt { get; set; }
        public string Status { get; set; }
        public bool Main { get; set; }
    }

    public class QontoOrganization
    {
        public string Id { get; set; }
        public string Slug { get; set; }
        [JsonProperty("legal_name")]
        public string LegalName { get; set; }
        [JsonProperty("legal_number")]
        public string LegalNumber { get; set; }
        [JsonProperty("legal_sector")]
        public string LegalSector { get; set; }
        [JsonProperty("legal_registration_date")]
        public DateTime? LegalRegistrationDate { get; set; }
        [JsonProperty("legal_address")]
        public string LegalAddress { get; set; }
        [JsonProperty("legal_form")]
        public string LegalForm { get; set; }
        [JsonProperty("legal_country")]
        public string LegalCountry { get; set; }
        [JsonProperty("legal_share_capital")]
        public decimal LegalShareCapital { get; set; }
        public string Locale { get; set; }
        [JsonProperty("contract_signed_at")]
        public DateTime ContractSignedAt { get; set; }
        [JsonProperty("bank_accounts")]
        public List<QontoBankAccount> BankAccounts { get; set; }
    }

}
