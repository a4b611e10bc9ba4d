using System.Net;
using Jint;

namespace Obrivex_DB.Tests;

public class EditPageTests
{
    /// <summary>
    /// Stored as Firma and expected back unchanged as a base64 image/jpeg data URI.
    /// </summary>
    private static readonly byte[] Signature = [0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3, 0xFF, 0xD9];

    [Fact]
    public async Task EditPageShowsTheFileAndTheStoredValues()
    {
        // The helper also inserts fixed general data (Maria Gomez, Almacen, 402-7654321-0), which
        // is checked below.
        var (file, historia) = await Site.InsertFileAsync("Astilleros del Este", new()
        {
            ["Estado_civil"] = "Unión Libre",
            ["Hepatitis_A"] = "NO",
            ["Fecha_Dosis_Inm_HepaB"] = new DateTime(2023, 7, 1),
            ["Ex_Locativo2"] = true,
            ["Lateralidad_Dominante"] = "Ambidestro",
            ["Pulso"] = 66,
            ["Firma"] = Signature,
        });
        using var site = new Site();

        var page = await site.GetPageAsync($"/Historia_Clinica/Edit/{historia}");

        var header = page.QuerySelector("table")!.TextContent;
        Assert.Contains(file.ToString(), header);
        Assert.Contains("Astilleros del Este", header);
        // The view puts two non-breaking spaces between the first and last name.
        Assert.Contains("Maria\u00a0\u00a0Gomez", header);
        Assert.Contains("Almacen", header);
        Assert.Contains("402-7654321-0", header);
        Assert.Equal("Unión Libre", Site.Selected(page, "Estado_civil"));
        Assert.Equal("NO", Site.Selected(page, "Hepatitis_A"));
        Assert.Equal("Ambidestro", Site.Selected(page, "Lateralidad_Dominante"));
        // Dates render as yyyy-MM-dd.
        Assert.Equal("2023-07-01", page.QuerySelector("input[name=Fecha_Dosis_Inm_HepaB]")!.GetAttribute("value"));
        Assert.NotNull(page.QuerySelector("input[name=Ex_Locativo2][checked]"));
        // Only the box whose column is true renders checked.
        Assert.Null(page.QuerySelector("input[name=Ex_Locativo1][checked]"));
        Assert.Equal("66", page.QuerySelector("input[name=Pulso]")!.GetAttribute("value"));
        Assert.Equal("data:image/jpeg;base64," + Convert.ToBase64String(Signature), page.QuerySelector("img")!.GetAttribute("src"));
    }

    [Fact]
    public async Task EditPageAnswers400WithoutAnIdAnd404ForAnUnknownOne()
    {
        using var site = new Site();
        Assert.Equal(HttpStatusCode.BadRequest, (await site.Client.GetAsync("/Historia_Clinica/Edit")).StatusCode);
        // This assumes no history with id 999999 exists.
        Assert.Equal(HttpStatusCode.NotFound, (await site.Client.GetAsync("/Historia_Clinica/Edit/999999")).StatusCode);
    }

    [Fact]
    public async Task TheScriptFilesOfThePageAreServed()
    {
        using var site = new Site();
        // This assumes a history with id 1 exists.
        var page = await site.GetPageAsync("/Historia_Clinica/Edit/1");

        var sources = page.Scripts.Select(s => s.Source).Where(s => !string.IsNullOrEmpty(s)).ToList();

        Assert.Contains("/Scripts/jquery.validate.unobtrusive.js", sources);
        // Exactly three scripts with src; each must answer 200 with a non-empty body.
        Assert.Equal(3, sources.Count);
        foreach (var source in sources)
        {
            var response = await site.Client.GetAsync(source);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.NotEmpty(await response.Content.ReadAsStringAsync());
        }
    }

    // Typing pounds and inches: 150 lb, 65 in gives 68.04 kg, 165.1 cm and an IMC of 24.96 (68.04 / 1.651²);
    // 220 lb, 70 in gives 99.79 kg, 177.8 cm and 31.57 (99.79 / 1.778²).
    [Theory]
    [InlineData("150", "65", 68.04, 165.1, 24.96, "Normal", "Bajo")]
    [InlineData("220", "70", 99.79, 177.8, 31.57, "Obesidad I", "Alto")]
    public async Task ThePageScriptComputesWeightHeightImcAndRisk(string pounds, string inches, double kilograms, double centimetres, double imc, string imcClass, string risk)
    {
        using var site = new Site();
        var page = await site.GetPageAsync("/Historia_Clinica/Edit/1");
        // The last inline script runs in Jint. The stub document's getElementById creates an
        // element with an empty value on first request.
        var script = page.Scripts.Last(s => string.IsNullOrEmpty(s.Source)).Text;
        var engine = new Engine();
        engine.Execute("var elements = {}; var document = { getElementById: function (id) { return elements[id] || (elements[id] = { value: '' }); } };");

        engine.Execute(script);
        // Fires onkeyup as typing would, so the script must have set those handlers.
        engine.Execute($"elements.Peso_Lbs.value = '{pounds}'; elements.Peso_Lbs.onkeyup(); elements.Talla_Pulg.value = '{inches}'; elements.Talla_Pulg.onkeyup();");

        Assert.Equal(kilograms, engine.Evaluate("elements.Peso_Kgs.value").AsNumber());
        Assert.Equal(centimetres, engine.Evaluate("elements.Talla_Cms.value").AsNumber());
        Assert.Equal(imc, engine.Evaluate("elements.IMC.value").AsNumber());
        Assert.Equal(imcClass, engine.Evaluate("elements.IMC_Resul.value").AsString());
        Assert.Equal(risk, engine.Evaluate("elements.Riesgo_Cardiovascular.value").AsString());
    }
}
