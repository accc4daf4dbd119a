using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Hosting;
using MySqlConnector;
using Xunit;

namespace PellaLia.Tests
{
    /// <summary>
    /// The site as Program joins it, on a MariaDB database of its own (pellalia_test) loaded from
    /// schema.sql, with the uploads written under src/PellaLia/wwwroot as when it is started.
    /// </summary>
    public class AppFixture : WebApplicationFactory<Program>
    {
        private const string ServerConnection = "Server=127.0.0.1;Port=3306;User=pellalia;Password=pellalia";
        public static readonly string ContentRoot = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../src/PellaLia"));

        public AppFixture()
        {
            using (var connection = new MySqlConnection(ServerConnection))
            {
                connection.Open();
                using var command = connection.CreateCommand();
                command.CommandText = "DROP DATABASE IF EXISTS pellalia_test; CREATE DATABASE pellalia_test CHARACTER SET utf8mb4; USE pellalia_test;\n"
                    + File.ReadAllText(Path.Combine(ContentRoot, "schema.sql"));
                command.ExecuteNonQuery();
            }
            Environment.SetEnvironmentVariable("ConnectionStrings__DefaultConnection", ServerConnection + ";Database=pellalia_test");
        }

        /// <summary>
        /// The uploads go under the current directory, so it becomes the content root once the
        /// host has found that root from the test folder.
        /// </summary>
        protected override IHost CreateHost(IHostBuilder builder)
        {
            var host = base.CreateHost(builder);
            Directory.SetCurrentDirectory(ContentRoot);
            return host;
        }

        public HttpClient Anonymous() => CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });

        public async Task<HttpClient> SignIn(string email = "admin@pellalia.com", string password = "Admin@123")
        {
            var client = Anonymous();
            var result = await Json(await client.PostAsJsonAsync("/api/authentication", new { email, password }));
            Assert.True(result.GetProperty("isSuccess").GetBoolean(), result.ToString());
            return client;
        }

        public static async Task<JsonElement> Json(HttpResponseMessage response)
        {
            Assert.Equal(System.Net.HttpStatusCode.OK, response.StatusCode);
            return JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement;
        }

        public static async Task<JsonElement> Post(HttpClient client, string url, object body = null)
        {
            return await Json(await client.PostAsJsonAsync(url, body));
        }

        /// <summary>The isSuccess of an ApiResponse, with its message shown on failure.</summary>
        public static async Task<JsonElement> Ok(HttpClient client, string url, object body = null)
        {
            var result = await Post(client, url, body);
            Assert.True(result.GetProperty("isSuccess").GetBoolean(), result.ToString());
            return result;
        }

        /// <summary>The new record's id: an ApiResponse's data, or data.id where data is the record.</summary>
        public static int Id(JsonElement result) => result.GetProperty("data").ValueKind == JsonValueKind.Number
            ? result.GetProperty("data").GetInt32()
            : result.GetProperty("data").GetProperty("id").GetInt32();

        public static JsonElement Find(JsonElement list, int id) => list.EnumerateArray().Single(x => x.GetProperty("id").GetInt32() == id);
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }
}
