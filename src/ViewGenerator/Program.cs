using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Web.Mvc.Razor;
using System.Web.Razor;
using System.Xml.Linq;
using Microsoft.CSharp;

namespace ViewGenerator
{
    // Usage: ViewGenerator <site folder> <folder for the generated C#> <site bin folder> <site assembly name>
    // Writes one partial class a view, and the bin/*.compiled lines that let the precompiled site find them.
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Only the site path is made absolute, because each view path below is cut at its
            // length.
            string site = Path.GetFullPath(args[0]), output = args[1], bin = args[2], assembly = args[3];
            Directory.CreateDirectory(output);
            Directory.CreateDirectory(bin);
            // The namespaces in Views/Web.config become the imports of every view's generated
            // code.
            var namespaces = XDocument.Load(Path.Combine(site, "Views", "Web.config"))
                .Descendants("namespaces").Elements("add").Select(e => (string)e.Attribute("namespace")).ToList();
            // The global.asax entry points at the site's own ASP.global_asax type.
            WriteCompiled(bin, "global.asax", 8, "/global.asax", assembly, "ASP.global_asax");
            int failures = 0;
            foreach (string physicalPath in Directory.GetFiles(Path.Combine(site, "Views"), "*.cshtml", SearchOption.AllDirectories))
            {
                // For example, <site>\Views\Home\Index.cshtml gives /Views/Home/Index.cshtml.
                string virtualPath = "/" + physicalPath.Substring(site.Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/');
                var host = new MvcWebPageRazorHost(virtualPath, physicalPath);
                namespaces.ForEach(n => host.NamespaceImports.Add(n));
                GeneratorResults results;
                using (var reader = new StreamReader(physicalPath))
                    results = new RazorTemplateEngine(host).GenerateCode(reader, host.DefaultClassName, host.DefaultNamespace, physicalPath);
                // Parser errors are printed as file(line,col) with 1-based positions and do not
                // stop the run; they only set the exit code to 1.
                foreach (var error in results.ParserErrors)
                {
                    Console.Error.WriteLine("{0}({1},{2}): error: {3}", physicalPath, error.Location.LineIndex + 1, error.Location.CharacterIndex + 1, error.Message);
                    failures++;
                }
                // The generated unit holds one namespace with one class, the view.
                CodeTypeDeclaration type = results.GeneratedCode.Namespaces[0].Types[0];
                type.IsPartial = true;
                // The hand-written halves under src/ASP hold the constructor and ApplicationInstance.
                foreach (var member in type.Members.Cast<CodeTypeMember>().Where(m => m is CodeConstructor || m.Name == "ApplicationInstance").ToList())
                    type.Members.Remove(member);
                using (var writer = new StreamWriter(Path.Combine(output, host.DefaultClassName + ".cs")))
                    new CSharpCodeProvider().GenerateCodeFromCompileUnit(results.GeneratedCode, writer, new CodeGeneratorOptions());
                WriteCompiled(bin, host.DefaultClassName, 3, virtualPath, assembly, host.DefaultNamespace + "." + host.DefaultClassName);
            }
            return failures == 0 ? 0 : 1;
        }

        private static void WriteCompiled(string bin, string name, int resultType, string virtualPath, string assembly, string type)
        {
            File.WriteAllText(Path.Combine(bin, name + ".compiled"), new XElement("preserve",
                new XAttribute("resultType", resultType), new XAttribute("virtualPath", virtualPath),
                new XAttribute("assembly", assembly), new XAttribute("type", type)).ToString());
        }
    }
}
