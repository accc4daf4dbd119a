/*
 * Serves the admin service category page to signed-in users and renders its view with no model.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace PellaLia.Areas.Admin.Controllers
{
    [Area("Admin"), Authorize]
    public class ServiceCategoryController : Controller
    {
        public IActionResult Index()
        {
            return View();
        }
    }
}
