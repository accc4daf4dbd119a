/*
 * Requests the site's HTML pages through the shared AppFixture and checks them for markers rather
 * than for whole markup. Admin pages are tried first without a cookie, which must redirect to the
 * login page, and then signed in, where they must render inside the Admin layout. Public pages are
 * checked for the motto, links to services built from slugs and ids, and the paging of contacts.
 * Records are created through the JSON API first, so these tests use the same database as
 * ApiTests.
 */
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;
using static PellaLia.Tests.AppFixture;

namespace PellaLia.Tests
{
    /// <summary>
    /// The pages: the Admin area (the compiled views and the views beside them, in the Admin
    /// layout) and the public site.
    /// </summary>
    [Collection("App")]
    public class PageTests
    {
        /// <summary>
        /// The one fixture instance that xUnit shares across the collection.
        /// </summary>
        private readonly AppFixture _app;

        public PageTests(AppFixture app)
        {
            _app = app;
        }

        /// <summary>
        /// Adds a service with a title and a location, plus an optional category and a
        /// comma-separated gallery list, then waits half a second before returning the new id.
        /// </summary>
        private static async Task<int> AddService(HttpClient admin, string title, int? categoryId, string images = null)
        {
            var form = new MultipartFormDataContent { { new StringContent(title), "Title" }, { new StringContent("Hue"), "Location" } };
            if (categoryId != null) form.Add(new StringContent(categoryId.ToString()), "CategoryId");
            if (images != null) form.Add(new StringContent(images), "Images");
            var id = Id(await Json(await admin.PostAsync("/api/service", form)));
            await Task.Delay(500);
            return id;
        }

        /// <summary>
        /// Each case pairs a page with text only that page contains, such as an API route its
        /// script calls or, for Add?Id=7, the id written into its script.
        /// </summary>
        [Theory]
        [InlineData("/Admin/AboutUs", "About us detail")]
        [InlineData("/Admin/Motto", "Motto Detail")]
        [InlineData("/admin/address", "/api/motto/config")]
        [InlineData("/Admin/Commitment", "Add Commitment")]
        [InlineData("/Admin/ServiceCategory", "/api/servicecategory/sort")]
        [InlineData("/Admin/Service", "Add Service")]
        [InlineData("/Admin/Service/Add?Id=7", "id: 7,")]
        [InlineData("/Admin/Contact", "class=\"pagination")]
        [InlineData("/Admin/User", "Add user")]
        public async Task AdminPagesNeedSignInAndRenderInTheLayout(string url, string marker)
        {
            // The anonymous client doesn't follow the redirect, so its status and Location header
            // can be checked.
            var anonymous = await _app.Anonymous().GetAsync(url);
            Assert.Equal(HttpStatusCode.Redirect, anonymous.StatusCode);
            Assert.StartsWith("http://localhost/login?ReturnUrl=", anonymous.Headers.Location.ToString());

            var page = await (await _app.SignIn()).GetStringAsync(url);
            Assert.Contains(marker, page);
            // These three markers come from the Admin layout, so they show that the page rendered
            // inside it.
            Assert.Contains("<div id=\"app\">", page);
            Assert.Contains("Administrator", page);
            Assert.Contains("function ShowLoading", page);
        }

        [Fact]
        public async Task SignInPageAndFrontEndPackages()
        {
            var anonymous = _app.Anonymous();
            // The login page posts to /api/authentication and writes the ReturnUrl into its script
            // as a quoted string.
            var login = await anonymous.GetStringAsync("/login?ReturnUrl=/Admin/User");
            Assert.Contains("/api/authentication", login);
            Assert.Contains("\"/Admin/User\"", login);
            var layout = await (await _app.SignIn()).GetStringAsync("/Admin/Motto");
            // Each /lib script the layout links to must be served to an anonymous client, from the
            // node_modules folder the site maps under /lib.
            foreach (System.Text.RegularExpressions.Match script in System.Text.RegularExpressions.Regex.Matches(layout, "src=\"(/lib/[^\"]+)\""))
            {
                Assert.Equal(HttpStatusCode.OK, (await anonymous.GetAsync(script.Groups[1].Value)).StatusCode);
            }
        }

