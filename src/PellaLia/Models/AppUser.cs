/*
 * Holds an application user account: full name, email and password, each required, with the email
 * format-checked by model validation, plus a creation time and an active flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PellaLia.Models
{
    public class AppUser
    {
        [Column("id")]
        public int Id { get; set; }
        [Column("full_name")]
        [Required(ErrorMessage = "Yout must provide a value for full name")]
        public string FullName { get; set; }
        [Required(ErrorMessage = "Yout must provide a value for email")]
        [EmailAddress(ErrorMessage = "You have entered an invalid email-address. Please try again")]
        public string Email { get; set; }
        [Required(ErrorMessage = "You must provide a value for password")]
        public string Password { get; set; }
        [Column("created_date")]
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// Formats CreatedDate as day/month/year then 24-hour time; the slash and colon take the
        /// current culture's date and time separators.
        /// </summary>
        public string CreatedDateFormatText => CreatedDate.ToString("dd/MM/yyyy HH:mm");
        public bool Actived { get; set; }
    }
}
