/*
 * Serves the About Us list. Anyone can read the active details in Sort order, while signed-in
 * callers add, edit, hide and reorder them, and set the about title kept in the single
 * WebInfomations row. Removal only clears Actived, so the read query hides the row without
 * deleting it. Every write checks User.Identity by hand, returns 401 when no user is signed in,
 * and turns most thrown exceptions into 400 responses carrying the exception message.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using PellaLia.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PellaLia.Api
{
    [Route("api/[controller]")]
    public class AboutController : Controller
    {
        private readonly NNDbContext _context;

        public AboutController(NNDbContext context)
        {
            _context = context;
        }


        [HttpGet("")]
        public async Task<ActionResult> Get()
        {
            // AsNoTracking suits rows that are only serialized. Ordering is ascending Sort, so
            // rows given Index 0, 1 and 2 through the sort endpoint come back in that order.
            var model = await _context.AboutUsDetails.Where(x => x.Actived).OrderBy(x => x.Sort).AsNoTracking().ToListAsync();
            return Ok(model);
        }

        [HttpPost("")]
        public async Task<ActionResult> Post([FromBody] AboutUsDetail model)
        {
            if (!User.Identity.IsAuthenticated)
            {
                return Unauthorized();
            }
            try
            {
                if (ModelState.IsValid)
                {
                    // Actived is forced to true whatever the body holds, so the new detail shows
                    // in Get at once. The database sets its Id during SaveChangesAsync, and that
                    // Id is returned to the caller.
                    model.Actived = true;
                    await _context.AboutUsDetails.AddAsync(model);
                    await _context.SaveChangesAsync();
                    return Ok(new ApiResponse(true, null, model.Id));
                }
                // Validation failures still answer 200, with all messages joined by a comma and a
                // space.
                var errors = ModelState.Values.SelectMany(x => x.Errors).Select(x => x.ErrorMessage).ToList();
                return Ok(new ApiResponse(false, string.Join(", ", errors), null));
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }
        }

        [HttpPost("update_detail")]
        public async Task<ActionResult> Put([FromBody] AboutUsDetail model)
        {
            if (!User.Identity.IsAuthenticated)
            {
                return Unauthorized();
            }
            try
            {
                // Only Description is copied from the body. When no row has this Id, record is
                // null and the assignment throws, so the catch answers 400 with the exception
                // message.
                var record = await _context.AboutUsDetails.FindAsync(model.Id);
                record.Description = model.Description;
                await _context.SaveChangesAsync();
                return Ok(new ApiResponse(true, null, null));
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }
        }

        [HttpPost("description")]
        public async Task<ActionResult> UpdateDescription([FromBody] WebInfomation infomation)
        {
            if (!User.Identity.IsAuthenticated)
            {
                return Unauthorized();
            }
            try
            {
                // SingleAsync throws unless exactly one row exists, which ends in the 400 branch.
                // Only AboutUsTitle is taken from the body.
                var record = await _context.WebInfomations.SingleAsync();
                record.AboutUsTitle = infomation.AboutUsTitle;
                await _context.SaveChangesAsync();
                return Ok(new ApiResponse(true, null, null));
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }
        }

        [HttpPost("{Id}")]
        public async Task<ActionResult> Delete([FromRoute] int Id)
        {
            if (!User.Identity.IsAuthenticated)
            {
                return Unauthorized();
            }
            try
            {
                var record = await _context.AboutUsDetails.FindAsync(Id);
                // The row is kept, and Get filters it out through Actived.
                record.Actived = false;
                await _context.SaveChangesAsync();
                return Ok(new ApiResponse(true, null, null));
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }
        }

        [HttpPost("sort")]
        public async Task<ActionResult> Sort([FromBody] List<SortModel> model)
        {
            if (!User.Identity.IsAuthenticated)
            {
                return Unauthorized();
            }
            try
            {
                // Each pair writes its Index into the matching row's Sort. Changes are saved once
                // after the loop, so an unknown Id throws before the save and none of the new
                // order is stored. The exception text is not returned.
                foreach (var item in model)
                {
                    var record = await _context.AboutUsDetails.FindAsync(item.Id);
                    record.Sort = item.Index;
                }
                await _context.SaveChangesAsync();
                return Ok(new ApiResponse(true, null, null));
            }
            catch (Exception)
            {
                return BadRequest();
            }
        }
    }
}