        [Fact]
        public async Task ContactsArePagedNewestFirst()
        {
            var anonymous = _app.Anonymous();
            // Adds 21 contacts named Page 01 to Page 21, the two-digit numbers keeping the names
            // unique.
            for (var i = 1; i <= 21; i++)
            {
                await Ok(anonymous, "/api/contact", new { email = "p@example.com", fullName = $"Page {i:00}", mobile = "1", message = "m" });
            }
            // With ten per page and newest first, page 1 holds Page 21 to 12, page 2 holds Page 11
            // to 02 and page 3 holds Page 01.
            var page = await (await _app.SignIn()).GetStringAsync("/Admin/Contact?page=2");
            // The contacts appear in the page as JSON fields.
            Assert.Contains("\"fullName\":\"Page 11\"", page);
            Assert.Contains("\"fullName\":\"Page 02\"", page);
            Assert.DoesNotContain("\"fullName\":\"Page 12\"", page);
            Assert.DoesNotContain("\"fullName\":\"Page 01\"", page);
            // The pager marks page 2 active and links to pages 1 and 3 but not to 4, since ceil(21
            // / 10) = 3.
            Assert.Contains("<li class=\"page-item active\"><a class=\"page-link\" href=\"/Admin/Contact?page=2\">2</a></li>", page);
            Assert.Contains("href=\"/Admin/Contact?page=1\"", page);
            Assert.Contains("href=\"/Admin/Contact?page=3\"", page);
            Assert.DoesNotContain("href=\"/Admin/Contact?page=4\"", page);
        }

        [Fact]
        public async Task HomePageShowsMottoAndServiceLinks()
        {
            var admin = await _app.SignIn();
            // The title "Dịch vụ - Tư vấn" gives the slug "dich-vu-tu-van": diacritics dropped,
            // lowercased, and the spaced hyphen collapsed to one.
            var id = await AddService(admin, "Dịch vụ - Tư vấn", null);
            var motto = (await Json(await admin.GetAsync("/api/motto/info"))).GetProperty("mottoTitle").GetString();
            Assert.Contains("<span class='can'>", motto);

            var home = await _app.Anonymous().GetStringAsync("/");
            // The home page shows the motto title as the info API returns it, spans included.
            Assert.Contains(motto, home);
            Assert.Contains($"href=\"/dich-vu-tu-van/{id}\"", home);
            Assert.Contains("/api/contact", home);
        }

        [Fact]
        public async Task ServicePageShowsServiceAndRelatedServices()
        {
            var admin = await _app.SignIn();
            var parent = Id(await Ok(admin, "/api/servicecategory", new { name = "Homes" }));
            var villas = Id(await Ok(admin, "/api/servicecategory", new { name = "Villas", parentId = parent }));
            var flats = Id(await Ok(admin, "/api/servicecategory", new { name = "Flats", parentId = parent }));
            // Villa's gallery is v1.png and v2.png; the page is checked for v2.png.
            var villa = await AddService(admin, "Villa by the sea", villas, "v1.png,v2.png");
            var flat = await AddService(admin, "City flat", flats);

            var anonymous = _app.Anonymous();
            var page = await anonymous.GetStringAsync($"/villa-by-the-sea/{villa}");
            Assert.Contains("<h1>Villa by the sea</h1>", page);
            Assert.Contains("Villas", page);
            Assert.Contains("src=\"/images/service/v2.png\"", page);
            // City flat is in Flats, a sibling of Villas under Homes, and the villa page links to
            // it.
            Assert.Contains($"href=\"/city-flat/{flat}\"", page);

            // An unknown id returns 404 rather than an empty page.
            var unknown = await anonymous.GetAsync("/no-such-service/999999");
            Assert.Equal(HttpStatusCode.NotFound, unknown.StatusCode);
        }
    }
}
