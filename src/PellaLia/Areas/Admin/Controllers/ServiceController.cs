/*
 * Admin pages for services. Index loads active services ordered by Sort, without change tracking,
 * as the view model. Add renders the edit form with the requested Id in ViewBag.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using PellaLia.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PellaLia.Areas.Admin.Controllers
{
    [Area("Admin"), Authorize]
    public class ServiceController : Controller
    {
        public NNDbContext _context;
        public ServiceController(NNDbContext context)
        {
            _context = context;
        }

        public async Task<IActionResult> Index()
        {
            List<Service> serviceList = await _context.Services.Where(x => x.Actived)
                .OrderBy(x => x.Sort)
                .AsNoTracking()
                .ToListAsync();            

            return View(serviceList);
        }

        /// <summary>
        /// When Id is left out of the request it becomes 0, so the view sees 0 in that case.
        /// </summary>
        public IActionResult Add(int? Id = 0)
        {
            ViewBag.Id = Id;
            return View();
        }
    }
}
