/*
 * Keeps a derived class's named settings in an IniFile and caches their values in one string-keyed
 * dictionary. A property getter reads through GetProperty, which returns the cached value or reads
 * the file, falls back to the property's DefaultValue attribute and caches the result. SetProperty
 * writes the file only when the value differs from the cache, then updates the cache and raises
 * PropertyChanged. InitProperties and CreatePersistentVariable write defaults for keys not yet in
 * the file, while runtime properties live only in the dictionary and are never written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using MIVENOR.Framework;
using MIVENOR.Utils;

namespace MIVENOR.Framework
{
    public abstract class ContextManager : INotifyPropertyChanged
    {
        #region Accessors
        protected IniFile Config { get; private set; }
        #endregion

        #region member variables
        /// <summary>
        /// Config entries are keyed "section.prop" or just prop, and runtime entries by the raw
        /// name, so a runtime name equal to an unsectioned config name shares one slot.
        /// </summary>
        Dictionary<string, object> _properties;
        #endregion

        #region Constructors
        public ContextManager(string iniPath = null)
        {
            Config = iniPath == null ? new IniFile() : new IniFile(iniPath);
            _properties = new Dictionary<string, object>();
        }



        #endregion
        #region Event Handlers
        /// <summary>
        /// Occurs when a property has changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(String propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// Runs under a lock on this instance. A key missing from the file, checked without a
        /// section, gets the property's DefaultValue cast to T, which goes through SetProperty so
        /// it is also cached and announced. The property must exist and carry DefaultValue, or the
        /// reflection chain throws.
        /// </summary>
        protected void CreatePersistentVariable<T>(string prop)
        {
            lock (this)
            {
                if (!Config.KeyExists(prop))
                {
                    T value = (T)GetType().GetProperty(prop).GetCustomAttribute<DefaultValueAttribute>().Value;
                    SetProperty(prop, value);
                }
            }
        }
        /// <summary>
        /// Writes DefaultValue, formatted with the invariant culture as SetProperty does, straight to
        /// the file, bypassing the cache and notification; a null DefaultValue is written empty.
        /// </summary>
        protected void CreatePersistentVariable(string prop, Type type)
        {
            lock (this)
            {
                if (!Config.KeyExists(prop))
                {
                    object value = GetType().GetProperty(prop).GetCustomAttribute<DefaultValueAttribute>().Value;
                    Config.Write(prop, Convert.ToString(value, CultureInfo.InvariantCulture));
                }
            }
        }
        #region MyRegion



        /// <summary>
        /// prop must name a public property of the runtime type. These lookups come before the try,
        /// so a wrong name throws instead of returning default(T).
        /// </summary>
        protected T GetProperty<T>(IniFile ini, string prop, string section = null)
        {
            T returnValue;
            PropertyInfo info = this.GetType().GetProperty(prop);
            var cpro = info.GetCustomAttribute<ConfigProperty>();
            // This is the cache key only, and the file is still read with prop and section apart;
            // section "Net" and prop "Port" give "Net.Port".
            var propKey = (section != null ? section + "." + prop : prop);
            try
            {
                // A cached value is returned without rereading the file, so edits made to the file
                // after the first read are not seen.
                if (_properties.ContainsKey(propKey))
                {
                    returnValue = (T)_properties[propKey];
                }
                else
                {
                    returnValue = ini.Read<T>(prop, section);

                    // If user does not set value in ini
                    if (returnValue == null)
                        returnValue = (T)info.GetCustomAttribute<DefaultValueAttribute>().Value;
                    _properties.Add(propKey, returnValue);
                    // With InitType.Set the value is also pushed into the property through its
                    // setter, after it has been cached.
                    if (cpro.InitType == InitType.Set)
                        info.SetValue(this, returnValue);
                }
                return returnValue;

            }
            catch
            {
                // Failures from reading, casting or the setter all end here as default(T).
                return default(T);
            }
        }

        protected T GetProperty<T>(string prop, string section)
        {
            return GetProperty<T>(Config, prop, section);
        }
        protected T GetProperty<T>(string prop)
        {
            return GetProperty<T>(Config, prop);
        }


        #endregion
        protected void SetProperty(IniFile ini, string prop, object newValue, string section = null)
        {


            PropertyInfo info = this.GetType().GetProperty(prop);
            var cpro = info.GetCustomAttribute<ConfigProperty>();
            var propKey = (section != null ? section + "." + prop : prop);
            // Stays true when the key is not cached yet or the cached value is null, because the
            // lookup then throws; the first write therefore always reaches the file.
            bool valueChanged = true;
            try
            {
                // Equals compares boxed values, so a cached int 5 and a new int 5 count as
                // unchanged and nothing is written or raised, while int 5 against long 5 counts as
                // a change.
                valueChanged = !_properties[propKey].Equals(newValue);
            }
            catch { }

            if (valueChanged)
            {

                // Invariant formatting keeps 1.5 written as "1.5" even under a culture with a
                // decimal comma.
                if (newValue?.GetType() == typeof(uint))
                {
                    var uintval = ((uint)newValue).ToString(NumberFormatInfo.InvariantInfo);
                    ini.Write(prop, uintval, section);
                }
                else if (newValue?.GetType() == typeof(int))
                {
                    var intval = ((int)newValue).ToString(NumberFormatInfo.InvariantInfo);
                    ini.Write(prop, intval, section);
                }
                else if (newValue?.GetType() == typeof(double))
                    ini.Write(prop, ((double)newValue).ToString(NumberFormatInfo.InvariantInfo), section);
                else if (newValue?.GetType() == typeof(float))
                    ini.Write(prop, ((float)newValue).ToString(NumberFormatInfo.InvariantInfo), section);
                else
                    ini.Write(prop, newValue != null ? newValue.ToString() : string.Empty, section);
                try
                {
                    _properties[propKey] = newValue;
                }
                catch { _properties.Add(propKey, newValue); }
                // The event carries the bare property name, not the section-qualified cache key.
                NotifyPropertyChanged(prop);
            }
        }




        protected void SetProperty(string prop, object value)
        {
            SetProperty(Config, prop, value);
        }


        protected void SetProperty(string prop, object value, string section)
        {
            SetProperty(Config, prop, value, section);
        }

        /// <summary>
        /// Reads the cache by the raw key; a missing key or a value that cannot be cast to T gives
        /// default(T).
        /// </summary>
        public T GetRuntimeProperty<T>(string prop)
        {
            try
            {
                return (T)_properties[prop];
            }
            catch
            {
                return default(T);
            }
        }

        /// <summary>
        /// Stores and announces a value without touching the file; the indexer adds the entry or
        /// replaces it.
        /// </summary>
        public void SetRuntimeProperty(string prop, object value)
        {
            try
            {
                _properties[prop] = value;
            }
            catch { _properties.Add(prop, value); }
            NotifyPropertyChanged(prop);

        }

        /// <summary>
        /// Writes the DefaultValue of each public ConfigProperty property whose key is absent from
        /// the file; every such property needs a DefaultValue attribute, or reading its Value
        /// throws.
        /// </summary>
        public void InitProperties()
        {

            var properties = this.GetType().GetProperties();
            foreach (var propertyInfo in properties)
            {
                if (Attribute.IsDefined(propertyInfo, typeof(ConfigProperty)))
                {
                    var attr = propertyInfo.GetCustomAttribute<ConfigProperty>();
                    var defaultValue = propertyInfo.GetCustomAttribute<DefaultValueAttribute>().Value;
                    CreatePersistentVariable(propertyInfo.Name, propertyInfo.PropertyType);

                }
            }
        }
    }
}
