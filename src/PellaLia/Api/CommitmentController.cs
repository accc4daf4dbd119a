/*
 * Manages commitment entries that pair text lines with an uploaded image stored under
 * wwwroot/images/commitment. Create and update bind form fields plus a file, and give each image a
 * new GUID file name. They save the row first and then write the file, rolling the row back if the
 * write fails, so the row and the file on disk stay in step. Reading is public and returns active
 * rows in Sort order. Deleting only clears Actived and leaves the image file in place, and every
 * write needs a signed-in user.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using PellaLia.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace PellaLia.Api
{
    [Route("api/[controller]")]
    public class CommitmentController : Controller
    {
        private readonly NNDbContext _context;
        public CommitmentController(NNDbContext context)
        {
            _context = context;
        }


        [HttpGet("")]
        public async Task<ActionResult> Get()
        {
            // Same listing as the About list: only active rows, ascending Sort, untracked.
            var model = await _context.Commitments.Where(x => x.Actived).OrderBy(x => x.Sort).AsNoTracking().ToListAsync();
            return Ok(model);
        }

        [HttpPost("")]
        public async Task<ActionResult> Post(Commitment commitment, IFormFile image)
        {
            if (!User.Identity.IsAuthenticated)
            {
                return Unauthorized();
            }
            // A missing file becomes a model error, which makes ModelState invalid and keeps the
            // code below from reading ContentType on a null image.
            if (image == null)
            {
                ModelState.AddModelError("image", "You must provide a value for image");
            }
            if (ModelState.IsValid)
            {
                // Any type other than image/png gets .jpg, so image/gif or image/webp are saved
                // under a .jpg name.
                var ext = image.ContentType == "image/png" ? ".png" : ".jpg";
                // The lower-case GUID keeps names unique, so one upload never overwrites another.
                // Only the file name is stored, not the path.
                commitment.Image = Guid.NewGuid().ToString().ToLower() + ext;
                commitment.CreatedDate = DateTime.Now;
                commitment.Actived = true;
                await _context.Commitments.AddAsync(commitment);
                // The row is saved before the file is written. If the write throws, the row is
                // removed again and the call reports failure with a 200.
                await _context.SaveChangesAsync();
                try
                {
                    // The folder is resolved from the process working directory, so the path
                    // depends on where the app is started. File.Create throws if the folder is
                    // missing, which ends in the rollback below.
                    var fileName = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot/images/commitment", commitment.Image);
                    using (var stream = System.IO.File.Create(fileName))
                    {
                        await image.CopyToAsync(stream);
                    }
                }
                catch (Exception)
                {
                    _context.Commitments.Remove(commitment);
                    await _context.SaveChangesAsync();
                    return Ok(new ApiResponse(false, "Save Image Failed", null));
                }

                return Ok(new ApiResponse(true, null, commitment));
            }
            var errors = ModelState.Values.SelectMany(x => x.Errors).Select(x => x.ErrorMessage).ToList();
            return Ok(new ApiResponse(false, string.Join(", ", errors), null));
        }

        [HttpPost("update")]
        public async Task<ActionResult> Put(Commitment commitment, IFormFile image)
        {
            if (!User.Identity.IsAuthenticated)
            {
                return Unauthorized();
            }
            if (ModelState.IsValid)
            {
                // Validation runs before the lookup, and an unknown Id gives 404.
                var oldCommitment = await _context.Commitments.FindAsync(commitment.Id);
                if (oldCommitment == null)
                {
                    return NotFound();
                }
                // Only these text fields are copied. Sort, Actived and CreatedDate keep their
                // stored values.
                oldCommitment.Line1 = commitment.Line1;
                oldCommitment.Line2 = commitment.Line2;
                oldCommitment.Line3 = commitment.Line3;
                oldCommitment.HightLightLine = commitment.HightLightLine;
                oldCommitment.Description = commitment.Description;
                if (image != null)
                {
                    var ext = image.ContentType == "image/png" ? ".png" : ".jpg";

                    // The old name is kept so the row can be restored on failure, and so the old
                    // file can be deleted once the new one is written.
                    var oldImage = oldCommitment.Image;
                    oldCommitment.Image = Guid.NewGuid().ToString().ToLower() + ext;
                    // The new file name is saved before the file exists; if the write below fails,
                    // the row goes back to the old name and the call reports failure.
                    await _context.SaveChangesAsync();
                    try
                    {
                        var fileName = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot/images/commitment", oldCommitment.Image);
                        using (var stream = System.IO.File.Create(fileName))
                        {
                            await image.CopyToAsync(stream);
                        }

                        // A null old name means there is no file to remove.
                        if (oldImage != null)
                        {
                            try
                            {
                                var oldFileName = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot/images/commitment", oldImage);
                                System.IO.File.Delete(oldFileName);
                            }
                            catch (Exception)
                            {
                                Console.WriteLine("khong the delete hinh");
                                // If the old file cannot be deleted, the row points back at it and
                                // the call still returns success, while the new file stays in the
                                // folder.
                                oldCommitment.Image = oldImage;
                                await _context.SaveChangesAsync();
                            }
                        }

                    }
                    catch (Exception)
                    {
                        Console.WriteLine("khong the upload hinh");
                        // Restoring the old name keeps the row pointing at a file that was already
                        // on disk.
                        oldCommitment.Image = oldImage;
                        await _context.SaveChangesAsync();
                        return Ok(new ApiResponse(false, "Save Image Failed", null));
                    }

                }
                else
                {
                    // Without a new image, only the text changes are saved.
                    await _context.SaveChangesAsync();
                }
                return Ok(new ApiResponse(true, null, oldCommitment));
            }
            var errors = ModelState.Values.SelectMany(x => x.Errors).Select(x => x.ErrorMessage).ToList();
            return Ok(new ApiResponse(false, string.Join(", ", errors), null));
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
                var record = await _context.Commitments.FindAsync(Id);
                // The row and its image file stay, and Get stops returning the row. An unknown Id
                // leaves record null and ends in a 400.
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
                // This reorders the same way as the About list: rows are set in the loop and saved
                // once, so a single missing Id stores none of the new order.
                foreach (var item in model)
                {
                    var record = await _context.Commitments.FindAsync(item.Id);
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
