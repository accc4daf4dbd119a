/*
 * Exposes HTTP endpoints for service records under api/Service. They read active services in
 * display order, read one service by id, create or update a service with its uploaded images,
 * soft-delete a service and save a new order. Post, Delete and Sort require an authenticated user;
 * the two Get actions do not check. Uploaded files are written to wwwroot/images/service under
 * their own file names, and the record keeps those names: Avatar for the main image and a
 * comma-separated list in Images for the gallery. After each create or update, DebugFacebook is
 * started without being awaited, asking the Graph API to re-scrape the service's public page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using PellaLia.Configurations;
using PellaLia.Models;
using Newtonsoft.Json;

namespace PellaLia.Api
{
    [Route("api/[controller]")]
    public class ServiceController : Controller
    {
        /// <summary>
        /// Per-request database context; every action reads and saves services through it.
        /// </summary>
        private readonly NNDbContext _context;
        /// <summary>
        /// Settings value taken once at construction; supplies BaseUrl for page links and
        /// GraphApiUrl for DebugFacebook.
        /// </summary>
        private readonly WebConfig webConfig;

        public ServiceController(NNDbContext context, IOptions<WebConfig> options)
        {
            _context = context;
            webConfig = options.Value;
        }

        [HttpGet("")]
        public async Task<ActionResult> Get()
        {
            // Keeps only active services in ascending Sort order. Rows soft-deleted by Delete
            // (Actived false) drop out here, and no tracking is needed because nothing is saved.
            var list = await _context.Services.Where(x => x.Actived).OrderBy(x => x.Sort).AsNoTracking().ToListAsync();

            return Ok(list);
        }

        [HttpGet("{Id}")]
        public async Task<ActionResult> Get([FromRoute] int Id)
        {
            // FindAsync looks up by primary key and does not filter on Actived, so a soft-deleted
            // service is still returned; an unknown id yields Ok wrapping null.
            var service = await _context.Services.FindAsync(Id);

            return Ok(service);
        }

        [HttpPost("")]
        public async Task<ActionResult> Post(Models.Service service)
        {
            if (!User.Identity.IsAuthenticated)
                return Unauthorized();

            try
            {
                if (service == null)
                    throw new Exception("service null");

                // Id 0 marks a new record; any other Id is treated as an update of an existing
                // row.
                if (service.Id == 0)
                {
                    // New services start at Sort 0, so they list ahead of any service with a
                    // higher Sort until Sort reorders them.
                    service.Sort = 0;
                    service.CreatedDate = DateTime.Now;

                    if (service.Files != null && service.Files.Any())
                    {
                        foreach (var item in service.Files)
                        {
                            // GetFileName drops any directory part of the client-supplied name;
                            // File.Create then overwrites an existing file with the same name.
                            var fileName = Path.GetFileName(item.FileName);

                            var savePath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot/images/service", fileName);

                            using (var stream = System.IO.File.Create(savePath))
                            {
                                await item.CopyToAsync(stream);
                            }
                        }
                    }

                    if (service.AvatarImage != null)
                    {
                        var fileName = Path.GetFileName(service.AvatarImage.FileName);
                        var savePath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot/images/service", fileName);

                        using (var stream = System.IO.File.Create(savePath))
                        {
                            await service.AvatarImage.CopyToAsync(stream);
                        }

                        // Only the bare file name is stored, matching the name written to disk.
                        service.Avatar = fileName;
                    }

                    service.Actived = true;
                    await _context.Services.AddAsync(service);
                    await _context.SaveChangesAsync();

                    // Not awaited, so the response does not wait for the scrape. The URL is
                    // BaseUrl/Alias/Id, e.g. BaseUrl + "/spa/7" for Alias spa and Id 7; a null
                    // webConfig leaves it starting with "/".
                    DebugFacebook(webConfig?.BaseUrl + "/" + service.Alias + "/" + service.Id.ToString());

                    // The generated Id is sent back as the response data.
                    return Ok(new ApiResponse(true, null, service.Id));
                }

                // Loads the tracked row so that the assignments below are written by the later
                // SaveChangesAsync.
                var updateService = await _context.Services.FindAsync(service.Id);

                if (service.AvatarImage != null)
                {
                    // The old name is captured before it is overwritten so the replaced file can
                    // be removed from disk.
                    var oldImg = updateService.Avatar;

                    var fileName = Path.GetFileName(service.AvatarImage.FileName);

                    var savePath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot/images/service", fileName);

                    using (var stream = System.IO.File.Create(savePath))
                    {
                        await service.AvatarImage.CopyToAsync(stream);
                    }

                    updateService.Avatar = fileName;

                    // The old file is deleted only when the name changed. With the same name,
                    // File.Create has already overwritten it, and deleting it would remove the new
                    // image.
                    if (oldImg != null && oldImg != fileName)
                    {
                        var filePath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot/images/service", Path.GetFileName(oldImg));
                        System.IO.File.Delete(filePath);
                    }
                }


                // Ordinal comparison of the two comma-separated strings, so any difference, even
                // in order alone, triggers the upload and the cleanup.
                if (service.Images != updateService.Images)
                {
                    //upload image
                    if (service.Files != null && service.Files.Any())
                    {
                        foreach (var item in service.Files)
                        {
                            var fileName = Path.GetFileName(item.FileName);

                            var savePath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot/images/service", fileName);

                            using (var stream = System.IO.File.Create(savePath))
                            {
                                await item.CopyToAsync(stream);
                            }
                        }
                    }

                    //delete old image
                    if (updateService.Images != null)
                    {
                        // Example: old "a.jpg,b.jpg" and new "b.jpg,c.jpg" deletes a.jpg and keeps
                        // b.jpg. A null new list deletes every old image.
                        var oldImages = updateService.Images.Split(",");
                        var newImages = (service.Images != null) ? service.Images.Split(",") : new string[] { };
                        foreach (var image in oldImages)
                        {
                            if (!newImages.Contains(image))
                            {
                                // Each delete is guarded on its own, so one failing file stops
                                // neither the remaining deletes nor the save.
                                try
                                {
                                    var delFilePath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot/images/service", Path.GetFileName(image));
                                    System.IO.File.Delete(delFilePath);
                                }
                                catch (Exception)
                                {

                                }
                            }
                        }
                    }


                    // Assigned only after the cleanup, because the old list is needed above to
                    // find removed names.
                    updateService.Images = service.Images;

                }

                // Only these fields and those handled above are copied. Alias, Sort, Actived and
                // CreatedDate keep their stored values.
                updateService.Title = service.Title;
                updateService.CategoryId = service.CategoryId;
                updateService.Description = service.Description;
                updateService.PopupTitle = service.PopupTitle;
                updateService.PopupDescription = service.PopupDescription;
                updateService.Location = service.Location;
                updateService.Client = service.Client;
                updateService.Date = service.Date;
                updateService.MetaKeyword = service.MetaKeyword;
                updateService.MetaDescription = service.MetaDescription;

                await _context.SaveChangesAsync();

                DebugFacebook(webConfig?.BaseUrl + "/" + updateService.Alias + "/" + updateService.Id.ToString());

                return Ok(new ApiResponse(true, null, null));

            }
            catch (Exception e)
            {
                // Failures still answer 200, with a failed ApiResponse whose message joins the
                // exception and inner messages, e.g. "msg --- " when there is no inner exception.
                return Ok(new ApiResponse(false) { Message = e.Message + " --- " + e.InnerException?.Message });
            }
        }

        [HttpPost("{Id}")]
        public async Task<ActionResult> Delete(int Id)
        {
            if (!User.Identity.IsAuthenticated)
                return Unauthorized();

            try
            {
                // An unknown Id leaves service null, so the next line throws and the catch returns
                // BadRequest.
                var service = await _context.Services.FindAsync(Id);

                // Soft delete: the row stays in the database and only leaves the active list.
                service.Actived = false;

                await _context.SaveChangesAsync();

                return Ok(new ApiResponse(true, null, null));
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }
        }

        /// <summary>
        /// The literal "sort" segment takes precedence over the {Id} template, so this path does
        /// not reach Delete.
        /// </summary>
        [HttpPost("sort")]
        public async Task<ActionResult> Sort([FromBody] List<SortModel> model)
        {
            if (!User.Identity.IsAuthenticated)
                return Unauthorized();

            try
            {
                // Each item's Index becomes that service's Sort. An unknown Id throws inside the
                // loop, and because SaveChangesAsync comes after it, none of the new orders are
                // saved.
                foreach (var item in model)
                {
                    var service = await _context.Services.FindAsync(item.Id);

                    service.Sort = item.Index;
                }

                await _context.SaveChangesAsync();

                return Ok(new ApiResponse(true, null, null));
            }
            catch (Exception)
            {
                return BadRequest();
            }
        }

        /// <summary>
        /// Requests an app access token from GraphApiUrl with the client-credentials grant, then
        /// posts the page URL with scrape=true so the Graph API refreshes its cached preview of
        /// that page. It returns void, so callers cannot await it, and any error, including a
        /// failed token request, is swallowed by the catch.
        /// </summary>
        public async void DebugFacebook(string url)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    var response = await client.GetAsync(webConfig.GraphApiUrl + "/oauth/access_token?client_id=YOUR_APP_ID&client_secret=YOUR_APP_SECRET&grant_type=client_credentials");

                    var getToken = JsonConvert.DeserializeObject<GetTokenModel>(await response.Content.ReadAsStringAsync());

                    response = await client.PostAsync(webConfig.GraphApiUrl + "?id=" + url + "&scrape=true&access_token=" + getToken.access_token, null);

                }
            }
            catch (Exception)
            {

            }
        }
    }

    public class UpdateSortModel
    {
        public int Id { get; set; }
        public int Index { get; set; }
        public int? ParentId { get; set; }
    }
}
