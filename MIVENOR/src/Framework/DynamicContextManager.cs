/*
 * Backs settings properties with an IniFile, using the calling property as the key: a getter calls
 * GetIniProperty<T>(), a setter calls SetIniProperty(value), and CallerMemberName supplies the
 * name, which is resolved to a PropertyInfo. Values are cached per PropertyInfo. The read path
 * goes to the file once, falls back to DefaultValue converted to T and caches the result, while
 * the write path writes only changed values and raises PropertyChanged. Runtime properties share
 * the cache but are never written to the file, and SetProperty serves plain backing fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using MIVENOR.Utils;

namespace MIVENOR.Framework
{
    public abstract class DynamicContextManager : INotifyPropertyChanged
    {
        #region
        protected IniFile DefaultIni { get; private set; }

        protected string DefaultSection { get; private set; }
        #endregion
        #region
        /// <summary>
        /// One cache for both ini-backed and runtime properties, keyed by PropertyInfo.
        /// </summary>
        private Dictionary<PropertyInfo, object> _properties;
        #endregion
        #region
        public DynamicContextManager(string iniPath = null, string defaultSection = null)
        {
            DefaultIni = iniPath == null ? new IniFile() : new IniFile(iniPath);
            // Properties without their own ConfigProperty.Property are read and written under this
            // section, "Settings" when none is given.
            DefaultSection = defaultSection ?? "Settings";
            _properties = new Dictionary<PropertyInfo, object>();
        }
        #endregion
        #region
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        #region
        /// <summary>
        /// Rereads the file on every call but still refreshes the cache with the value read.
        /// </summary>
        protected T GetIniPropertyNoCache<T>([CallerMemberName] string callerName = null)
        {
            return GetIniProperty<T>(DefaultIni, true, callerName);
        }
        #endregion
        #region
        protected void InvokePropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the delegate before the null check stops a concurrent unsubscribe from
            // leaving the invoke with null.
            var handler = PropertyChanged;
            handler?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        #endregion
        #region
        void InitRuntimeProperties()
        {
            var properties = this.GetType().GetProperties();
            foreach (var propertyInfo in properties)
            {
                if (Attribute.IsDefined(propertyInfo, typeof(RuntimeProperty)))
                {
                }
            }
        }

        #endregion
        #region
        protected T GetIniPropertyNoCache<T>(IniFile ini, [CallerMemberName] string callerName = null)
        {
            return GetIniProperty<T>(ini, true, callerName);
        }
        #endregion
        #region

        protected T GetIniProperty<T>([CallerMemberName] string callerName = null)
        {
            return GetIniProperty<T>(DefaultIni, false, callerName);
        }
        #endregion
        #region

        /// <summary>
        /// callerName must be a public property of the runtime type with ConfigProperty, since the
        /// lookups before the try throw otherwise. A property with ConfigProperty.Property set is
        /// read under that name in ConfigProperty.Section, which may be null. Otherwise it uses its
        /// own name in DefaultSection. A property Volume with Property "Vol" and Section "Audio"
        /// reads Audio/Vol, and without Property it reads Settings/Volume.
        /// </summary>
        protected T GetIniProperty<T>(IniFile ini, bool noCache = false, [CallerMemberName] string callerName = null)
        {
            T returnValue;
            PropertyInfo info = this.GetType().GetProperty(callerName);
            var cpro = info.GetCustomAttribute<ConfigProperty>();
            string propertySection = cpro.Property != null ? cpro.Section : DefaultSection;
            string propertyKey = cpro.Property != null ? cpro.Property : callerName;
            try
            {
                // With noCache the cached value is skipped, but the fresh value is still stored
                // below.
                if (!noCache && _properties.ContainsKey(info))
                {
                    returnValue = (T)_properties[info];
                }
                else
                {
                    try
                    {
                        // If user does not set value in ini
                        returnValue = ini.Read<T>(propertyKey, propertySection);
                        // A missing string key reads as null, and takes DefaultValue as well.
                        if (returnValue == null)
                            returnValue = (T)Convert.ChangeType(info.GetCustomAttribute<DefaultValueAttribute>()?.Value, typeof(T));
                    }
                    catch
                    {
                        // When Read throws, DefaultValue is converted with Convert.ChangeType, so
                        // DefaultValue(5) serves a double property as 5.0. A missing attribute, or
                        // a null DefaultValue on a value type, makes this fail too and ends at
                        // default(T).
                        try
                        {
                            returnValue = (T)Convert.ChangeType(info.GetCustomAttribute<DefaultValueAttribute>().Value, typeof(T));
                        }
                        catch
                        {
                            returnValue = default(T);
                        }
                    }
                    try
                    {
                        // The indexer adds or replaces, so the cache holds the last value read
                        // here.
                        _properties[info] = returnValue;
                    }
                    catch { }
                    // With InitType.Set the value also passes through the property's setter; a
                    // setter that calls SetIniProperty finds the same value already cached and
                    // writes nothing.
                    if (cpro.InitType == InitType.Set)
                        info.SetValue(this, returnValue);
                }
                return returnValue;

            }
            catch
            {
                return default(T);
            }
        }
        #endregion
        #region

        protected void SetIniProperty(object newValue, [CallerMemberName] string callerName = null)
        {
            SetIniProperty(DefaultIni, newValue, callerName);
        }
        #endregion
        #region

        protected void SetIniProperty(IniFile ini, object newValue, [CallerMemberName] string callerName = null)
        {
            // Key and section are resolved the same way as in GetIniProperty, so reads and writes
            // hit the same entry.
            PropertyInfo info = this.GetType().GetProperty(callerName);
            var cpro = info.GetCustomAttribute<ConfigProperty>();
            string propertyKey = cpro.Property != null ? cpro.Property : callerName;
            string propertySection = cpro.Property != null ? cpro.Section : DefaultSection;
            // Stays true when nothing is cached yet or the cached value is null, as the lookup or
            // Equals then throws, so the first set always writes.
            bool valueChanged = true;
            try
            {
                // Boxed Equals: int 3 against int 3 is unchanged and skips the write and the
                // event, while int 3 against long 3 counts as a change.
                valueChanged = !_properties[info].Equals(newValue);
            }
            catch { }

            if (valueChanged)
            {

                // int and uint are written as invariant integers. float and double keep their own
                // overloads. Everything else uses ToString, and null is written as an empty
                // string.
                if (newValue is uint)
                {
                    ini.Write(propertyKey, ((uint)newValue).ToString(NumberFormatInfo.InvariantInfo), propertySection);
                }
                else if (newValue is int)
                {
                    ini.Write(propertyKey, ((int)newValue).ToString(NumberFormatInfo.InvariantInfo), propertySection);
                }
                else if (newValue is float)
                {
                    ini.Write(propertyKey, (float)newValue, propertySection);
                }
                else if (newValue is double)
                {
                    ini.Write(propertyKey, (double)newValue, propertySection);
                }
                else
                {
                    ini.Write(propertyKey, newValue != null ? newValue.ToString() : string.Empty, propertySection);
                }
                try
                {
                    _properties[info] = newValue;
                }
                catch { _properties.Add(info, newValue); }

                // Raised only after the file and cache hold the new value, so handlers that read
                // the cache see it.
                InvokePropertyChanged(callerName);
            }
        }
        #endregion
        #region

        /// <summary>
        /// Looks up the cache by the given PropertyInfo; a missing entry or a value that cannot be
        /// cast to T gives default(T).
        /// </summary>
        public T GetRuntimePropertyByKey<T>(PropertyInfo pi, [CallerMemberName] string prop = null)
        {
            try
            {
                return (T)_properties[pi];
            }
            catch
            {
                return default(T);
            }
        }
        #endregion
        #region

        /// <summary>
        /// Stores a runtime value under a lock on this instance and raises PropertyChanged with the
        /// property's name; nothing goes to the file.
        /// </summary>
        public void SetRuntimePropertyByKey(PropertyInfo pi, object value)
        {
            lock (this)
            {
                try
                {
                    _properties[pi] = value;
                }
                catch { _properties.Add(pi, value); }
                InvokePropertyChanged(pi.Name);
            }
        }
        #endregion
        #region

        /// <summary>
        /// Getter helper for runtime properties: the calling property's PropertyInfo is the key, so
        /// it returns what SetRuntimeProperty or SetRuntimePropertyByKey stored for it, or
        /// default(T).
        /// </summary>
        public T GetRuntimeProperty<T>([CallerMemberName] string callerName = null)
        {
            PropertyInfo info = this.GetType().GetProperty(callerName);
            var cpro = info.GetCustomAttribute<RuntimeProperty>();
            try
            {
                return (T)_properties[info];
            }
            catch
            {
                return default(T);
            }
        }
        #endregion
        #region

        /// <summary>
        /// Caches the value under the caller's PropertyInfo inside the same lock as
        /// SetRuntimePropertyByKey. Unlike SetIniProperty it notifies even when the value is
        /// unchanged.
        /// </summary>
        public void SetRuntimeProperty(object value, [CallerMemberName] string callerName = null)
        {
            PropertyInfo info = this.GetType().GetProperty(callerName);
            var cpro = info.GetCustomAttribute<RuntimeProperty>();
            lock (this)
            {
                try
                {
                    _properties[info] = value;
                }
                catch { _properties.Add(info, value); }
                InvokePropertyChanged(callerName);
            }
        }
        #endregion
        #region

        /// <summary>
        /// Backing-field setter using EqualityComparer&lt;TField&gt;.Default, which handles null
        /// without boxing: null over null returns false with no event, and a real change assigns,
        /// notifies and returns true.
        /// </summary>
        protected virtual bool SetProperty<TField>(ref TField field, TField value, [CallerMemberName] string propertyName = null)
        {
            if (!EqualityComparer<TField>.Default.Equals(field, value))
            {
                field = value;
                InvokePropertyChanged(propertyName);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the property no check.
        /// </summary>
        protected virtual void SetPropertyNoCheck<TField>(ref TField field, TField value, [CallerMemberName] string propertyName = null)
        {
            // The event is raised even when value already equals the field.
            field = value;
            InvokePropertyChanged(propertyName);
        }
        #endregion
    }
}
