/*
 * Drives the JSON endpoints in-process through the shared AppFixture, with one test for each
 * feature. Because every class in the "App" collection shares one fixture, they all share one
 * database and one content root. A test signs in through the fixture, which returns a client that
 * keeps the sign-in cookie. It then posts JSON or multipart bodies and checks the parsed replies.
 * Most helpers go through Json, which demands status 200, so a failed validation is read from the
 * reply's message with status 200 rather than from an error status. Upload turns stored file names
 * into paths on disk, so tests can check that pictures were written and removed.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using PellaLia.Configurations;
using PellaLia.Models;
using Xunit;
using static PellaLia.Tests.AppFixture;

namespace PellaLia.Tests
{
    /// <summary>
    /// The JSON API under /api, one test a job, through the site as Program joins it.
    /// </summary>
    [Collection("App")]
    public class ApiTests
    {
        /// <summary>
        /// The one fixture instance that xUnit shares across the collection.
        /// </summary>
        private readonly AppFixture _app;

        public ApiTests(AppFixture app)
        {
            _app = app;
        }

        /// <summary>
        /// Throws if the reply has no message property, so a reply with an unexpected shape fails
        /// the test at this point.
        /// </summary>
        private static string Message(JsonElement result) => result.GetProperty("message").GetString();

        /// <summary>
        /// Four arbitrary bytes labelled with the given media type; each test pairs the type with a
        /// matching file name, such as image/jpeg with c.jpg, and later checks the extension of the
        /// stored name.
        /// </summary>
        private static ByteArrayContent Picture(string type)
        {
            var content = new ByteArrayContent(new byte[] { 1, 2, 3, 4 });
            content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(type);
            return content;
        }

        /// <summary>
        /// Each pair becomes its own text part under the name given, so repeating a name sends
        /// repeated parts.
        /// </summary>
        private static MultipartFormDataContent Form(params (string Name, string Value)[] fields)
        {
            var form = new MultipartFormDataContent();
            foreach (var (name, value) in fields)
            {
                form.Add(new StringContent(value), name);
            }
            return form;
        }

        /// <summary>
        /// For example, Upload("service", "a.png") gives ContentRoot/wwwroot/images/service/a.png,
        /// the folder the fixture makes the site write into.
        /// </summary>
        private static string Upload(string folder, string name) => Path.Combine(ContentRoot, "wwwroot/images", folder, name);

        [Fact]
        public async Task SignInChecksEmailPasswordAndActiveAccount()
        {
            var anonymous = _app.Anonymous();
            // Before sign-in this API route answers 401 rather than redirecting to the login page.
            Assert.Equal(HttpStatusCode.Unauthorized, (await anonymous.GetAsync("/api/authentication/test")).StatusCode);
            // Each bad sign-in still returns status 200; the message tells a wrong password, an
            // unknown email and a malformed email apart.
            Assert.Equal("Your password is incorrect", Message(await Post(anonymous, "/api/authentication", new { email = "admin@pellalia.com", password = "wrong" })));
            Assert.Equal("Sorry, we couldn't find an account with that Email", Message(await Post(anonymous, "/api/authentication", new { email = "nobody@pellalia.com", password = "x" })));
            Assert.Equal("Invalid email address", Message(await Post(anonymous, "/api/authentication", new { email = "admin", password = "x" })));

            var admin = await _app.SignIn();
            Assert.Equal("ok", await admin.GetStringAsync("/api/authentication/test"));
            // The new user's id is read back from the reply's data, then posting to /api/user/{id}
            // deactivates that user.
            var gone = Id(await Ok(admin, "/api/user", new { fullName = "Gone", email = "gone@pellalia.com", password = "Gone@123" }));
            await Ok(admin, "/api/user/" + gone);
            // The deactivated account is still found, so its correct password gets the inactive
            // message rather than the unknown-email one.
            Assert.Equal("Sorry, your account is inactive, Please contact your administrator",
                Message(await Post(anonymous, "/api/authentication", new { email = "gone@pellalia.com", password = "Gone@123" })));

            // The client doesn't follow redirects, so the redirect from /logout is seen as is; the
            // cookie it clears makes the same client get 401 again.
            Assert.Equal(HttpStatusCode.Redirect, (await admin.GetAsync("/logout")).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, (await admin.GetAsync("/api/authentication/test")).StatusCode);
        }

        [Fact]
        public async Task AboutUsTitleAndDetails()
        {
            var anonymous = _app.Anonymous();
            // Writing without a sign-in cookie answers 401.
            Assert.Equal(HttpStatusCode.Unauthorized, (await anonymous.PostAsJsonAsync("/api/about", new { description = "x" })).StatusCode);
            var admin = await _app.SignIn();
            Assert.Equal("You must provide a value for description", Message(await Post(admin, "/api/about", new { })));

            // Ok checks isSuccess, and Id reads the new record's id from data.
            var first = Id(await Ok(admin, "/api/about", new { description = "<p>First</p>" }));
            var second = Id(await Ok(admin, "/api/about", new { description = "<p>Second</p>" }));
            await Ok(admin, "/api/about/update_detail", new { id = first, description = "<p>First, edited</p>" });
            // Giving the second record index 1 and the first index 2 makes the public list return
            // the second one first.
            await Ok(admin, "/api/about/sort", new[] { new { id = second, index = 1 }, new { id = first, index = 2 } });
            var list = await Json(await anonymous.GetAsync("/api/about"));
            var ids = list.EnumerateArray().Select(x => x.GetProperty("id").GetInt32()).ToList();
            Assert.True(ids.IndexOf(second) < ids.IndexOf(first));
            Assert.Equal("<p>First, edited</p>", Find(list, first).GetProperty("description").GetString());

            // Posting to /api/about/{id} removes the record from the public list.
            await Ok(admin, "/api/about/" + first);
            Assert.DoesNotContain(first, (await Json(await anonymous.GetAsync("/api/about"))).EnumerateArray().Select(x => x.GetProperty("id").GetInt32()));

            // The about-us title is saved apart from the detail records and read back through the
            // motto info endpoint.
            await Ok(admin, "/api/about/description", new { aboutUsTitle = "<p>Who we are</p>" });
            Assert.Equal("<p>Who we are</p>", (await Json(await anonymous.GetAsync("/api/motto/info"))).GetProperty("aboutUsTitle").GetString());
        }

        [Fact]
        public async Task MottoTitleDetailsAndAddress()
        {
            var anonymous = _app.Anonymous();
            var admin = await _app.SignIn();
            // Motto details use named routes such as add_detail and delete/{id} rather than the
            // bare routes the about-us details use.
            var first = Id(await Ok(admin, "/api/motto/add_detail", new { description = "<p>Listen</p>" }));
            var second = Id(await Ok(admin, "/api/motto/add_detail", new { description = "<p>Build</p>" }));
            await Ok(admin, "/api/motto/update_detail", new { id = second, description = "<p>Build well</p>" });
            await Ok(admin, "/api/motto/sort", new[] { new { id = second, index = 1 }, new { id = first, index = 2 } });
            await Ok(admin, "/api/motto/delete/" + first);
            var details = await Json(await anonymous.GetAsync("/api/motto"));
            Assert.Equal("<p>Build well</p>", Find(details, second).GetProperty("description").GetString());
            Assert.DoesNotContain(first, details.EnumerateArray().Select(x => x.GetProperty("id").GetInt32()));

            // A title of one space counts as missing.
            Assert.Equal("You must provide a value for Motto Title", Message(await Post(admin, "/api/motto/update", new { mottoTitle = " " })));
            // The title's markers are turned into markup on save: "[can]" becomes a span with
            // class can, and "*(i)*" becomes a span with class i-character around the i.
            await Ok(admin, "/api/motto/update", new { mottoTitle = "We [can] bu*(i)*ld", mottoDescription = "Thiết kế và xây dựng\nWe're here" });

            Assert.Equal("You must provide a value for Address", Message(await Post(admin, "/api/motto/config", new { lat = 1.5 })));
            await Ok(admin, "/api/motto/config", new { address = "1 Main Street", lat = 10.77, lng = 106.7, metaTitle = "PellaLia" });
            var info = await Json(await anonymous.GetAsync("/api/motto/info"));
            Assert.Equal("We <span class='can'>can</span> bu<span class='i-character'>i</span>ld", info.GetProperty("mottoTitle").GetString());
            // Vietnamese letters, the apostrophe and the line break come back unchanged.
            Assert.Equal("Thiết kế và xây dựng\nWe're here", info.GetProperty("mottoDescription").GetString());
            Assert.Equal("1 Main Street", info.GetProperty("address").GetString());
            Assert.Equal(10.77, info.GetProperty("lat").GetDouble());
            var page = await admin.GetStringAsync("/Admin/Motto");
            // The pattern captures the JSON string literal that the admin page writes after
            // "motto_description :", escaped quotes and backslashes included.
            var script = System.Text.RegularExpressions.Regex.Match(page, "motto_description : (\"(?:[^\"\\\\]|\\\\.)*\")").Groups[1].Value;
            // Deserializing the literal must give back the stored text, so the page has to escape
            // the line break and the apostrophe properly for script.
            Assert.Equal("Thiết kế và xây dựng\nWe're here", JsonSerializer.Deserialize<string>(script));

            // This route accepts an anonymous DELETE and answers with plain text, not JSON.
            Assert.Equal("delete ok", await (await anonymous.DeleteAsync("/api/motto/test_delete")).Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task CommitmentsWithPictures()
        {
            var admin = await _app.SignIn();
            // The image is checked before the description: a form with only a description reports
            // the missing image.
            Assert.Equal("You must provide a value for image", Message(await Json(await admin.PostAsync("/api/commitment", Form(("commitment.Description", "<p>No picture</p>"))))));
            var missing = Form(("commitment.Line1", "No description"));
            missing.Add(Picture("image/png"), "image", "c.png");
            // With an image present, the missing description is reported next.
            Assert.Equal("You must provide a value for description", Message(await Json(await admin.PostAsync("/api/commitment", missing))));

            var form = Form(("commitment.Line1", "Quality"), ("commitment.Line2", "first"), ("commitment.Description", "<p>We keep our word</p>"), ("commitment.HightLightLine", "1"));
            form.Add(Picture("image/png"), "image", "c.png");
            // For commitments, data holds the whole saved record, including the stored image name.
            var added = (await Json(await admin.PostAsync("/api/commitment", form))).GetProperty("data");
            var id = added.GetProperty("id").GetInt32();
            var png = added.GetProperty("image").GetString();
            Assert.EndsWith(".png", png);
            Assert.True(File.Exists(Upload("commitment", png)));

            var edit = Form(("commitment.Id", id.ToString()), ("commitment.Line1", "Quality first"), ("commitment.Description", "<p>Always</p>"), ("commitment.HightLightLine", "2"));
            edit.Add(Picture("image/jpeg"), "image", "c.jpg");
            // Saving a new picture on update stores it under a new name and deletes the previous
            // file from disk.
            var edited = (await Json(await admin.PostAsync("/api/commitment/update", edit))).GetProperty("data");
            var jpg = edited.GetProperty("image").GetString();
            Assert.EndsWith(".jpg", jpg);
            Assert.True(File.Exists(Upload("commitment", jpg)));
            Assert.False(File.Exists(Upload("commitment", png)));

            var other = Form(("commitment.Description", "<p>Other</p>"));
            other.Add(Picture("image/png"), "image", "o.png");
            // Id also handles a reply whose data is the record, as it is here.
            var otherId = Id(await Json(await admin.PostAsync("/api/commitment", other)));
            await Ok(admin, "/api/commitment/sort", new[] { new { id = otherId, index = 1 }, new { id, index = 2 } });
            var list = await Json(await admin.GetAsync("/api/commitment"));
            var item = Find(list, id);
            Assert.Equal("Quality first", item.GetProperty("line1").GetString());
            // The update reply has already been checked; this reads the values back from the list:
            // HightLightLine 2 as sent on update, and sort 2 from the index given to /sort.
            Assert.Equal(2, item.GetProperty("hightLightLine").GetInt32());
            Assert.Equal(2, item.GetProperty("sort").GetInt32());

            await Ok(admin, "/api/commitment/" + id);
            Assert.DoesNotContain(id, (await Json(await admin.GetAsync("/api/commitment"))).EnumerateArray().Select(x => x.GetProperty("id").GetInt32()));
        }

        [Fact]
        public async Task ServiceCategoriesInTwoLevels()
        {
            var admin = await _app.SignIn();
            // An empty body is rejected with the Name message.
            Assert.Equal("You must provide a value for Name", Message(await Post(admin, "/api/servicecategory", new { })));
            var design = Id(await Ok(admin, "/api/servicecategory", new { name = "Design" }));
            var build = Id(await Ok(admin, "/api/servicecategory", new { name = "Build" }));
            // A parentId at creation makes the category a child of Design.
            var child = Id(await Ok(admin, "/api/servicecategory", new { name = "Interior", parentId = design }));
            await Ok(admin, "/api/servicecategory/update", new { id = build, name = "Construction" });
            // The sort payload carries parentId as well, so this call moves Interior from Design
            // to Build while ordering the top level.
            await Ok(admin, "/api/servicecategory/sort", new[] { new { id = build, index = 1, parentId = (int?)null }, new { id = design, index = 2, parentId = (int?)null }, new { id = child, index = 1, parentId = (int?)build } });

            var tree = await Json(await admin.GetAsync("/api/servicecategory"));
            var construction = Find(tree, build);
            Assert.Equal("Construction", construction.GetProperty("name").GetString());
            // The children of a category come back under the property name "childrens".
            Assert.Equal(child, construction.GetProperty("childrens").EnumerateArray().Single().GetProperty("id").GetInt32());
            Assert.Empty(Find(tree, design).GetProperty("childrens").EnumerateArray());

            // Deleting a category deactivates its children: moved to the top level, the child stays hidden.
            await Ok(admin, "/api/servicecategory/" + build);
            // Updating Interior again without a parentId.
            await Ok(admin, "/api/servicecategory/update", new { id = child, name = "Interior" });
            // The list holds top-level active categories, so both the deleted parent and its
            // deactivated child are missing.
            var ids = (await Json(await admin.GetAsync("/api/servicecategory"))).EnumerateArray().Select(x => x.GetProperty("id").GetInt32()).ToList();
            Assert.Contains(design, ids);
            Assert.DoesNotContain(build, ids);
            Assert.DoesNotContain(child, ids);
        }

        [Fact]
        public async Task ContactMessages()
        {
            var anonymous = _app.Anonymous();
            // Every failed rule is joined into one message, so a single reply reports all three
            // problems.
            var invalid = Message(await Post(anonymous, "/api/contact", new { email = "not-an-email" }));
            Assert.Contains("You have entered an invalid email-address. Please try again", invalid);
            Assert.Contains("You must provide a value for full name", invalid);
            Assert.Contains("You must provide a value for message", invalid);
            await Ok(anonymous, "/api/contact", new { email = "ann@example.com", fullName = "Ann", mobile = "0901", message = "Call me" });

            int id;
            // The data context is scoped, so it is read from a new scope; Max takes the newest row
            // if several are named Ann.
            using (var scope = _app.Services.CreateScope())
            {
                id = scope.ServiceProvider.GetRequiredService<NNDbContext>().Contacts.Where(x => x.FullName == "Ann").Max(x => x.Id);
            }
            // Unlike the 401 from other API routes, deleting a contact anonymously redirects to
            // the login page.
            var denied = await anonymous.PostAsync("/api/contact/" + id, null);
            Assert.Equal(HttpStatusCode.Redirect, denied.StatusCode);
            Assert.StartsWith("http://localhost/login?ReturnUrl=", denied.Headers.Location.ToString());

            var admin = await _app.SignIn();
            await Ok(admin, "/api/contact/" + id);
            // Deleting the same contact again still returns status 200 with this message;
            // isSuccess isn't checked here.
            Assert.Equal("Contact deleted", Message(await Post(admin, "/api/contact/" + id)));
        }

        [Fact]
        public async Task Users()
        {
            var admin = await _app.SignIn();
            // The email format is checked on add; invalid email gets its own message.
            Assert.Equal("You have entered an invalid email-address. Please try again", Message(await Post(admin, "/api/user", new { fullName = "Bo", email = "bo", password = "x" })));
            var bo = Id(await Ok(admin, "/api/user", new { fullName = "Bo", email = "bo@pellalia.com", password = "Bo@12345" }));
            // The message, trailing space included, is matched exactly.
            Assert.Equal("Email Already in Use ", Message(await Post(admin, "/api/user", new { fullName = "Bo 2", email = "bo@pellalia.com", password = "x" })));
            // An update may not take an email another user already has.
            Assert.Equal("Email Already in Use ", Message(await Post(admin, "/api/user/update", new { id = bo, fullName = "Bo", email = "admin@pellalia.com", password = "******" })));

            // The password "******" leaves the stored password in place, which the next step
            // proves by signing in with the original one.
            await Ok(admin, "/api/user/update", new { id = bo, fullName = "Bo Tran", email = "bo.tran@pellalia.com", password = "******" });
            var signedIn = await _app.SignIn("bo.tran@pellalia.com", "Bo@12345");
            // A signed-in user can't delete their own account.
            Assert.Equal("Cannot delete this user", Message(await Post(signedIn, "/api/user/" + bo)));
            // Any other password value replaces the stored one.
            await Ok(admin, "/api/user/update", new { id = bo, fullName = "Bo Tran", email = "bo.tran@pellalia.com", password = "New@12345" });
            await _app.SignIn("bo.tran@pellalia.com", "New@12345");
            await Ok(admin, "/api/user/" + bo);
        }

        [Fact]
        public async Task ServicesWithPicturesStayUpAfterEachSave()
        {
            var admin = await _app.SignIn();
            var category = Id(await Ok(admin, "/api/servicecategory", new { name = "Consulting" }));
            // A fresh GUID prefix keeps these file names apart from any already in the upload
            // folder.
            var tag = Guid.NewGuid().ToString("N");
            string avatar = tag + "-avatar.png", avatar2 = tag + "-avatar2.png", one = tag + "-1.png", two = tag + "-2.png";

            // Images lists the gallery file names, comma-separated, matching the names of the
            // uploaded Files parts.
            var add = Form(("Title", "Tư vấn thiết kế"), ("CategoryId", category.ToString()), ("Description", "<p>Plans</p>"), ("Location", "Hanoi"), ("Images", one + "," + two));
            add.Add(Picture("image/png"), "AvatarImage", avatar);
            add.Add(Picture("image/png"), "Files", one);
            add.Add(Picture("image/png"), "Files", two);
            var id = Id(await Json(await admin.PostAsync("/api/service", add)));
            Assert.All(new[] { avatar, one, two }, name => Assert.True(File.Exists(Upload("service", name))));
            // The one-second waits come before checks of the disk or of the site, so anything a
            // save leaves running after its reply has time to finish.
            await Task.Delay(1000);

            // Keeping only "one" in Images and sending a new avatar should remove the second
            // gallery file and the first avatar, as the checks after the wait show.
            var edit = Form(("Id", id.ToString()), ("Title", "Tư vấn thiết kế nội thất"), ("CategoryId", category.ToString()), ("Description", "<p>Plans and models</p>"), ("Images", one));
            edit.Add(Picture("image/png"), "AvatarImage", avatar2);
            Assert.True((await Json(await admin.PostAsync("/api/service", edit))).GetProperty("isSuccess").GetBoolean());
            await Task.Delay(1000);
            Assert.True(File.Exists(Upload("service", one)));
            Assert.False(File.Exists(Upload("service", two)));
            Assert.False(File.Exists(Upload("service", avatar)));

            // The same avatar name again: the new file replaces the old one and stays.
            var again = Form(("Id", id.ToString()), ("Title", "Tư vấn thiết kế nội thất"), ("CategoryId", category.ToString()), ("Description", "<p>Plans and models</p>"), ("Images", one));
            again.Add(Picture("image/png"), "AvatarImage", avatar2);
            Assert.True((await Json(await admin.PostAsync("/api/service", again))).GetProperty("isSuccess").GetBoolean());
            Assert.True(File.Exists(Upload("service", avatar2)));

            var service = await Json(await admin.GetAsync("/api/service/" + id));
            Assert.Equal("Tư vấn thiết kế nội thất", service.GetProperty("title").GetString());
            // The alias is the title lowercased, with diacritics removed and spaces turned into
            // hyphens: "Tư vấn thiết kế nội thất" becomes "tu-van-thiet-ke-noi-that".
            Assert.Equal("tu-van-thiet-ke-noi-that", service.GetProperty("alias").GetString());
            Assert.Equal(avatar2, service.GetProperty("avatar").GetString());
            Assert.Equal(one, service.GetProperty("images").GetString());

            // A service with only a title is accepted.
            var other = Id(await Json(await admin.PostAsync("/api/service", Form(("Title", "Survey")))));
            await Ok(admin, "/api/service/sort", new[] { new { id = other, index = 1 }, new { id, index = 2 } });
            // Sorting services without a sign-in answers 401.
            Assert.Equal(HttpStatusCode.Unauthorized, (await _app.Anonymous().PostAsJsonAsync("/api/service/sort", new[] { new { id, index = 0 } })).StatusCode);
            var ids = (await Json(await admin.GetAsync("/api/service"))).EnumerateArray().Select(x => x.GetProperty("id").GetInt32()).ToList();
            // Index 1 places the other service before this one in the list.
            Assert.True(ids.IndexOf(other) < ids.IndexOf(id));

            await Ok(admin, "/api/service/" + id);
            Assert.DoesNotContain(id, (await Json(await admin.GetAsync("/api/service"))).EnumerateArray().Select(x => x.GetProperty("id").GetInt32()));
            await Task.Delay(1000);
            // The site still answers after the delete and the wait.
            Assert.Equal("ok", await admin.GetStringAsync("/api/authentication/test"));

            // A Graph API that can't be reached leaves the site up.
            var config = _app.Services.GetRequiredService<IOptions<WebConfig>>().Value;
            var graph = config.GraphApiUrl;
            // Nothing listens on port 1 on the local machine, so calls to this URL fail to
            // connect.
            config.GraphApiUrl = "http://127.0.0.1:1";
            Assert.True((await Json(await admin.PostAsync("/api/service", Form(("Title", "Offline"))))).GetProperty("isSuccess").GetBoolean());
            await Task.Delay(1000);
            Assert.Equal("ok", await admin.GetStringAsync("/api/authentication/test"));
            // Restores the address for the tests that run after this one.
            config.GraphApiUrl = graph;
        }
    }
}
