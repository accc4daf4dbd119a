/*
 * Entity for a service category that can nest. ParentId and Parent point to the category above it,
 * and Childrens holds the categories below it. Sort, Actived and CreatedDate sit beside Name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PellaLia.Models
{
    public class ServiceCategory
    {
        public int Id { get; set; }

        [Required(ErrorMessage = "You must provide a value for Name")]
        public string Name { get; set; }

        [Column("parent_id")]
        public int? ParentId { get; set; }
        
        public ServiceCategory Parent { get; set; }
        public ICollection<ServiceCategory> Childrens { get; set; }
        
        public int Sort { get; set; }
        
        public bool Actived { get; set; }
        
        [Column("created_date")]
        public DateTime CreatedDate { get; set; }
        public string CreatedDateFormatText
        {
            get
            {
                // Shows the day first with a 24-hour time. The slashes follow the current
                // culture's date separator.
                return CreatedDate.ToString("dd/MM/yyyy HH:mm");
            }
        }
    }
}
