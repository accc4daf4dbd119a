/*
 * Holds login form input: an email, which is required and format-checked, and a required password,
 * each failing validation with its own message.
 */
using System.ComponentModel.DataAnnotations;

namespace PellaLia.Models
{
    public class LoginModel
    {
        [Required(ErrorMessage = "You must provide a value for Email")]
        [EmailAddress(ErrorMessage = "Invalid email address")]
        public string Email { get; set; }
        [Required(ErrorMessage = "You must provide a value for Password")]
        public string Password { get; set; }
    }
}
