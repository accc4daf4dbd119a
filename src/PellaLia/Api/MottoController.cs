/*
 * Serves a JSON API for a list of motto entries and for the single site-wide settings row. Reads
 * return the active entries in Sort order and the settings record, while the write actions first
 * check that the user is authenticated. Entries are never removed: the delete action clears their
 * active flag, so Get skips them. Each write loads rows through the shared context, changes fields
 * and ends with one SaveChangesAsync call. Validation failures come back as 200 with a false
 * ApiResponse, while most exceptions become 400.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using PellaLia.Models;
using System;
using System.Threading.Tasks;
using System.Linq;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore;

namespace PellaLia.Api
{

    [Route("api/[controller]")]
    public class MottoController : Controller
    {
        /// <summary>
        /// Holds the context passed to the constructor; every action reads and saves through it.
        /// </summary>
        public NNDbContext _context;

        public MottoController(NNDbContext context)
        {
            this._context = context;
        }
        [HttpGet]
        public async Task<ActionResult> Get()
        {
            // AsNoTracking fits here because the list is only serialized and never changed.
            // Inactive rows are the ones the delete action switched off.
            var dtos = await _context.MottoDetails.Where(x => x.Actived).OrderBy(x => x.Sort).AsNoTracking().ToListAsync();
            return Ok(dtos);
        }

        [HttpGet("info")]
        public async Task<ActionResult> WebInfo()
        {
            // SingleAsync needs exactly one settings row; zero or several rows throw, and no catch
            // here handles it.
            var web = await _context.WebInfomations.SingleAsync();
            // Nothing is saved after this call, so whatever SetMottoTitle changes on the entity
            // only reaches the response.
            web.SetMottoTitle();
            return Ok(web);
        }

        [HttpPost("add_detail")]
        public async Task<ActionResult> AddDetail([FromBody] MottoDetail detail)
        {
          
            // The class has no Authorize attribute, so each write action checks authentication
            // itself, and an anonymous caller gets 401 before the body is validated.
            if(User.Identity.IsAuthenticated == false)
            {
                return Unauthorized();
            }
            if (ModelState.IsValid)
            {
                try
                {
                    // New entries are forced active so Get lists them whatever the posted value.
                    // The Id returned below is the one present on the entity after saving.
                    detail.Actived = true;
                    await _context.MottoDetails.AddAsync(detail);
                    await _context.SaveChangesAsync();
                    return Ok(new ApiResponse(true,null,detail.Id));
                }
                catch (Exception e)
                {
                    // A failed save still answers 200, so clients must read the success flag
                    // rather than the status code.
                    return Ok(new ApiResponse(false,e.Message,null));
                }
            }
            else
            {
                // Joins every model-state error into one message; errors "A" and "B" become "A,
                // B".
                var message = ModelState.Values.SelectMany(x => x.Errors)
                                            .Select(x => x.ErrorMessage).ToList();
                return Ok(new ApiResponse(false, string.Join(", ", message),null));
               
            }
        }
        [HttpPost("update_detail")]
        public async Task<ActionResult> Update([FromBody]MottoDetail model)
        {
            if (User.Identity.IsAuthenticated == false)
            {
                return Unauthorized();
            }
            try
            {
                if (ModelState.IsValid)
                {
                    // FindAsync gives null for an unknown Id, so the assignment throws and the
                    // catch returns 400. Only Description is copied; other posted fields are
                    // ignored.
                    var detail = await _context.MottoDetails.FindAsync(model.Id);
                    detail.Description = model.Description;
                    await _context.SaveChangesAsync();
                    return Ok(new ApiResponse(true, null, null));
                }
                else
                {
                    var message = ModelState.Values.SelectMany(x => x.Errors)
                                               .Select(x => x.ErrorMessage).ToList();
                    return Ok(new ApiResponse(false, string.Join(", ", message), null));

                }
            }catch(Exception e)
            {
                return BadRequest(e.Message);
            }

        }

       
        [HttpPost("delete/{Id}")]
        public async Task<ActionResult> DeleteDetail([FromRoute]int Id)
        {
            if (User.Identity.IsAuthenticated == false)
            {
                return Unauthorized();
            }
            try
            {
                // An unknown Id yields null here, the next line throws, and the client gets 400
                // with the message.
                var detail = await _context.MottoDetails.FindAsync(Id);
                detail.Actived = false;
                await _context.SaveChangesAsync();
                return Ok(new ApiResponse(true, null, null));
            }catch(Exception e)
            {
                return BadRequest(e.Message);
            }
        }
        [HttpPost("update")]
        public async Task<ActionResult> Update([FromBody]WebInfomation model)
        {
            if (User.Identity.IsAuthenticated == false)
            {
                return Unauthorized();
            }
            try
            {
                // Only the title is required; an empty description is stored as posted.
                if (string.IsNullOrWhiteSpace(model.MottoTitle))
                {
                    return Ok(new ApiResponse(false, "You must provide a value for Motto Title", null));
                }
                    var web = await _context.WebInfomations.SingleAsync();
                    web.MottoTitle = model.MottoTitle;
                    web.MottoDescription = model.MottoDescription;
                    await _context.SaveChangesAsync();
                    return Ok(new ApiResponse(true, null, null));
                
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }
        }
        [HttpPost("config")]
        public async Task<ActionResult> UpdateAddress([FromBody]WebInfomation model)
        {
            try
            {
                if (User.Identity.IsAuthenticated == false)
                {
                    return Unauthorized();
                }
                // A missing body or blank Address adds a model error, so the request skips the
                // save and falls through to the message response below.
                if (model == null || string.IsNullOrWhiteSpace(model.Address))
                {
                    ModelState.AddModelError("address", "You must provide a value for Address");
                }
                if (ModelState.IsValid)
                {
                    // SingleOrDefaultAsync returns null when no row exists, making the assignments
                    // throw. This catch answers 400 with an ApiResponse body, unlike the
                    // plain-string 400s elsewhere.
                    var web = await _context.WebInfomations.SingleOrDefaultAsync();
                    web.Address = model.Address;
                    web.Lat = model.Lat;
                    web.Lng = model.Lng;
                    web.MetaDescription = model.MetaDescription;
                    web.MetaKeyword = model.MetaKeyword;
                    web.MetaTitle = model.MetaTitle;
                    await _context.SaveChangesAsync();
                    return Ok(new ApiResponse(true, null, null));
                }
                var message = ModelState.Values.SelectMany(x => x.Errors)
                                             .Select(x => x.ErrorMessage).ToList();
                return Ok(new ApiResponse(false, string.Join(", ", message), null));
            }
            catch (Exception e)
            {
                return BadRequest(new ApiResponse(false, e.Message, null));
            }
        }

        [HttpPost("sort")]
        public async Task<ActionResult> Sort([FromBody]System.Collections.Generic.List<SortModel> model)
        {
            if (User.Identity.IsAuthenticated == false)
            {
                return Unauthorized();
            }
            try
            {
                // Each item's Index becomes that entry's Sort value. Posting [{Id 5, Index 0}, {Id
                // 3, Index 1}] lists 5 before 3 in Get. Changes pile up in the tracker and are
                // saved once after the loop, so an unknown Id anywhere throws before anything is
                // stored.
                foreach(var item in model)
                {
                    var detail = await _context.MottoDetails.FindAsync(item.Id);
                    detail.Sort = item.Index;
                }
                await _context.SaveChangesAsync();
                return Ok(new ApiResponse(true,null,null));
            }catch(Exception)
            {
                // The exception detail is dropped; the client only gets an empty 400.
                return BadRequest();
            }
        }

        [HttpDelete("test_delete")]
        [AllowAnonymous]
        public async Task<ActionResult> TestDelete()
        {

            return Ok("delete ok");
        }




    }
}
