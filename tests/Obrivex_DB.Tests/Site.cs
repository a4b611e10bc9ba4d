using System.Net;
using System.Net.Http.Headers;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;
using Npgsql;

namespace Obrivex_DB.Tests;

// The started site and its database (the addresses of src/Obrivex_DB/Web.config and nginx.conf).
public sealed class Site : IDisposable
{
    /// <summary>
    /// The tests run against a site and database that are already started; nothing here starts
    /// them.
    /// </summary>
    public const string Url = "http://127.0.0.1:8080";
    private const string Database = "Host=127.0.0.1;Port=5433;Database=obrivex_form_s_o;Username=postgres";

    /// <summary>
    /// Redirects are not followed, so tests can read the Location. The cookie container carries the
    /// antiforgery cookie from the GET to the POST.
    /// </summary>
    public readonly HttpClient Client = new(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() })
    {
        BaseAddress = new Uri(Url),
    };

    public async Task<IHtmlDocument> GetPageAsync(string path)
    {
        var response = await Client.GetAsync(path);
        // Any status other than 200 fails the test here.
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return new HtmlParser().ParseDocument(await response.Content.ReadAsStringAsync());
    }

    // Puts in a company, a file with its general data, and a clinical history with the given columns.
    public static async Task<(int File, int Historia)> InsertFileAsync(string empresa, Dictionary<string, object> historia)
    {
        await using var connection = new NpgsqlConnection(Database);
        await connection.OpenAsync();
        // One statement inserts the company and its file; the CTE passes the new Id_Empresa to the
        // second insert.
        var file = (int)(await Command(connection, """
            WITH e AS (INSERT INTO "Empresa" ("Nombre") VALUES (@empresa) RETURNING "Id_Empresa")
            INSERT INTO "Formulario_S_O" ("Id_Empresa") SELECT "Id_Empresa" FROM e RETURNING "Id_Formulario_S_O"
            """, ("empresa", empresa)).ExecuteScalarAsync())!;
        await Command(connection, """
            INSERT INTO "Info_general" ("Id_Formulario_S_O", "Departamento", "Nombre", "Apellido", "Cedula", "Edad")
            VALUES (@file, 'Almacen', 'Maria', 'Gomez', '402-7654321-0', 41)
            """, ("file", file)).ExecuteNonQueryAsync();
        // Keys become quoted column names and values become @p0, @p1… in the same order. For
        // example, {Pulso, Firma} gives "Pulso", "Firma" and @p0, @p1.
        var columns = string.Join(", ", historia.Keys.Select(k => $"\"{k}\""));
        var values = string.Join(", ", historia.Keys.Select((_, i) => $"@p{i}"));
        var insert = Command(connection, $"""
            INSERT INTO "Historia_Clinica" ("Id_Formulario_S_O", {columns}) VALUES (@file, {values}) RETURNING "Id_Historia_Clinica"
            """, historia.Values.Select((v, i) => ($"p{i}", v)).Append(("file", (object)file)).ToArray());
        return (file, (int)(await insert.ExecuteScalarAsync())!);
    }

    public static async Task<T> ReadAsync<T>(int historia, string column)
    {
        await using var connection = new NpgsqlConnection(Database);
        await connection.OpenAsync();
        // The column name is written into the SQL; only the id is a parameter.
        var value = await Command(connection, $"SELECT \"{column}\" FROM \"Historia_Clinica\" WHERE \"Id_Historia_Clinica\" = @id", ("id", historia)).ExecuteScalarAsync();
        // T must match the type Npgsql returns for the column.
        return (T)value!;
    }

    private static NpgsqlCommand Command(NpgsqlConnection connection, string sql, params (string Name, object Value)[] parameters)
    {
        var command = new NpgsqlCommand(sql, connection);
        foreach (var (name, value) in parameters)
            command.Parameters.AddWithValue(name, value);
        return command;
    }

    // What a browser posts for the page's form: every named control, a check box only when checked,
    // a select's selected option (else its first), and the file input as a part of its own.
    public static List<(string Name, string Value)> FormFields(IHtmlDocument page)
    {
        var fields = new List<(string, string)>();
        foreach (var control in page.Forms[0].Elements.Where(e => e.HasAttribute("name")))
        {
            var name = control.GetAttribute("name")!;
            switch (control)
            {
                // File inputs are skipped because PostFormAsync always adds Archivo itself.
                case IHtmlInputElement { Type: "file" }:
                    break;
                case IHtmlInputElement { Type: "checkbox" } box:
                    if (box.IsChecked) fields.Add((name, box.Value));
                    break;
                case IHtmlInputElement input:
                    fields.Add((name, input.Value));
                    break;
                case IHtmlSelectElement select:
                    // As a browser does, it sends the first option when none is marked selected.
                    var option = select.Options.FirstOrDefault(o => o.HasAttribute("selected")) ?? select.Options[0];
                    fields.Add((name, option!.Value));
                    break;
                case IHtmlTextAreaElement area:
                    fields.Add((name, area.Value));
                    break;
            }
        }
        return fields;
    }

    public Task<HttpResponseMessage> PostFormAsync(string path, IEnumerable<(string Name, string Value)> fields, byte[]? archivo = null)
    {
        var content = new MultipartFormDataContent();
        foreach (var (name, value) in fields)
            content.Add(new StringContent(value), name);
        // The Archivo part is always sent. Without bytes it is empty, with an empty file name, as
        // a browser posts an unchosen file input.
        var file = new ByteArrayContent(archivo ?? []);
        file.Headers.ContentType = new MediaTypeHeaderValue(archivo == null ? "application/octet-stream" : "image/jpeg");
        file.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
        {
            Name = "\"Archivo\"",
            FileName = archivo == null ? "\"\"" : "\"firma.jpg\"",
        };
        content.Add(file);
        return Client.PostAsync(path, content);
    }

    public static string? Selected(IDocument page, string select) =>
        page.QuerySelector($"select[name={select}] option[selected]")?.TextContent;

    public void Dispose() => Client.Dispose();
}
