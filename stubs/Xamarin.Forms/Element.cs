// Stand-in for Xamarin.Forms (no registry serves it), written from ZalsaVel's calls: the element tree with its
// parents, inherited BindingContext, bindings and XAML name scopes.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Xamarin.Forms
{
    public class Element : INotifyPropertyChanged
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal readonly List<Element> children = new List<Element>();
        internal readonly List<Binding> bindings = new List<Binding>();
        internal Dictionary<string, object> names;
        Element parent;
        object context;
        bool ownContext;

        public event PropertyChangedEventHandler PropertyChanged;

        public Element Parent
        {
            get { return parent; }
            set
            {
                parent?.children.Remove(this);
                parent = value;
                parent?.children.Add(this);
                if (!ownContext)
                {
                    SetContext(parent?.BindingContext);
                }
            }
        }

        public object BindingContext
        {
            get { return context; }
            set
            {
                ownContext = true;
                SetContext(value);
            }
        }

        void SetContext(object value)
        {
            context = value;
            bindings.ForEach(binding => binding.Apply());
            foreach (Element child in children)
            {
                if (!child.ownContext)
                {
                    child.SetContext(value);
                }
            }
        }

        // Values that only the look needs (colours, fonts, sizes) and attached ones (Grid.Row) are kept as given.
        internal object GetValue(string name)
        {
            return values.TryGetValue(name, out object value) ? value : null;
        }

        internal void SetValue(string name, object value)
        {
            values[name] = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        // Looks the name up in the nearest XAML name scope up the parents.
        public T FindByName<T>(string name)
        {
            for (Element element = this; element != null; element = element.Parent)
            {
                if (element.names != null)
                {
                    return element.names.TryGetValue(name, out object found) ? (T)found : default(T);
                }
            }
            return default(T);
        }
    }

    class ElementCollection<T> : Collection<T> where T : Element
    {
        readonly Element owner;

        public ElementCollection(Element owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            item.Parent = owner;
        }
    }

    // {Binding path}: follows the path from the target's BindingContext, and again when the holder of its last step
    // raises PropertyChanged.
    class Binding
    {
        readonly Element target;
        readonly string property;
        readonly string[] path;
        INotifyPropertyChanged holder;

        public Binding(Element target, string property, string path)
        {
            this.target = target;
            this.property = property;
            this.path = path.Split('.');
            target.bindings.Add(this);
            Apply();
        }

        internal void Apply()
        {
            if (holder != null)
            {
                holder.PropertyChanged -= Changed;
            }
            object value = target.BindingContext;
            foreach (string step in path)
            {
                // Only the holder of the last step is watched here; Xamarin.Forms also listens
                // along the earlier steps of the path.
                holder = value as INotifyPropertyChanged;
                // A step that names no property throws here, where Xamarin.Forms logs the failed
                // binding and goes on.
                value = value?.GetType().GetProperty(step).GetValue(value);
            }
            if (holder != null)
            {
                holder.PropertyChanged += Changed;
            }
            Xaml.XamlLoader.Set(target, property, value);
        }

        /// <summary>
        /// Any change of the holder re-reads the path here, whatever its name; Xamarin.Forms
        /// re-reads only for the matching name or an empty one.
        /// </summary>
        void Changed(object sender, PropertyChangedEventArgs e)
        {
            Apply();
        }
    }
}
