/*
 * Serves two admin pages built from site content in the database. Index passes active motto detail
 * rows, sorted by Sort, as JSON in ViewBag.details, marks "motto" as the active menu entry, and
 * uses the site information row as the model. Address shows the same site information row.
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
    public class MottoController : Controller
    {
        public NNDbContext _context;
        public MottoController(NNDbContext context)
        {
            _context = context;
        }

        public async Task<IActionResult> Index()
        {
            var details = await _context.MottoDetails.Where(x => x.Actived)
                .OrderBy(x => x.Sort)
                .AsNoTracking()
                .ToListAsync();
            ViewBag.details = JsonConvert.SerializeObject(details);

            // SingleAsync throws unless exactly one row exists.
            var web_info = await _context.WebInfomations.SingleAsync();
            ViewBag.active = "motto";

            return View(web_info);
        }

        [Route("admin/address")]
        public async Task<IActionResult> Address()
        {
            // When the table is empty, SingleOrDefaultAsync returns null, so the view can get a
            // null model. More than one row still throws.
            var web_info = await _context.WebInfomations.SingleOrDefaultAsync();
            return View(web_info);
        }
    }
}
