/*
 * Manages user accounts under api/User: adding them, updating them and soft-deleting them, each
 * only for an authenticated caller. Passwords are stored as BCrypt hashes. E-mail addresses are
 * kept unique across all rows, deactivated ones included, by a check before an add or an e-mail
 * change. Invalid model state and duplicate e-mails answer 200 with a failed ApiResponse, while
 * exceptions answer BadRequest with the exception message.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BCrypt.Net;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using PellaLia.Models;

namespace PellaLia.Api
{
    [Route("api/[controller]")]
    public class UserController : Controller
    {
        private NNDbContext _context;

        public UserController(NNDbContext context)
        {
            _context = context;
        }

        [HttpPost("")]
        public async Task<ActionResult> AddUser([FromBody] AppUser user)
        {
            if (!User.Identity.IsAuthenticated)
                return Unauthorized();

            if (ModelState.IsValid)
            {
                try
                {

                    /****** Validate *******/
                    var exists = await _context.Users.AnyAsync(x => x.Email == user.Email);
                    // Any existing row with this e-mail counts, active or not.
                    if (exists)
                        return Ok(new ApiResponse(false, "Email Already in Use "));

                    /****** Save *****/
                    user.Password = BCrypt.Net.BCrypt.HashPassword(user.Password);
                    user.CreatedDate = DateTime.Now;
                    user.Actived = true;
                    // AddAsync on the context picks the Users set from the entity's type.
                    await _context.AddAsync(user);
                    await _context.SaveChangesAsync();

                    // The saved entity, now carrying its generated Id and the hashed password, is
                    // returned as the response data.
                    return Ok(new ApiResponse(true, null, user));

                }
                catch (Exception e)
                {
                    return BadRequest(e.Message);
                }
            }
            else
            {
                // Only the first validation message is reported; if two fields fail, the client
                // sees one message.
                var errors = ModelState.Values.SelectMany(x => x.Errors).Select(x => x.ErrorMessage).ToList();

                return Ok(new ApiResponse(false, errors.FirstOrDefault()));
            }
        }

        [HttpPost("update")]
        public async Task<ActionResult> UpdateUser([FromBody] AppUser model)
        {
            if (!User.Identity.IsAuthenticated)
                return Unauthorized();

            if (ModelState.IsValid)
            {
                try
                {
                    // An unknown Id leaves user null, so the next line throws and the catch
                    // returns BadRequest.
                    var user = await _context.Users.FindAsync(model.Id);

                    if (user.Email != model.Email)
                    {
                        // Runs only when the e-mail changes; the user's own row is excluded from
                        // the match.
                        var exists = await _context.Users.AnyAsync(x => x.Id != user.Id && x.Email == model.Email);
                        if (exists)
                        {
                            return Ok(new ApiResponse(false, "Email Already in Use "));
                        }
                    }

                    user.FullName = model.FullName;
                    user.Email = model.Email;

                    // The literal "******" keeps the stored hash; any other value is hashed and
                    // replaces it.
                    if (model.Password != "******")
                    {
                        user.Password = BCrypt.Net.BCrypt.HashPassword(model.Password);
                    }

                    await _context.SaveChangesAsync();

                    return Ok(new ApiResponse(true));

                }
                catch (Exception e)
                {
                    return BadRequest(e.Message);
                }
            }
            else
            {
                var errors = ModelState.Values.SelectMany(x => x.Errors).Select(x => x.ErrorMessage).ToList();

                return Ok(new ApiResponse(false, errors.FirstOrDefault()));
            }

        }

        [HttpPost("{userId}")]
        public async Task<ActionResult> DeleteUser(int userId)
        {
            if (!User.Identity.IsAuthenticated)
                return Unauthorized();

            try
            {
                // SingleOrDefault throws when the caller has more than one UserId claim, and a
                // missing claim makes .Value throw. Both cases end in BadRequest.
                var currentUserId = User.Claims.SingleOrDefault(x => x.Type == "UserId")
                                        .Value;

                // Callers cannot deactivate their own account.
                if (int.Parse(currentUserId) == userId)
                    return Ok(new ApiResponse(false, "Cannot delete this user"));

                var user = await _context.Users.FindAsync(userId);
                // Soft delete: the row and its e-mail remain, so AddUser still treats the address
                // as taken.
                user.Actived = false;

                await _context.SaveChangesAsync();

                return Ok(new ApiResponse(true));
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }
        }

    }
}
