// Stand-in for Xamarin.Forms (no registry serves it), written from ZalsaVel's calls: the XAML attribute and the loader
// that InitializeComponent() (made by the stand-in's XamlG, Xamarin.Forms.targets) calls to build the tree at run time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
    public enum XamlCompilationOptions
    {
        Compile
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        /// <summary>
        /// The option is ignored here; Xamarin.Forms keeps it to decide whether the XAML is
        /// compiled.
        /// </summary>
        public XamlCompilationAttribute(XamlCompilationOptions options)
        {
        }
    }

    public static class XamlLoader
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2009/xaml";

        public static void Load(Element root, string xaml)
        {
            root.names = new Dictionary<string, object>();
            Fill(root, XElement.Parse(xaml), root);
        }

        // A prefix's clr-namespace names the app's own types; the default namespace is Xamarin.Forms.
        static object Create(XElement node, Element root)
        {
            string space = node.Name.NamespaceName;
            Type type = space.StartsWith("clr-namespace:")
                ? root.GetType().Assembly.GetType(space.Substring(14).Split(';')[0] + "." + node.Name.LocalName, true)
                : typeof(Element).Assembly.GetType("Xamarin.Forms." + node.Name.LocalName, true);
            object created = Activator.CreateInstance(type);
            Fill(created, node, root);
            return created;
        }

        static void Fill(object target, XElement node, Element root)
        {
            foreach (XAttribute attribute in node.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name != X + "Class"))
            {
                string name = attribute.Name.LocalName, value = attribute.Value;
                EventInfo handler = target.GetType().GetEvent(name);
                if (attribute.Name == X + "Name")
                {
                    root.names[value] = target;
                }
                else if (value.StartsWith("{Binding"))
                {
                    // Only the path is read: in {Binding Name, Mode=OneWay} the text after the
                    // comma stays in the path, where Xamarin.Forms parses each argument.
                    new Binding((Element)target, name, value.Substring(8).Trim(' ', '}').Replace("Path=", ""));
                }
                else if (handler != null)
                {
                    handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, root, value));
                }
                else
                {
                    Set(target, name, value);
                }
            }
            foreach (XElement child in node.Elements())
            {
                string name = child.Name.LocalName;
                if (name.Contains("."))
                {
                    // A property element: a collection to fill, a value to set, or an attached value given as text.
                    PropertyInfo property = target.GetType().GetProperty(name.Substring(name.IndexOf('.') + 1));
                    if (property?.GetValue(target) is IList list)
                    {
                        foreach (XElement item in child.Elements())
                        {
                            list.Add(Create(item, root));
                        }
                    }
                    else if (child.HasElements)
                    {
                        Set(target, property.Name, Create(child.Elements().Single(), root));
                    }
                    else
                    {
                        Set(target, name, child.Value);
                    }
                }
                else if (target.GetType().GetProperty("Children")?.GetValue(target) is IList children)
                {
                    children.Add(Create(child, root));
                }
                else
                {
                    Set(target, "Content", Create(child, root));
                }
            }
        }

        // Text is converted by the property type's Parse; a name that no property has is kept on the element as given.
        internal static void Set(object target, string name, object value)
        {
            PropertyInfo property = target.GetType().GetProperty(name);
            if (property == null)
            {
                ((Element)target).SetValue(name, value);
            }
            else if (value is string text && property.PropertyType != typeof(string))
            {
                // Converts text with the property type's static Parse(string), where Xamarin.Forms
                // uses type converters; for example, False for IsVisible goes through bool.Parse.
                property.SetValue(target, property.PropertyType.GetMethod("Parse", new[] { typeof(string) }).Invoke(null, new object[] { text }));
            }
            else
            {
                property.SetValue(target, value);
            }
        }
    }
}
