/*
 * Serves the admin commitment page to signed-in users and renders its view without a model or any
 * ViewBag data.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using PellaLia.Models;

namespace PellaLia.Areas.Admin.Controllers
{
    [Area("Admin"), Authorize]
    public class CommitmentController : Controller
    {
        public NNDbContext _context;
        public CommitmentController(NNDbContext context)
        {
            _context = context;
        }

        public IActionResult Index()
        {
            return View();
        }
    }
}
