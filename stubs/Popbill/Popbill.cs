// Stand-in for the Popbill e-tax-invoice client (Popbill.Taxinvoice.TaxinvoiceService and
// Popbill.PopbillException). The service cannot be reached from this build, so every call answers
// as the service does when it refuses a request: it throws PopbillException. It never returns a URL.
using System;

namespace Popbill
{
    /// <summary>The error the service answers with: a numeric code and a message.</summary>
    public class PopbillException : Exception
    {
        public PopbillException(long code, string message) : base(message)
        {
            this.code = code;
        }

        public long code { get; private set; }
    }
}

namespace Popbill.Taxinvoice
{
    /// <summary>Tax invoice service client for one partner (link ID and secret key).</summary>
    public class TaxinvoiceService
    {
        private readonly string _linkID;
        private readonly string _secretKey;

        public TaxinvoiceService(string linkID, string secretKey)
        {
            _linkID = linkID;
            _secretKey = secretKey;
        }

        public bool IsTest { get; set; }
        public bool IPRestrictOnOff { get; set; }
        public bool UseStaticIP { get; set; }
        public bool UseLocalTimeYN { get; set; }

        /// <summary>Address of the page where the company registers its tax certificate.</summary>
        public string GetTaxCertURL(string corpNum, string userID)
        {
            if (string.IsNullOrEmpty(_linkID) || string.IsNullOrEmpty(_secretKey))
                throw new PopbillException(-99999999, "LinkID and SecretKey are required.");
            if (string.IsNullOrEmpty(corpNum))
                throw new PopbillException(-99999999, "CorpNum is required.");
            throw new PopbillException(-99999999, string.Format(
                "The Popbill {0} service cannot be reached from this build; no certificate URL for {1}.",
                IsTest ? "test" : "production", corpNum));
        }
    }
}
