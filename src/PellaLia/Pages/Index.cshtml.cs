/*
 * Loads everything the home page renders: the single site-information record, the active entries
 * of each content table in Sort order, and the top-level service categories with their active
 * children. The constructor keeps the database context and the configured WebConfig; OnGet runs
 * the queries one after another.
 */
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using PellaLia.Configurations;
using PellaLia.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PellaLia.Pages
{
    public class IndexModel : PageModel
    {
        public WebConfig WebConfig;

        public WebInfomation WebInfomation { get; set; }

        public List<AboutUsDetail> AboutUsDetails { get; set; }

        public List<MottoDetail> MottoDetails { get; set; }

        public List<Commitment> Commitments { get; set; }

        public List<Service> Services { get; set; }

        public List<ServiceCategory> ServiceCategories { get; set; }

        private readonly NNDbContext _context;

        public IndexModel(NNDbContext context, IOptions<WebConfig> options)
        {
            _context = context;
            WebConfig = options.Value;
        }

        public async Task OnGet()
        {
            // SingleOrDefaultAsync gives null when the table is empty and throws if it holds more
            // than one row.
            WebInfomation = await _context.WebInfomations.SingleOrDefaultAsync();
            WebInfomation.SetMottoTitle();
            // Only Actived rows are read, ascending by Sort, with AsNoTracking since nothing here
            // is saved.
            AboutUsDetails = await _context.AboutUsDetails.Where(x => x.Actived).OrderBy(x => x.Sort).AsNoTracking().ToListAsync();
            MottoDetails = await _context.MottoDetails.Where(x => x.Actived).OrderBy(x => x.Sort).AsNoTracking().ToListAsync();
            Commitments = await _context.Commitments.Where(x => x.Actived).OrderBy(x => x.Sort).AsNoTracking().ToListAsync();
            Services = await _context.Services.Where(x => x.Actived).OrderBy(x => x.Sort).AsNoTracking().ToListAsync();
            // Only categories without a ParentId are loaded, each rebuilt with its Actived
            // children sorted by Sort in Childrens, so the page sees one level of nesting.
            ServiceCategories = await _context.serviceCategories.Where(x => x.Actived && x.ParentId == null).Select(x=> new ServiceCategory
            {
                Id = x.Id,
                Name = x.Name,
                Sort = x.Sort,
                Actived = x.Actived,
                CreatedDate = x.CreatedDate,
                Childrens = x.Childrens.Where(x => x.Actived).OrderBy(x => x.Sort).ToList(),

            }).OrderBy(x => x.Sort).AsNoTracking().ToListAsync();
        }
    }
}
