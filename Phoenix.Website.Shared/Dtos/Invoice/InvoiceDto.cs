/*
 * Summarizes an invoice by a nullable id, issue date, total amount and paid flag.
 */
using System;

namespace Phoenix.Website.Shared.Dtos.Invoice
{
    public class InvoiceDto
    {
        public string? Id { get; set; }
        public DateTime IssueDate { get; set; }
        public decimal TotalAmount { get; set; }
        public bool IsPaid { get; set; }
    }
}
