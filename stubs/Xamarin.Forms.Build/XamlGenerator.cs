// Stand-in for Xamarin.Forms' XAML build step (XamlG): a source generator that reads each .xaml with an
// x:Class and emits its partial class: the base class from the root element, one field per x:Name
// (none for names inside a DataTemplate) and InitializeComponent, which loads the page from its XAML at
// run time and then fills the fields by name.
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.CodeAnalysis;

namespace Xamarin.Forms.Build
{
    [Generator]
    public class XamlGenerator : IIncrementalGenerator
    {
        const string X = "http://schemas.microsoft.com/winfx/2009/xaml";

        public void Initialize(IncrementalGeneratorInitializationContext context)
        {
            var files = context.AdditionalTextsProvider.Where(f => f.Path.EndsWith(".xaml"));
            context.RegisterSourceOutput(files, (output, file) =>
            {
                var xaml = file.GetText(output.CancellationToken).ToString();
                var root = XDocument.Parse(xaml).Root;
                var cls = (string)root.Attribute(XName.Get("Class", X));
                if (cls != null)
                    output.AddSource(cls + ".g.cs", Generate(cls, root, xaml, Path.GetFileName(file.Path)));
            });
        }

        static string Generate(string cls, XElement root, string xaml, string fileName)
        {
            var dot = cls.LastIndexOf('.');
            var named = root.DescendantsAndSelf()
                .Where(e => e.Attribute(XName.Get("Name", X)) != null)
                .Where(e => !e.Ancestors().Any(a => a.Name.LocalName == "DataTemplate"))
                .Select(e => (Type: TypeName(e), Name: (string)e.Attribute(XName.Get("Name", X))))
                .ToList();
            var code = new StringBuilder();
            code.AppendLine("namespace " + cls.Substring(0, dot));
            code.AppendLine("{");
            code.AppendLine("    partial class " + cls.Substring(dot + 1) + " : " + TypeName(root));
            code.AppendLine("    {");
            foreach (var field in named)
                code.AppendLine("        private " + field.Type + " " + field.Name + ";");
            code.AppendLine();
            code.AppendLine("        private void InitializeComponent()");
            code.AppendLine("        {");
            code.AppendLine("            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, @\"" + xaml.Replace("\"", "\"\"") + "\", \"" + fileName + "\");");
            foreach (var field in named)
                code.AppendLine("            " + field.Name + " = global::Xamarin.Forms.NameScopeExtensions.FindByName<" + field.Type + ">(this, \"" + field.Name + "\");");
            code.AppendLine("        }");
            code.AppendLine("    }");
            code.AppendLine("}");
            return code.ToString();
        }

        // The default xmlns is Xamarin.Forms; "clr-namespace:N" and "clr-namespace:N;assembly=A" are namespace N.
        static string TypeName(XElement element)
        {
            var ns = element.Name.NamespaceName;
            var clr = ns.StartsWith("clr-namespace:") ? ns.Substring("clr-namespace:".Length).Split(';')[0] : "Xamarin.Forms";
            return "global::" + clr + "." + element.Name.LocalName;
        }
    }
}
