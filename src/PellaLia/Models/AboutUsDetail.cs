/*
 * Describes one about-us text entry; the home page shows only entries with Actived set, in
 * ascending Sort order.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PellaLia.Models
{
    public class AboutUsDetail
    {
        [Column("id")]
        public int Id { get; set; }
        [Required(ErrorMessage = "You must provide a value for description")]
        [Column("description")]
        public string Description { get; set; }
        public bool Actived { get; set; }
        public int Sort { get; set; }
    }
}
