/*
 * Lists active users for signed-in admins, newest CreatedDate first, as the model of the Index
 * view.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using PellaLia.Models;
using System.Linq;
using System.Threading.Tasks;

namespace PellaLia.Areas.Admin.Controllers
{
    [Area("Admin"), Authorize]
    public class UserController : Controller
    {
        private readonly NNDbContext _context;
        public UserController(NNDbContext context)
        {
            _context = context;
        }

        public async Task<IActionResult> Index()
        {
            // This query has no AsNoTracking, so the context keeps the loaded users attached.
            var users = await _context.Users.Where(x => x.Actived)
                .OrderByDescending(x => x.CreatedDate)
                .ToListAsync();
            return View(users);
        }
    }
}
