/*
 * Holds a contact form submission: email, full name, mobile and message are required and the email
 * is format-checked, while company is optional; a creation time and an active flag are kept
 * alongside.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PellaLia.Models
{
    public class Contact
    {
        public int Id { get; set; }
        [Required(ErrorMessage = "You must provide a value for email")]
        [EmailAddress(ErrorMessage = "You have entered an invalid email-address. Please try again")]
        public string Email { get; set; }
        [Required(ErrorMessage = "You must provide a value for full name")]
        [Column("full_name")]
        public string FullName { get; set; }
        [Required(ErrorMessage = "You must provide a value for mobile")]
        public string Mobile { get; set; }
        public string Company { get; set; }
        [Required(ErrorMessage = "You must provide a value for message")]
        public string Message { get; set; }

        [Column("created_date")]
        public DateTime CreatedDate { get; set; }

        public bool Actived { get; set; }
        /// <summary>
        /// Renders CreatedDate as dd/MM/yyyy HH:mm, with the slash and colon taken from the current
        /// culture's date and time separators.
        /// </summary>
        public string CreatedDateFormatText => CreatedDate.ToString("dd/MM/yyyy HH:mm");
    }
}
