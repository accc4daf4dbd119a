/*
 * Signs users in with a cookie. The email must match one user, the BCrypt hash must verify the
 * password, and the account must be active, checked in that order, with each failure giving its
 * own message. Success issues a persistent ten-day cookie holding the user's full name and Id as
 * claims, and the other controllers then see the caller through User.Identity.
 */
using BCrypt.Net;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using PellaLia.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;

namespace PellaLia.Api
{
    [Route("api/[controller]")]
    public class AuthenticationController : Controller
    {
        private NNDbContext _context;
        public AuthenticationController(NNDbContext context)
        {
            _context = context;
        }

        [HttpPost("")]
        public async Task<ActionResult> Login([FromBody] LoginModel model)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    // SingleOrDefault throws if two users share the email, and the catch below
                    // reports that as a failed login.
                    var user = _context.Users.SingleOrDefault(x => x.Email == model.Email);
                    if (user == null)
                    {
                        return Ok(new ApiResponse(false, "Sorry, we couldn't find an account with that Email", null));
                    }
                    var isPass = BCrypt.Net.BCrypt.Verify(model.Password, user.Password);
                    if (!isPass)
                    {
                        return Ok(new ApiResponse(false, "Your password is incorrect", null));
                    }
                    if (!user.Actived)
                    {
                        return Ok(new ApiResponse(false, "Sorry, your account is inactive, Please contact your administrator", null));
                    }
                    // The Id is stored as a string claim.
                    var claims = new List<Claim>
                {
                    new Claim(ClaimTypes.Name, user.FullName),
                    new Claim("UserId", user.Id.ToString())
                };
                    var claimsIdentity = new ClaimsIdentity(
                        claims, "Cookies");

                    // IsPersistent keeps the cookie across browser restarts. ExpiresUtc makes it
                    // lapse ten days after sign-in, so a login at noon UTC on day 1 lasts until
                    // noon UTC on day 11.
                    await HttpContext.SignInAsync(
                        "Cookies",
                        new ClaimsPrincipal(claimsIdentity),
                        new AuthenticationProperties
                        {
                            IsPersistent = true,
                            ExpiresUtc = DateTime.UtcNow.AddDays(10)
                        });

                    return Ok(new ApiResponse(true, null, null));
                }
                // Only the first validation message is returned, while the other controllers join
                // them all.
                var errors = ModelState.Values.SelectMany(x => x.Errors).Select(x => x.ErrorMessage);

                return Ok(new ApiResponse(false, errors.FirstOrDefault(), null));
            }
            catch (Exception ex)
            {
                // Exceptions also come back as 200, with false and the exception message.
                return Ok(new ApiResponse(false, ex.Message, null));
            }
        }


        /// <summary>
        /// Answers "ok" for a signed-in cookie and 401 otherwise, which lets a client check whether
        /// its cookie still works.
        /// </summary>
        [HttpGet("test")]
        public ActionResult TestAuth()
        {
            if (User.Identity.IsAuthenticated)
            {
                return Ok("ok");
            }
            return Unauthorized();
        }

    }
}
