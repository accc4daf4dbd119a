/*
 * Renders the admin About Us page for signed-in users. Active about-us detail rows, ordered by
 * Sort and read without tracking, go to the view as a JSON string in ViewBag.details. The single
 * site information row is the view model.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using PellaLia.Models;
using System.Linq;
using System.Threading.Tasks;

namespace PellaLia.Areas.Admin.Controllers
{
    [Area("Admin"), Authorize]
    public class AboutUsController : Controller
    {
        public NNDbContext _context;
        public AboutUsController(NNDbContext context)
        {
            _context = context;
        }

        public async Task<IActionResult> Index()
        {
            var details = await _context.AboutUsDetails.Where(x => x.Actived)
                .OrderBy(x => x.Sort)
                .AsNoTracking()
                .ToListAsync();
            ViewBag.details = JsonConvert.SerializeObject(details);

            // SingleAsync throws unless the table holds exactly one row.
            var web_info = await _context.WebInfomations.SingleAsync();
            return View(web_info);
        }
    }
}
