/*
 * Site information entity holding the motto and about-us titles, map coordinates, address and page
 * meta tags. Its fields map to snake_case columns.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace PellaLia.Models
{
    public class WebInfomation
    {

        public int Id { get; set; }

        [Column("motto_title")]
        public string MottoTitle { get; set; }

        [Column("motto_description")]
        public string MottoDescription { get; set; }

        [Column("about_us_title")]
        public string AboutUsTitle { get; set; }

        [Column("map_lat")]
        public double Lat { get; set; }
        [Column("map_lng")]
        public double Lng { get; set; }

        public string Address { get; set; }

        [Column("meta_title")]
        public string MetaTitle { get; set; }
        [Column("meta_keyword")]
        public string MetaKeyword { get; set; }
        [Column("meta_description")]
        public string MetaDescription { get; set; }

        /// <summary>
        /// Turns markers in the title into HTML: "[text]" becomes a span with class can, and
        /// "*(text)*" becomes a span with class i-character. For example, "We [build] *(x)*" gives
        /// "We &lt;span class='can'&gt;build&lt;/span&gt; &lt;span
        /// class='i-character'&gt;x&lt;/span&gt;". It throws if MottoTitle is null.
        /// </summary>
        public void SetMottoTitle()
        {
            MottoTitle = MottoTitle.Replace("[", "<span class='can'>")
                .Replace("]", "</span>")
                .Replace("*(", "<span class='i-character'>")
                .Replace(")*", "</span>");
        }
    }
}
