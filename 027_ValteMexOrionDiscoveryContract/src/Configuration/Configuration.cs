namespace ValteMex.Orion.Discovery.Contract.Configuration
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Net;
    using System.Xml;

    /// <summary>
    /// Discovery Engine configuration section.
    /// </summary>
    public abstract class DiscoveryConfigurationSection : DiscoveryConfigurationElement
    {
        /// <summary>
        /// The key of the section in the app.config. Usually DiscoveryEngine.<pluginName>
        /// </summary>
        public abstract string Key { get; }


        /// <summary>
        /// A null element is rejected here before any property is read.
        /// </summary>
        internal void DeserializeSection(XmlElement sectionElement)
        {
            if (sectionElement == null)
            {
                throw new ArgumentNullException("sectionElement");
            }

            this.DeserializeElement(sectionElement);
        }
    }

    /// <summary>
    /// Discovery Engine configuration element.
    /// </summary>
    public abstract class DiscoveryConfigurationElement
    {
        /// <summary>
        /// Get defined properties.
        /// </summary>
        /// <value>The properties.</value>
        protected abstract Dictionary<string, DiscoveryConfigurationProperty> Properties { get; }

        /// <summary>
        /// Gets or sets the <see cref="System.Object"/> with the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        public object this[string name]
        {
            get
            {
                // Unknown names throw instead of returning null, so a mistyped name fails loudly.
                if (!Properties.ContainsKey(name))
                {
                    throw new ArgumentException("property not found");
                }

                var prop = this.Properties[name];

                // List-typed properties are created on the first read, so callers get an empty
                // list instead of null. The type needs a public parameterless constructor.
                if (typeof(IList).IsAssignableFrom(prop.Type))
                {
                    if (prop.Value == null)
                    {
                        prop.Value = Activator.CreateInstance(prop.Type);
                    }
                }

                return prop.Value;
            }

            set
            {
                if (!Properties.ContainsKey(name))
                {
                    throw new ArgumentException(string.Format("property {0} not found", name));
                }

                Properties[name].Value = value;
            }
        }

        /// <summary>
        /// Deserializes the XML element.
        /// </summary>
        /// <param name="element">The element.</param>
        protected void DeserializeElement(XmlElement element)
        {
            foreach (var prop in Properties.Values)
            {
                if (prop.IsCollection)
                {
                    // A collection property expects a child element named after the property. If
                    // that element is missing, SelectSingleNode returns null and the call on it
                    // throws. ElementName is used as an XPath relative to that element.
                    var collection = ((XmlElement) element.SelectSingleNode(prop.Name)).SelectNodes(
                        ((DiscoveryConfigurationPropertyCollection) prop).ElementName);
                    foreach (XmlElement node in collection)
                    {
                        // prop.Type holds the element type here, since the collection constructor
                        // passes elementType to the base. It must derive from
                        // DiscoveryConfigurationElement and have a parameterless constructor.
                        var childElement = (DiscoveryConfigurationElement) Activator.CreateInstance(prop.Type);
                        childElement.DeserializeElement(node);
                        ((IList) prop.Value).Add(childElement);
                    }
                }
                else if (typeof(DiscoveryConfigurationElement).IsAssignableFrom(prop.Type))
                {
                    var childElement = (DiscoveryConfigurationElement) Activator.CreateInstance(prop.Type);
                    // A missing child element gives null, which is passed to the recursive call,
                    // and reading its properties then fails.
                    var node = (XmlElement) element.SelectSingleNode(prop.Name);
                    childElement.DeserializeElement(node);
                    prop.Value = childElement;
                }
                else
                {
                    var attr = (XmlAttribute) element.Attributes.GetNamedItem(prop.Name);
                    // A missing attribute leaves the current value in place, usually the default
                    // set by the property's constructor.
                    if (attr != null)
                    {
                        // IPAddress is parsed separately because Convert.ChangeType cannot build
                        // an IPAddress from a string.
                        if (prop.Type.FullName.Equals("System.Net.IPAddress", StringComparison.Ordinal))
                        {
                            prop.Value = IPAddress.Parse(attr.Value);
                        }
                        else
                        {
                            // Conversion uses the current culture, so decimal separators in
                            // numbers depend on the machine's locale.
                            prop.Value = Convert.ChangeType(attr.Value, prop.Type);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Discovery Engine property.
    /// </summary>
    public abstract class DiscoveryConfigurationProperty
    {
        private readonly string name;
        private readonly Type type;
        private object val;

        /// <summary>
        /// Initializes a new instance of the <see cref="DiscoveryConfigurationProperty"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="type">The type.</param>
        /// <exception cref="System.ArgumentNullException">
        /// When <paramref name="name"/> or <paramref name="type"/> is <c>null</c>.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// When <paramref name="name"/> is empty.
        /// </exception>
        public DiscoveryConfigurationProperty(string name, Type type)
        {
            // A property needs a non-empty name and a type; values are only checked later, when
            // they are converted.
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            if (name.Length == 0)
            {
                throw new ArgumentException("name is empty", "empty");
            }
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            this.name = name;
            this.type = type;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name => name;

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public Type Type => type;

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public object Value
        {
            get { return val; }
            set { val = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is a collection.
        /// </summary>
        /// <value><c>true</c> if this instance is collection; otherwise, <c>false</c>.</value>
        public virtual bool IsCollection
        {
            get { return false; }
        }
    }

    /// <summary>
    /// Discovery Engine collection property.
    /// </summary>
    public abstract class DiscoveryConfigurationPropertyCollection : DiscoveryConfigurationProperty
    {
        private readonly string elementName;

        /// <summary>
        /// Initializes a new instance of the <see cref="DiscoveryConfigurationPropertyCollection"/> class.
        /// </summary>
        /// <param name="collectionName">Name of the collection.</param>
        /// <param name="elementName">Name of the element.</param>
        /// <param name="elementType">Type of the element.</param>
        /// <exception cref="System.ArgumentNullException">
        /// When <paramref name="collectionName"/> or <paramref name="elementType"/> is <c>null</c>.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// When <paramref name="collectionName"/> is empty.
        /// </exception>
        public DiscoveryConfigurationPropertyCollection(string collectionName, string elementName, Type elementType):
            base(collectionName, elementType)
        {
            // elementName is not checked here, unlike the collection name.
            this.elementName = elementName;
        }

        /// <summary>
        /// Get name (XPath) of the element used to parse the collection from XML.
        /// </summary>
        /// <value>The name of the element.</value>
        public string ElementName => elementName;

        /// <summary>
        /// Gets a value indicating whether this instance is a collection.
        /// </summary>
        /// <value><c>true</c> if this instance is collection; otherwise, <c>false</c>.</value>
        public override bool IsCollection
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value as list.
        /// </summary>
        /// <value>The value as list.</value>
        public IList ValueAsList => (IList) Value;
    }

    /// <summary>
    /// Discovery Engine collection property.
    /// </summary>
    public class DiscoveryConfigurationPropertyCollectionOfT<T> : DiscoveryConfigurationPropertyCollection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DiscoveryConfigurationPropertyCollectionOfT{T}"/> class.
        /// </summary>
        /// <param name="collectionName">Name of the collection.</param>
        /// <param name="elementName">Name of the element.</param>
        public DiscoveryConfigurationPropertyCollectionOfT(string collectionName, string elementName)
            : base(collectionName, elementName, typeof(T))
        {
            // Starts with an empty List<T>, so deserialization can add to it without a null check.
            base.Value = new List<T>();
        }

        /// <summary>
        /// Gets a value indicating whether this instance is a collection.
        /// </summary>
        /// <value><c>true</c> if this instance is collection; otherwise, <c>false</c>.</value>
        public override bool IsCollection
        {
            get { return true; }
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        public new List<T> Value
        {
            get { return (List<T>)base.Value; }
            set { throw new InvalidOperationException("cannot set a collection"); }
        }
    }

    /// <summary>
    /// Discovery Engine property.
    /// </summary>
    public class DiscoveryConfigurationPropertyOfT<T> : DiscoveryConfigurationProperty
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DiscoveryConfigurationPropertyOfT{T}"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public DiscoveryConfigurationPropertyOfT(string name) : base(name, typeof(T))
        {
            Value = default(T);
        }

        /// <summary>
        /// The value given here stays in place when the XML omits the attribute.
        /// </summary>
        public DiscoveryConfigurationPropertyOfT(string name, T defaultValue) : base(name, typeof(T))
        {
            Value = defaultValue;
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public new T Value
        {
            get { return (T)base.Value; }
            set { base.Value = value; }
        }
    }

    /// <summary>
    /// A Discovery Engine configuration section that contains generic key-value pairs.
    /// </summary>
    public sealed class KeyValueConfigurationSection : DiscoveryConfigurationSection
    {
        /// <summary>
        /// Keys ignore case, so "Timeout" and "timeout" refer to the same entry.
        /// </summary>
        readonly Dictionary<string, DiscoveryConfigurationProperty> values = new Dictionary<string, DiscoveryConfigurationProperty>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Determines whether the configuration contains a value for the specified key.
        /// </summary>
        /// <param name="key">The key to check must not be <see langword="null"/>.</param>
        /// <returns><see langword="true"/> if the key exists; otherwise, <see langword="false"/>.</returns>
        public bool ContainsKey(string key) {
            return values.ContainsKey(key);
        }

        /// <summary>
        /// Adds the specified key with the given value to the configuration. If the key
        /// already exists, an exception is thrown.
        /// </summary>
        /// <param name="key">The key to add must not be <see langword="null"/>.</param>
        /// <param name="value">The value to add.</param>
        public void Add(string key, object value)
        {
            // Throws ArgumentException if the key is already present; Set replaces the entry
            // instead.
            values.Add(key, new DiscoveryConfigurationPropertyOfT<object>(key, value));
        }

        /// <summary>
        /// Sets the <paramref name="value"/> of the given <paramref name="key"/>.
        /// </summary>
        /// <param name="key">The key to set, must not be <see langword="null"/>.</param>
        /// <param name="value">The new value.</param>
        public void Set(string key, object value)
        {
            // Set replaces the whole property object, so any reference to the old one stops
            // reflecting the current value.
            values[key] = new DiscoveryConfigurationPropertyOfT<object>(key, value);
        }

        /// <summary>
        /// Removes the item with the specified <paramref name="key"/> from the configuration.
        /// </summary>
        /// <param name="key">The key of the item from the configuration to remove, must not be <see langword="null"/></param>
        public void Remove(string key)
        {
            // Removing a key that does not exist does nothing.
            values.Remove(key);
        }

        /// <summary>
        /// Gets the specified <paramref name="key"/>'s value.
        /// If the <paramref name="key"/> does not exist, a <see cref="KeyNotFoundException"/> is thrown.
        /// </summary>
        /// <param name="key">The key to get, must not be <see langword="null"/>.</param>
        /// <returns>The value associated with the specified key.</returns>
        public object Get(string key)
        {
            return values[key].Value;
        }

        /// <summary>
        /// Gets the value of <paramref name="key"/> and converts it to the generic type <typeparamref name="T"/>.
        /// </summary>
        /// <typeparam name="T">The type the value is converted into.</typeparam>
        /// <param name="key">The key.</param>
        /// <returns>The value converted to type <typeparamref name="T"/>.</returns>
        public object Get<T>(string key)
        {
            // A value stored under a different type throws InvalidCastException, and a missing key
            // throws KeyNotFoundException.
            return (T)values[key].Value;
        }

        /// <summary>
        /// Gets the generic setting associated with the specified key. If the value is not
        /// found, a <see cref="KeyNotFoundException"/> is thrown.
        /// </summary>
        /// <param name="name">Name of the configuration item.</param>
        public object this[string name]
        {
            get => Get(name);
            set => Set(name, value);
        }

        /// <summary>
        /// Gets the defined properties.
        /// </summary>
        protected override Dictionary<string, DiscoveryConfigurationProperty> Properties => values;

        /// <summary>
        /// The configuration section key used to identify the specific configuration section
        /// this class can represent.
        /// </summary>
        public override string Key => "GenericKeyValueConfiguration";
    }
}
