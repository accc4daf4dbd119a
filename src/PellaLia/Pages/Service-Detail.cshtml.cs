/*
 * Shows one service by id plus a list of related active services, newest first. OnGet loads the
 * service, answers 404 when it is missing, attaches its category, and then widens the related list
 * through the category tree. The service itself is always left out of that list, and the list
 * stays null when the service has no category.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using PellaLia.Configurations;
using PellaLia.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PellaLia.Pages
{
    public class ServiceDetailModel : PageModel
    {
        private readonly NNDbContext _context;
        public WebConfig WebConfig;

        /// <summary>
        /// Set from the route id before the lookup, so it is filled even when nothing is found.
        /// </summary>
        public int ServiceId { get; set; }

        public Service Service { get; set; }

        public string[] Images { get; set; }

        public List<Service> RelatedServices { get; set; }

        public ServiceDetailModel(NNDbContext context, IOptions<WebConfig> options)
        {
            _context = context;
            WebConfig = options.Value;
        }

        public async Task<IActionResult> OnGet(int id)
        {
            try
            {
                ServiceId = id;
                // FindAsync returns null for an unknown id, which is answered with 404.
                Service = await _context.Services.FindAsync(id);
                if (Service == null)
                    return NotFound();
                if (Service.CategoryId.HasValue)
                {
                    // The category is fetched by key into the navigation property, and its
                    // ParentId decides which query runs below.
                    Service.Category = await _context.serviceCategories.FindAsync(Service.CategoryId.Value);

                    //là category cha
                    if (!Service.Category.ParentId.HasValue)
                    {
                        // Example: for top-level category 3, services in category 3 or in any
                        // category whose parent is 3 qualify.
                        RelatedServices = await _context.Services.Where(x => x.Actived && x.Id != Service.Id
                        && (x.CategoryId == Service.CategoryId ||
                        (x.Category != null && x.Category.ParentId == Service.CategoryId))).OrderByDescending(x => x.CreatedDate).AsNoTracking().ToListAsync();
                    }
                    //ngược lại là category con
                    else
                    {
                        // Example: for child category 7 under parent 3, services in 7, in 3
                        // itself, or in any child of 3, including the siblings of 7, qualify.
                        RelatedServices = await _context.Services.Where(x => x.Actived && x.Id != Service.Id
                        && (x.CategoryId == Service.CategoryId ||
                        (x.Category != null && x.CategoryId == Service.Category.ParentId) ||
                        (x.Category != null && x.Category.ParentId == Service.Category.ParentId))).OrderByDescending(x => x.CreatedDate).AsNoTracking().ToListAsync();
                    }
                }

                // Images stays null when ImageList is null.
                if (Service.ImageList != null)
                    Images = Service.ImageList;
                return Page();
            }
            catch (Exception)
            {
                // Any other failure renders an empty Service, not an error page. RelatedServices
                // keeps whatever was assigned before the failure, or null.
                Service = new Service();
                return Page();
            }
        }
    }
}
