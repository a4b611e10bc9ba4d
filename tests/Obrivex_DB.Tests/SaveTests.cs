using System.Net;

namespace Obrivex_DB.Tests;

public class SaveTests
{
    /// <summary>
    /// Different lengths and contents, so a kept signature and a replaced one can be told apart.
    /// </summary>
    private static readonly byte[] OldSignature = [0xFF, 0xD8, 1, 0xFF, 0xD9];
    private static readonly byte[] NewSignature = [0xFF, 0xD8, 2, 2, 0xFF, 0xD9];

    private static Task<(int File, int Historia)> InsertAsync() => Site.InsertFileAsync("Minera Central", new()
    {
        ["Ciudad"] = "Bonao",
        ["Estado_civil"] = "Soltero(a)",
        ["Tuberculosis"] = true,
        ["Pulso"] = 70,
        ["Firma"] = OldSignature,
    });

    /// <summary>
    /// Replaces the named fields with the changes; a null value drops the field. For example,
    /// [(a,1),(b,2)] with (b,null),(c,3) gives [(a,1),(c,3)].
    /// </summary>
    private static List<(string Name, string Value)> With(List<(string Name, string Value)> fields, params (string Name, string Value)[] changes)
    {
        var names = changes.Select(c => c.Name).ToHashSet();
        return fields.Where(f => !names.Contains(f.Name)).Concat(changes.Where(c => c.Value != null)).ToList();
    }

    [Fact]
    public async Task SaveStoresEachKindOfFieldAndGoesToTheFile()
    {
        var (file, historia) = await InsertAsync();
        using var site = new Site();
        var fields = Site.FormFields(await site.GetPageAsync($"/Historia_Clinica/Edit/{historia}"));

        // Covers text, select, a check box turned on and one turned off, an int, a date and a new
        // signature file.
        var response = await site.PostFormAsync($"/Historia_Clinica/Edit/{historia}", With(fields,
            ("Ciudad", "Santiago"), ("Estado_civil", "Casado(a)"), ("Ex_Biologico3", "true"), ("Tuberculosis", null!),
            ("Pulso", "88"), ("Fecha_Dosis_Imn_Tetanos", "2025-01-20")), NewSignature);

        Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
        // The redirect goes to the owning file's Details page, not back to Edit.
        Assert.Equal($"/Formulario_S_O/Details/{file}", response.Headers.Location!.OriginalString);
        var page = await site.GetPageAsync($"/Historia_Clinica/Edit/{historia}");
        Assert.Equal("Santiago", page.QuerySelector("input[name=Ciudad]")!.GetAttribute("value"));
        Assert.Equal("Casado(a)", Site.Selected(page, "Estado_civil"));
        Assert.NotNull(page.QuerySelector("input[name=Ex_Biologico3][checked]"));
        Assert.Null(page.QuerySelector("input[name=Tuberculosis][checked]"));
        Assert.Equal("88", page.QuerySelector("input[name=Pulso]")!.GetAttribute("value"));
        Assert.Equal("2025-01-20", page.QuerySelector("input[name=Fecha_Dosis_Imn_Tetanos]")!.GetAttribute("value"));
        Assert.Equal("data:image/jpeg;base64," + Convert.ToBase64String(NewSignature), page.QuerySelector("img")!.GetAttribute("src"));
    }

    [Fact]
    public async Task SaveWithoutAFileKeepsTheSignature()
    {
        var (_, historia) = await InsertAsync();
        using var site = new Site();
        var fields = Site.FormFields(await site.GetPageAsync($"/Historia_Clinica/Edit/{historia}"));

        // No bytes are given, so an empty Archivo part is posted, and it must not erase Firma.
        var response = await site.PostFormAsync($"/Historia_Clinica/Edit/{historia}", With(fields, ("Ciudad", "La Vega")));

        Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
        Assert.Equal("La Vega", await Site.ReadAsync<string>(historia, "Ciudad"));
        Assert.Equal(OldSignature, await Site.ReadAsync<byte[]>(historia, "Firma"));
    }

    [Fact]
    public async Task AnInvalidNumberSavesNothingAndReturnsTheForm()
    {
        var (_, historia) = await InsertAsync();
        using var site = new Site();
        var fields = Site.FormFields(await site.GetPageAsync($"/Historia_Clinica/Edit/{historia}"));

        // "abc" fails int binding, which makes ModelState invalid.
        var response = await site.PostFormAsync($"/Historia_Clinica/Edit/{historia}", With(fields, ("Ciudad", "Moca"), ("Pulso", "abc")));

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        var form = await response.Content.ReadAsStringAsync();
        // The form echoes the typed values while the stored Ciudad stays Bonao.
        Assert.Contains("value=\"abc\"", form);
        Assert.Contains("value=\"Moca\"", form);
        Assert.Equal("Bonao", await Site.ReadAsync<string>(historia, "Ciudad"));
    }

    [Fact]
    public async Task APostWithoutTheAntiForgeryTokenIsRefused()
    {
        var (_, historia) = await InsertAsync();
        using var site = new Site();
        var fields = Site.FormFields(await site.GetPageAsync($"/Historia_Clinica/Edit/{historia}"));

        // Dropping the token makes ValidateAntiForgeryToken refuse the post before anything is
        // saved.
        var response = await site.PostFormAsync($"/Historia_Clinica/Edit/{historia}",
            With(fields, ("Ciudad", "Moca"), ("__RequestVerificationToken", null!)));

        // Only the failure is checked, not a particular status code.
        Assert.False(response.IsSuccessStatusCode);
        Assert.NotEqual(HttpStatusCode.Redirect, response.StatusCode);
        Assert.Equal("Bonao", await Site.ReadAsync<string>(historia, "Ciudad"));
    }

    [Fact]
    public async Task TheDetailsPageShowsTheFileAndLinksToItsHistoryWhichCancelsBackToIt()
    {
        var (file, historia) = await InsertAsync();
        using var site = new Site();

        var cancel = (await site.GetPageAsync($"/Historia_Clinica/Edit/{historia}")).Links.Single(a => a.TextContent == "Cancelar").GetAttribute("href")!;
        var details = await site.GetPageAsync(cancel);

        // Cancel must lead to the file's Details page, which links back to this history.
        Assert.Equal($"/Formulario_S_O/Details/{file}", cancel);
        Assert.Contains(file.ToString(), details.Body!.TextContent);
        Assert.Contains("Minera Central", details.Body.TextContent);
        Assert.Contains(details.Links, a => a.GetAttribute("href") == $"/Historia_Clinica/Edit/{historia}");
        // Details follows the same 400 and 404 rules as Edit.
        Assert.Equal(HttpStatusCode.BadRequest, (await site.Client.GetAsync("/Formulario_S_O/Details")).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await site.Client.GetAsync("/Formulario_S_O/Details/999999")).StatusCode);
    }
}
