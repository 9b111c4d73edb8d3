/*
 * Holds one commission recipient: customer ID, display name, rate as fraction and resulting
 * amount.
 */
using System;

namespace EasyFirma.Forms
{
    /// <summary>
    /// Empfänger einer Provision mit Provisionssatz und Betrag
    /// </summary>
    internal class ProvisionViewItem
    {
        public Guid? KundenId { get; set; }

        public string Name { get; set; }
        public decimal? Provision { get; set; }
        public decimal? Betrag { get; set; }

    }
}
