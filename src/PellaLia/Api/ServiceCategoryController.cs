/*
 * Serves a two-level category tree as JSON. Reads return active top-level categories with their
 * active children, each level ordered by Sort. The writes (create, rename or re-parent, reorder,
 * deactivate) require an authenticated user. Categories are never removed; deleting clears the
 * active flag on a category and its loaded children. UpdateCategoryModel is the body of the update
 * action, and its Required rule supplies the validation message.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using PellaLia.Models;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;

namespace PellaLia.Api
{

    [Route("api/[controller]")]
    public class ServiceCategoryController : Controller
    {
        private readonly NNDbContext _context;

        public ServiceCategoryController(NNDbContext context)
        {
            _context = context;
        }

        [HttpGet]
        public async Task<ActionResult> Get()
        {
            // Only roots (ParentId null) are selected, and each gets its active children sorted.
            // The children's own children are not loaded, so the response has at most two levels.
            // An inactive root is left out along with all its children, even active ones.
            var categories = await _context.serviceCategories.Where(x => x.Actived && x.ParentId == null).
           Select(x=>new ServiceCategory
           {
               Id=x.Id,
               Name=x.Name,
               Sort=x.Sort,
               Actived=x.Actived,
               CreatedDate=x.CreatedDate,
               Childrens = x.Childrens.Where(x => x.Actived).OrderBy(x => x.Sort).ToList()
           }).
           AsNoTracking().
           OrderBy(x => x.Sort).
           ToListAsync();
            return Ok(categories);
        }

        [HttpPost]
        public async Task<ActionResult> Post([FromBody]ServiceCategory category)
        {
            if(User.Identity.IsAuthenticated == false)
            {
                return Unauthorized();
            }
            if (ModelState.IsValid)
            {

                // The new category gets Sort -1, which puts it ahead of siblings with Sort 0 or
                // above until the sort action gives it a position. CreatedDate uses server local
                // time.
                category.CreatedDate = DateTime.Now;
                category.Sort = -1;
                category.Actived = true;
                await _context.serviceCategories.AddAsync(category);
                await _context.SaveChangesAsync();
                // The response carries the saved entity, including the key present on it after
                // saving.
                return Ok(new ApiResponse(true,null,category));
            }
            var message = ModelState.Values.SelectMany(x => x.Errors)
                                            .Select(x => x.ErrorMessage).ToList();
            return Ok(new ApiResponse(false, string.Join(", ", message), null));
        }

        [HttpPost("update")]
        public async Task<ActionResult> Put([FromBody]UpdateCategoryModel model)
        {
            if (User.Identity.IsAuthenticated == false)
            {
                return Unauthorized();
            }
            if (ModelState.IsValid)
            {
                try
                {
                    // An unknown Id makes FindAsync return null and the assignment throw, which
                    // the catch reports as 200 with a false flag. A null ParentId turns the
                    // category into a root.
                    var category = await _context.serviceCategories.FindAsync(model.Id);
                    category.Name = model.Name;
                    category.ParentId = model.ParentId;
                    await _context.SaveChangesAsync();
                    return Ok(new ApiResponse(true, null, null));
                }
                catch (Exception e)
                {
                    return Ok(new ApiResponse(false, e.Message,null));
                }
            }
            else
            {
                var message = ModelState.Values.SelectMany(x => x.Errors)
                                            .Select(x => x.ErrorMessage).ToList();
                return Ok(new ApiResponse(false, string.Join(", ", message), null));

            }
        }

        [HttpPost("sort")]
       public async Task<ActionResult> Sort([FromBody]System.Collections.Generic.List<UpdateSortModel> updateSortModels)
        {
            if (User.Identity.IsAuthenticated == false)
            {
                return Unauthorized();
            }
            try
            {
                // Each item sets both the parent and the position, so one request can move
                // categories between levels. Everything is saved once after the loop, and an
                // unknown Id answers 400 with nothing stored.
                foreach (var item in updateSortModels)
                {
                    var category = await _context.serviceCategories.FindAsync(item.Id);
                    category.ParentId = item.ParentId;
                    category.Sort = item.Index;
                }
                await _context.SaveChangesAsync();
                return Ok(new ApiResponse(true, null, null));
            }catch(Exception e)
            {
                return BadRequest(e.Message);
            }
        }


        /// <summary>
        /// Despite the name, this POST only deactivates.
        /// </summary>
        [HttpPost("{Id}")]
        public async Task<ActionResult> Delete(int Id)
        {
            try
            {
                if (User.Identity.IsAuthenticated == false)
                {
                    return Unauthorized();
                }
                // The children are loaded with the category, so they are deactivated with it.
                var category = await _context.serviceCategories.Include(x => x.Childrens).SingleOrDefaultAsync(x => x.Id == Id);
                // Only direct children are deactivated. For an unknown Id the category is null,
                // the access throws, and the catch answers 400.
                if(category.Childrens != null && category.Childrens.Any())
                {
                    foreach(var item in category.Childrens)
                    {
                        item.Actived = false;
                    }
                }
                category.Actived = false;
                await _context.SaveChangesAsync();
                return Ok(new ApiResponse(true,null,null));
            }catch(Exception e)
            {
                return BadRequest(e.Message);
            }
        }
    }

    /// <summary>
    /// Required rejects a null, empty or whitespace Name, which makes ModelState invalid so the
    /// update action returns this ErrorMessage.
    /// </summary>
    public class UpdateCategoryModel
    {
        public int Id { get; set; }
        [Required(ErrorMessage = "Yout must provide a value for Name")]
        public string Name { get; set; }
        /// <summary>
        /// Null makes the category a root.
        /// </summary>
        public int? ParentId { get; set; }
    }

}
