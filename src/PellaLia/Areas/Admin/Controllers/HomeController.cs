/*
 * Handles the admin login and logout routes. Login is open to anonymous users, and logout ends the
 * "Cookies" sign-in and sends the user to /login.
 */
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;

namespace PellaLia.Areas.Admin.Controllers
{
    [Area("Admin"), Authorize]
    public class HomeController : Controller
    {
        [Route("login"), AllowAnonymous]
        public IActionResult Login(string ReturnUrl)
        {
            // Without a ReturnUrl value, the login view is given the site root.
            ViewBag.returnUrl = ReturnUrl ?? "/";
            return View();
        }

        [Route("logout")]
        public async Task<IActionResult> Logout()
        {
            await HttpContext.SignOutAsync("Cookies");
            return Redirect("/login");
        }
    }
}
