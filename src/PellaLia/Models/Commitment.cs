/*
 * Describes one commitment entry: a required description, three text lines, a highlight line
 * value, an image, a sort key and an active flag, mapped to snake_case columns where marked.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PellaLia.Models
{
    public class Commitment
    {
        [Column("id")]
        public int Id { get; set; }
        [Required(ErrorMessage = "You must provide a value for description")]
        [Column("description")]
        public string Description { get; set; }
        public string Line1 { get; set; }
        public string Line2 { get; set; }
        public string Line3 { get; set; }
        [Column("hightlight_line")]
        public int? HightLightLine { get; set; }
        [Column("created_date")]
        public DateTime CreatedDate { get; set; }
        [Column("Image")]
        public string Image { get; set; }
        public int Sort { get; set; }
        public bool Actived { get; set; }
    }
}
