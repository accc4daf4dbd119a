/*
 * Lists contact entries for signed-in admins one page at a time. The repository builds the paged
 * result for the requested page, and BaseUrl is set here so the pager links lead back to this
 * action.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using PellaLia.IRepository;
using PellaLia.Models;
using System.Threading.Tasks;

namespace PellaLia.Areas.Admin.Controllers
{
    [Area("Admin"), Authorize]
    public class ContactController : Controller
    {
        private readonly IContactRepository _contactRepository;
        public ContactController(IContactRepository contactRepository)
        {
            _contactRepository = contactRepository;
        }

        public async Task<IActionResult> Index(int page = 1)
        {
            var pageResult = await _contactRepository.GetContacts(page);
            pageResult.BaseUrl = "/Admin/Contact?";
            return View(pageResult);
        }
    }
}
