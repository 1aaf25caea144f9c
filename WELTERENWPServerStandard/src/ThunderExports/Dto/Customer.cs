/*
 * Defines the customer DTO with its nested addresses and phone numbers.
 */
using System;
using System.Collections.Generic;

namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class Customer
    {
        /// <summary>
        /// Both lists start empty, so they are never null on a new Customer unless reassigned.
        /// </summary>
        public Customer()
        {
            Addresses = new List<Address>();
            Phones = new List<Phone>();
        }

        public DateTime CreateDate { get; set; }
        public string StudentAccount { get; set; }
        public string Salutation { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Alias { get; set; }
        public string Email { get; set; }
        public bool CanRent { get; set; }
        public string Number { get; set; }
        public string GovernmentIdNumber { get; set; }
        public string IssuingAgency { get; set; }
        /// <summary>
        /// BirthDate is optional, while CreateDate always holds a value.
        /// </summary>
        public DateTime? BirthDate { get; set; }
        public bool IsDelete { get; set; }
        public string BadCheckNumber { get; set; }
        public List<Address> Addresses { get; set; }
        public List<Phone> Phones { get; set; }
    }

    /// <summary>
    /// An Address carries CustomerNumber as well as being nested in a Customer, so it can be
    /// handled apart from its parent. UniqueId is a Guid key.
    /// </summary>
    public class Address
    {
        public string CustomerNumber { get; set; }
        public string Description { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string StateAbbr { get; set; }
        public Guid UniqueId { get; set; }
        /// <summary>
        /// IsDefault is a plain per-row flag, and nothing here stops one customer from having
        /// several defaults.
        /// </summary>
        public bool IsDefault { get; set; }
    }
    public class Phone
    {
        public string CustomerNumber { get; set; }
        public string Number { get; set; }
        public string Extension { get; set; }
        public Guid UniqueId { get; set; }
        public bool IsDefault { get; set; }
    }
}
