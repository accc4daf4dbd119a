/*
 * Describes one motto entry with a required description; the home page shows only Actived entries,
 * in ascending Sort order.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PellaLia.Models
{
    public class MottoDetail
    {
        public int Id { get; set; }
        [Required(ErrorMessage = "You must provide a value for description")]
        public string Description { get; set; }
        public bool Actived { get; set; }
        public int Sort { get; set; }
    }
}
