/*
 * View component that renders its Default view without passing a model.
 */
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;

namespace PellaLia.Areas.Admin.Views.Shared.Components
{
    public class Pager : ViewComponent
    {
        public async Task<IViewComponentResult> InvokeAsync()
        {
            return View("Default");
        }
    }
}
