/*
 * Builds and runs the web site: it registers the MariaDB data context, the WebConfig settings, the
 * contact repository, cookie sign-in and MVC with Razor Pages, then sets up the request pipeline.
 * A request passes the static file handlers first, then routing, authentication and authorization,
 * and reaches the area route, an attribute-routed controller or a Razor page.
 */
using System;
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using PellaLia.Configurations;
using PellaLia.IRepository;
using PellaLia.Models;
using PellaLia.Repository;

namespace PellaLia
{
    public class Program
    {
        public static void Main(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);

            builder.Services.AddDbContext<NNDbContext>(options =>
                options.UseMySql(builder.Configuration.GetConnectionString("DefaultConnection"), new MariaDbServerVersion(new Version(10, 11))));
            builder.Services.Configure<WebConfig>(builder.Configuration.GetSection("WebConfig"));
            builder.Services.AddScoped<IContactRepository, ContactRepository>();
            // A request that the cookie scheme challenges is redirected to /login; the tests see
            // this as a redirect carrying a ReturnUrl query.
            builder.Services.AddAuthentication("Cookies")
                .AddCookie("Cookies", options => options.LoginPath = "/login");
            builder.Services.AddControllersWithViews();
            builder.Services.AddRazorPages();

            var app = builder.Build();

            // The static file handlers come before authentication, so files from wwwroot and the
            // packages under /lib reach anonymous visitors too.
            app.UseStaticFiles();
            // The Admin layout's front-end packages come from npm (package.json beside this file).
            app.UseStaticFiles(new StaticFileOptions
            {
                FileProvider = new PhysicalFileProvider(Path.Combine(app.Environment.ContentRootPath, "node_modules")),
                RequestPath = "/lib"
            });
            // Authentication and authorization sit between routing and the endpoints, so
            // authorization can read the requirements of the endpoint routing chose.
            app.UseRouting();
            app.UseAuthentication();
            app.UseAuthorization();
            app.MapControllerRoute("areas", "{area:exists}/{controller=Home}/{action=Index}/{id?}");
            app.MapControllers();
            app.MapRazorPages();

            app.Run();
        }
    }
}
