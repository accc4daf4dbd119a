/*
 * Entity for a service item, with snake_case column names set where they differ. Alias derives a
 * URL slug from Title, and CreatedDateFormatText formats the creation time. ImageList splits the
 * comma-separated Images string. AvatarImage and Files are IFormFile properties for files posted
 * from a form.
 */
using Microsoft.AspNetCore.Http;
using PellaLia.Extendsions;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PellaLia.Models
{
    public class Service
    {
        public int Id { get; set; }

        [Required(ErrorMessage = "You must provide a value for Title")]
        public string Title { get; set; }

        [Column("meta_keyword")]
        public string MetaKeyword { get; set; }

        [Column("meta_description")]
        public string MetaDescription { get; set; }

        /// <summary>
        /// A null Title gives the fixed slug "service" instead of being passed to
        /// StringHelper.Alias, which would throw on null.
        /// </summary>
        public string Alias => Title == null ? "service" : StringHelper.Alias(Title);

        [Column("category_id")]
        public int? CategoryId { get; set; }
        public ServiceCategory Category { get; set; }

        public string Description { get; set; }

        [Column("image_url")]
        public string ImageUrl { get; set; }

        [Column("created_date")]
        public DateTime CreatedDate { get; set; }
        public string CreatedDateFormatText
        {
            get
            {
                // Shows the day first with a 24-hour time. Each "/" follows the current culture's
                // date separator.
                return CreatedDate.ToString("dd/MM/yyyy HH:mm");
            }
        }

        public int Sort { get; set; }

        public bool Actived { get; set; }

        public string Avatar { get; set; }
        public string Images { get; set; }

        [Column("popup_title")]
        public string PopupTitle { get; set; }

        [Column("popup_description")]
        public string PopupDescription { get; set; }

        public string Location { get; set; }
        public string Client { get; set; }
        public string Date { get; set; }

        public string[] ImageList
        {
            get
            {
                // Returns null rather than an empty array when Images is null. An empty Images
                // string gives one empty entry, and "a.jpg,b.jpg" gives two.
                if (Images == null)
                {
                    return null;
                }

                return Images.Split(",");
            }
        }

        public IFormFile AvatarImage { get; set; }
        public List<IFormFile> Files { get; set; }

    }
}
