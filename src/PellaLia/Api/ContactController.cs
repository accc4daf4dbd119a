/*
 * Takes contact messages from anyone and lets signed-in users hide them. Unlike the other
 * controllers, Delete relies on the Authorize attribute instead of checking User.Identity by hand.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using PellaLia.Models;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace PellaLia.Api
{
    [Route("api/[controller]")]
    public class ContactController:Controller
    {
        private readonly NNDbContext _context;

        public ContactController(NNDbContext context)
        {
            _context = context;
        }


        [HttpPost("")]
        public async Task<ActionResult> Post([FromBody] Contact contact)
        {
            try
            {

                if (ModelState.IsValid)
                {
                    // The server sets CreatedDate to local time and Actived to true, overriding
                    // any values sent in the body.
                    contact.CreatedDate = DateTime.Now;
                    contact.Actived = true;
                    await _context.Contacts.AddAsync(contact);
                    await _context.SaveChangesAsync();
                    return Ok(new ApiResponse(true, null, null));
                }
                var errors = ModelState.Values.SelectMany(x => x.Errors).Select(x => x.ErrorMessage).ToList();
                // Messages are joined with newlines here, where the other controllers use commas.
                return Ok(new ApiResponse(false, string.Join("\n", errors), null));
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }
        }

        [HttpPost("{Id}")]
        [Authorize]
        public async Task<ActionResult> Delete(int Id)
        {
            try
            {
                var record = await _context.Contacts.FindAsync(Id);
                // A contact that is already hidden is reported as a failure instead of being saved
                // again. An unknown Id leaves record null, which ends in a 400 with the exception
                // message.
                if (record.Actived == false)
                {
                    return Ok(new ApiResponse(false, "Contact deleted", null));
                }
                record.Actived = false;
                await _context.SaveChangesAsync();
                return Ok(new ApiResponse(true, null, null));
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }
        }
    }
}
